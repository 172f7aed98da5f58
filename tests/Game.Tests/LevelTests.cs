/*
 * Plays single levels through the Play helpers and checks the controller's state flags. It covers
 * the level prefab build, dew scoring, stars from the score share, the air form's timeout, the
 * night light and pausing. Each test starts a new game, enters a level, then waits simulated time
 * for timers and fades.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelIsBuiltMovesAfterTheIntroScoresDewAndWinsAtTheFinish()
    {
        Play.NewGame();
        GameTemp.instance.SetLevelDataByLevelID(7, new LevelData { star = 3 });
        LevelController lc = Play.EnterLevel(7);
        // The player sits three levels below the level prefab, which is named LevelPrefabs plus
        // the level number.
        Assert.Equal("LevelPrefabs7", lc.PlayerTr.parent.parent.parent.name);
        Assert.NotNull(Play.Panel<MainPanel>(UIPanelType.MainPanel));
        Assert.True(lc.CanMove);
        Play.EatDew(10);
        // A 10-point dew adds 10 to the score.
        Assert.Equal(10, Score.instance.BeginScore);
        // A dew under 0.4 wide reaches the 0.2 cut-off before half size, and still pays both halves.
        Play.EatDew(10, 0.3f);
        Assert.Equal(20, Score.instance.BeginScore);
        Play.ReachFinish();
        Play.Wait(1);
        Assert.True(lc.isResult);
        Assert.True(Play.Panel<ResultPanel>(UIPanelType.ResultPanel).transform.Find("Succeed").gameObject.activeInHierarchy);
        // Under 2 stars: no coins, no next day, and the best star stays.
        Assert.Equal(3, GameTemp.instance.GetLevelDataByLevelID(7).star);
        Assert.Equal(0, GameTemp.instance.Coin);
        Assert.Equal(7, GameTemp.instance.CurrentPlayingLevel);
    }

    [Fact]
    public void ADewSpawnerWithNoFreeSpotOnItsLeafSpawnsNothingInsteadOfFreezing()
    {
        Play.NewGame();
        LevelController lc = Play.EnterLevel(7);
        RandomBornDew spawner = lc.PlayerTr.parent.GetComponent<RandomBornDew>();
        spawner.xiaoHuiOld = spawner.isChiXuShengCheng = false;
        Play.Wait(0.1f);
        int children = spawner.transform.childCount;
        // The stand-in's raycasts hit nothing, so no spot is on the leaf.
        var born = new System.Threading.Thread(() => spawner.SendMessage("Born")) { IsBackground = true };
        born.Start();
        Assert.True(born.Join(10000), "froze");
        Play.Wait(0.1f);
        // No dew was added.
        Assert.Equal(children, spawner.transform.childCount);
    }

    [Fact]
    public void StarsAtAThirdTwoThirdsAndAllOfTheLevelScore()
    {
        Play.NewGame();
        LevelController lc = Play.EnterLevel(29);
        // The running totals 32.9, 33, 65.9, 66, 99.9 and 100 put the star steps at 33, 66 and
        // 100, just above 32.9, 65.9 and 99.9.
        int[] expected = { 0, 1, 1, 2, 2, 3 };
        float[] adds = { 32.9f, 0.1f, 32.9f, 0.1f, 33.9f, 0.1f };
        for (int i = 0; i < adds.Length; i++)
        {
            lc.AddPrecent(adds[i]);
            Assert.Equal(expected[i], Score.instance.JudgeStar());
        }
        // After 1.6 s the star images have begun to fill.
        Play.Wait(1.6f);
        Assert.True(Score.instance.OneStarImage[0].fillAmount > 0 && Score.instance.ThreeStarImage[1].fillAmount > 0);
    }

    [Fact]
    public void AirFormFliesForItsTimeThenDropsIntoTheLakeWithNoLeafBelow()
    {
        Play.NewGame();
        LevelController lc = Play.EnterLevel(7);
        GameObject skill1 = Play.Panel<MainPanel>(UIPanelType.MainPanel).Skill1Button;
        Play.Wait(0.1f);
        skill1.SendMessage("ChangeForm");
        Assert.True(lc.isAir);
        Assert.False(lc.PlayerGo.activeInHierarchy);
        Assert.True(lc.PlayerBubbleTr.gameObject.activeInHierarchy);
        // The extra second after SkillAirTime covers the drop into the lake that ends the level.
        Play.Wait(GameTemp.instance.SkillAirTime + 1);
        Assert.False(lc.isAir);
        Assert.True(lc.isResult);
    }

    [Fact]
    public void LightAtNightSpendsALightCoinElseOpensTheShopWhichPausesPlay()
    {
        Play.NewGame();
        // One light coin is given so the first press spends it.
        GameTemp.instance.AddLightCoin(1);
        LevelController lc = Play.EnterLevel(26);
        MainPanel main = Play.Panel<MainPanel>(UIPanelType.MainPanel);
        main.OnSkill2ButtonClick();
        Play.Wait(2.5f);
        Assert.Equal(0, GameTemp.instance.LightCoin);
        // After 2.5 s the light has grown to 3 times; 5 s later it is back to 0.6.
        Assert.Equal(3f, lc.transform.Find("PlayerLight").localScale.x, 2);
        Play.Wait(5);
        Assert.Equal(0.6f, lc.transform.Find("PlayerLight").localScale.x, 2);
        // With no light coin left, the second press opens the shop at the light goods and pauses
        // the level.
        main.OnSkill2ButtonClick();
        ShopPanel shop = Play.Panel<ShopPanel>(UIPanelType.ShopPanel);
        Assert.True(shop.transform.Find("Main/Goods/light/Hand").gameObject.activeInHierarchy);
        Assert.True(lc.isPause);
        shop.OnCloseButtonClick();
        Assert.False(lc.isPause);
        Assert.True(lc.CanMove);
    }

    [Fact]
    public void PauseStopsPlayUntilResumed()
    {
        Play.NewGame();
        LevelController lc = Play.EnterLevel(7);
        Input.SetKeyDown(KeyCode.Escape);
        Play.Wait(0.1f);
        Assert.True(lc.isPause);
        Assert.False(lc.CanMove);
        // A finish reached while paused doesn't end the level.
        Play.ReachFinish();
        Assert.False(lc.isResult);
        GameObject pause = GameObject.Find("Canvas/PausePanel");
        pause.SendMessage("HidePause");
        Assert.False(lc.isPause);
        Assert.True(lc.CanMove);
        // Opened again before the 0.3 s fade-out ends, the panel stays shown.
        Input.SetKeyDown(KeyCode.Escape);
        Play.Wait(0.5f);
        Assert.True(lc.isPause);
        Assert.True(pause.transform.Find("Main").gameObject.activeInHierarchy);
        pause.SendMessage("HidePause");
        // Once resumed, reaching the finish ends the level.
        Play.ReachFinish();
        Assert.True(lc.isResult);
    }
}
