/*
 * Opens the daily reward panel from level select and moves the game's date string to fake logins
 * on later days. Each new day reopened opens the next reward slot, and each slot pays once.
 * Unclaimed slots keep waiting, and the totals after claiming all seven pin the sum of the seven
 * rewards.
 */
using System;
using UnityEngine.UI;
using Xunit;

public class DailyRewardTests
{
    SelectLevelPanel select;

    void Open()
    {
        select.OnDailyRewardButtonClick();
    }

    // Child 0 of the grid is the template; days follow it.
    static Button Day(int day)
    {
        return Play.Panel<DailyRewardPanel>(UIPanelType.DailyRewardPanel).content.GetChild(day).Find("Button").GetComponent<Button>();
    }

    // Back on the level select panel on that day (0 = today), which counts the day's login.
    void Return(int day)
    {
        // The date is set before the panel is hidden and reopened, so the reopened panel sees the
        // new day.
        GameController.instance.currentDateStr = DateTime.Now.AddDays(day).ToString("MM-dd-yyyy");
        Play.Panel<DailyRewardPanel>(UIPanelType.DailyRewardPanel).HidePanel();
        Open();
    }

    [Fact]
    public void FirstLoginOfADayOpensTheNextDayToClaimOnce()
    {
        Play.NewGame();
        select = Play.LevelSelect();
        Open();
        // On the first login only day 1 is open.
        Assert.False(Day(2).interactable);
        Play.Tap(Day(1));
        // The second tap on the same day adds nothing, so the coins are those of one claim.
        Play.Tap(Day(1));
        Assert.Equal(20, GameTemp.instance.Coin);
        Return(1);
        // A claimed day stays closed on later days.
        Assert.False(Day(1).interactable);
        Play.Tap(Day(2));
        Assert.Equal(1, GameTemp.instance.ReviveCoin);
    }

    [Fact]
    public void SevenDaysOpenInOrderOnePerDayUnclaimedOnesWaiting()
    {
        Play.NewGame();
        select = Play.LevelSelect();
        Open();
        Return(0);
        // Reopening on the same day opens no new slot.
        Assert.False(Day(2).interactable);
        Return(1);
        Return(2);
        // Two further days opened days 2 and 3 while day 1 stayed unclaimed.
        Assert.True(Day(1).interactable && Day(2).interactable && Day(3).interactable);
        Assert.False(Day(4).interactable);
        for (int d = 4; d <= 7; d++) Return(d - 1);
        for (int d = 1; d <= 7; d++) Play.Tap(Day(d));
        // Day 1 pays 20 coins and day 2 one revive coin; these are the sums over all seven days.
        Assert.Equal(220, GameTemp.instance.Coin);
        Assert.Equal(6, GameTemp.instance.ReviveCoin);
        Assert.Equal(3, GameTemp.instance.LightCoin);
    }
}
