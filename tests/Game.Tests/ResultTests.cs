/*
 * Drives the result panel after falls, deaths and wins, reading fail texts from the Fail child's
 * Content label. A revive costs revive coins, opens the shop when there are too few, and costs
 * twice as much on a second fall in one play. A two-star win pays coins that an answered ad
 * triples.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultTests
{
    static GameObject Fail()
    {
        return Play.Panel<ResultPanel>(UIPanelType.ResultPanel).transform.Find("Fail").gameObject;
    }

    [Fact]
    public void FallFailsAndReviveSpendsRevivalCoinsOrOpensTheShop()
    {
        Play.NewGame();
        LevelController lc = Play.EnterLevel(7);
        Play.Fall();
        ResultPanel result = Play.Panel<ResultPanel>(UIPanelType.ResultPanel);
        Assert.True(Fail().activeInHierarchy);
        Assert.True(Fail().transform.Find("UIButton_Revive").gameObject.activeInHierarchy);
        // With no revive coins, the revive button opens the shop at the revive goods and the level
        // stays over.
        result.OnReviveButtonClick();
        ShopPanel shop = Play.Panel<ShopPanel>(UIPanelType.ShopPanel);
        Assert.True(shop.transform.Find("Main/Goods/revive/Hand").gameObject.activeInHierarchy);
        Assert.True(lc.isResult);
        shop.OnCloseButtonClick();
        GameTemp.instance.AddReviveCoin(3);
        // With 3 coins, a first revive costs 1, leaving 2, and puts the player back alive and able
        // to move.
        result.OnReviveButtonClick();
        Assert.Equal(2, GameTemp.instance.ReviveCoin);
        Assert.False(lc.isResult);
        Assert.True(lc.isLive && lc.CanMove);
    }

    [Fact]
    public void WinWithTwoStarsSavesStarsOpensTheNextDayAndPaysTripleOnlyWhenTheAdAnswers()
    {
        Play.NewGame();
        Play.EnterLevel(7);
        // 30 points of dew give level 7 two stars, so the win pays 10 coins and moves
        // CurrentPlayingLevel to 8.
        Play.EatDew(30);
        Play.ReachFinish();
        Play.Wait(4);
        Assert.Equal(2, GameTemp.instance.GetLevelDataByLevelID(7).star);
        Assert.Equal(8, GameTemp.instance.CurrentPlayingLevel);
        Assert.Equal(10, GameTemp.instance.Coin);
        ResultPanel result = Play.Panel<ResultPanel>(UIPanelType.ResultPanel);
        result.OnWatchViedoBtnClick();
        Play.Wait(1);
        // A status-1 answer pays nothing extra.
        Play.Answer(3, 1);
        Play.Wait(1);
        Assert.Equal(10, GameTemp.instance.Coin);
        result.OnWatchViedoBtnClick();
        Play.Answer(3);
        Play.Wait(0.1f);
        // An answered ad adds twice the 10 coins, for 30 in all.
        Assert.Equal(30, GameTemp.instance.Coin);
    }

    [Fact]
    public void RevivePriceDoublesWithinOnePlayAndRevivesAreOfferedOnce()
    {
        Play.NewGame();
        GameTemp.instance.AddReviveCoin(3);
        Play.EnterLevel(7);
        Play.Fall();
        // The first revive spends one of the three coins.
        Play.Panel<ResultPanel>(UIPanelType.ResultPanel).OnReviveButtonClick();
        Play.Wait(1);
        Play.Fall();
        // On the second fall the price label shows the doubled price of 2, and both revive buttons
        // are hidden because a revive was already used.
        Assert.Equal("此次复活消耗：2", Fail().transform.Find("UIButton_Revive/UILabel_ReviveCount").GetComponent<Text>().text);
        Assert.False(Fail().transform.Find("UIButton_Revive").gameObject.activeInHierarchy);
        Assert.False(Fail().transform.Find("UIButton_Revive_WatchViedoCSJ").gameObject.activeInHierarchy);
    }

    [Fact]
    public void EachDeathReasonReachesTheFailTextAndARainReviveAddsTwentySeconds()
    {
        Play.NewGame();
        LevelController lc = Play.EnterLevel(7);
        GameObject bug = new GameObject("Warm");
        bug.transform.SetParent(lc.PlayerTr.parent);
        bug.AddComponent<Rigidbody2D>();
        // A Warm touching the player's collider kills the player, which sets the first fail text
        // checked.
        bug.AddComponent<Warm>().SendMessage("OnTriggerEnter2D", lc.playerExit.GetComponent<CircleCollider2D>());
        Play.Wait(1);
        Assert.Equal("瓢虫袭击，小心点儿..", Fail().transform.Find("Content").GetComponent<Text>().text);
        Play.Panel<ResultPanel>(UIPanelType.ResultPanel).OnAgainButtonClick();
        // Again restarts the level; the wait covers the reload.
        Play.Wait(8);
        // ShrinkLevel on the level controller makes the level fail within 25 s with its own text.
        LevelController.instance.gameObject.AddComponent<ShrinkLevel>();
        Play.Wait(25);
        Assert.Equal("蒸发掉了，这天儿也太热了..", Fail().transform.Find("Content").GetComponent<Text>().text);
        // Level 17 runs on a timer, so after 70 s it fails for time.
        GameTemp.instance.CurrentPlayingLevel = 17;
        Play.Panel<ResultPanel>(UIPanelType.ResultPanel).OnAgainButtonClick();
        Play.Wait(70);
        Assert.Equal("时间不足，这也太快了吧..", Fail().transform.Find("Content").GetComponent<Text>().text);
        GameTemp.instance.AddReviveCoin(1);
        Play.Panel<ResultPanel>(UIPanelType.ResultPanel).OnReviveButtonClick();
        Play.Wait(1);
        // A revive after running out of time gives 20 s, of which about one second has passed.
        Assert.InRange(LeftTimeController.instance.leftTime, 18.9f, 19.1f);
        Assert.False(LevelController.instance.isResult);
        // The revived level can still fail by falling.
        Play.Fall();
        Assert.Equal("掉水里了，真糟糕..", Fail().transform.Find("Content").GetComponent<Text>().text);
    }
}
