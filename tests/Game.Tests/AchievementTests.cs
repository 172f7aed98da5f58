/*
 * Plays level 1 to a three-star finish and checks that the achievement hint is shown. It then
 * checks that claiming the first achievement twice pays 20 coins only once and leaves its status
 * at 2.
 */
using UnityEngine.UI;
using Xunit;

public class AchievementTests
{
    [Fact]
    public void ThreeStarsOnLevel1CompleteAnAchievementClaimedOnce()
    {
        Play.NewGame();
        Play.Level1();
        // Adds the level's configured score, which the test takes as enough for three stars.
        Score.instance.AddPrecent(LevelController.instance.currentLevelConfig.score);
        Pass exit = UnityEngine.GameObject.Find("2DGame/LevelPrefabs1/LotusLeaf/荷叶Finish").GetComponent<Pass>();
        Play.Wait(0.1f);
        // Sends the exit its trigger message with the player's collider, so the level finishes
        // without the player moving.
        exit.SendMessage("OnTriggerStay2D", LevelController.instance.PlayerGo.GetComponent<UnityEngine.CircleCollider2D>());
        Play.Wait(4);
        Play.Panel<ResultPanel>(UIPanelType.ResultPanel).OnHomeButtonClick();
        Play.Wait(5);
        var select = Play.Panel<SelectLevelPanel>(UIPanelType.SelectLevelPanel);
        Assert.True(select.transform.Find("ButtonArray/AchievementButton/Hint").gameObject.activeInHierarchy);

        select.OnChengJiuButtonClick();
        var panel = Play.Panel<AchievementPanel>(UIPanelType.AchievementPanel);
        Assert.True(panel.lisArea[0].activeInHierarchy);
        Button claim = panel.lisArea[0].GetComponent<EveryAchievementScrollView>().content.GetChild(0).Find("Button").GetComponent<Button>();
        int coins = GameTemp.instance.Coin;
        Play.Tap(claim);
        Play.Panel<RewardedPanel>(UIPanelType.RewardedPanel).HidePanel();
        // The second tap must not pay again, because the check expects exactly coins + 20.
        Play.Tap(claim);
        Assert.Equal(coins + 20, GameTemp.instance.Coin);
        Assert.Equal(2, AchievementController.GetDataByID(0).status);
    }
}
