/*
 * Checks the share reward: every confirmed share counts toward achievement 9, but revive coins are
 * granted at most twice per date, and that count is kept across restarts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShareTests
{
    static void Share(int day = 0)
    {
        // The day offset shifts currentDateStr, written as MM-dd-yyyy, so Share(1) counts as a
        // different day from Share().
        GameController.instance.currentDateStr = DateTime.Now.AddDays(day).ToString("MM-dd-yyyy");
        GameObject.Find("Canvas/MenuPanel(Clone)/Btn/ShareBtn").GetComponent<Button>().onClick.Invoke();
        Play.Tap(GameObject.Find("Canvas/ConfirmPanel(Clone)/OKButton").GetComponent<Button>());
    }

    [Fact]
    public void SharesGiveAReviveCoinTwiceADayAndAlwaysCountForTheAchievement()
    {
        Play.NewGame();
        Share();
        Share();
        Share();
        Assert.Equal(2, GameTemp.instance.ReviveCoin);
        Assert.Equal(3, AchievementController.GetDataByID(9).progress);
    }

    [Fact]
    public void ShareRewardsAreCountedPerDayAcrossRestarts()
    {
        Play.NewGame();
        Share();
        Play.Restart();
        Share();
        Share();
        Assert.Equal(2, GameTemp.instance.ReviveCoin);
        // One share before the restart and two after it reach the cap of 2. Three shares on the
        // next day add only 2 more, giving 4.
        Share(1);
        Share(1);
        Share(1);
        Assert.Equal(4, GameTemp.instance.ReviveCoin);
    }
}
