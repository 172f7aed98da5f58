/*
 * Grants revive coins for answered video ads, with a daily cap of five views and a six-minute gap
 * between them. The tests fake the game's date and clock.
 */
using System;
using Xunit;

public class FreeCoinTests
{
    [Fact]
    public void AnsweredAdGivesOneReviveCoin()
    {
        Play.NewGame();
        var select = Play.LevelSelect();
        select.OnWatchViedoToGetCoin();
        Play.Wait(1);
        // Elapsed time alone pays nothing; only the answer does.
        Assert.Equal(0, GameTemp.instance.ReviveCoin);
        Play.Answer(3);
        // Two answers to one request still pay one coin.
        Play.Answer(3);
        Assert.Equal(1, GameTemp.instance.ReviveCoin);
    }

    [Fact]
    public void FiveViewsADaySixMinutesApartAndANewDayStartsAgain()
    {
        Play.NewGame();
        var select = Play.LevelSelect();
        DateTime start = DateTime.Today.AddHours(9);
        void ViewAt(double minutes)
        {
            DateTime t = start.AddMinutes(minutes);
            GameController.instance.currentDateStr = t.ToString("MM-dd-yyyy");
            GameController.instance.currentDateTime = t;
            select.OnWatchViedoToGetCoin();
            Play.Answer(3);
        }
        ViewAt(0);
        // 5.9 minutes after the first view is inside the six-minute gap, so it pays nothing.
        ViewAt(5.9);
        Assert.Equal(1, GameTemp.instance.ReviveCoin);
        // The views at 6, 12, 18 and 24 minutes pay, reaching five; the one at 30 is over the
        // day's cap.
        for (int i = 1; i <= 5; i++) ViewAt(6 * i);
        Assert.Equal(5, GameTemp.instance.ReviveCoin);
        // A day later the count starts again.
        ViewAt(24 * 60);
        Assert.Equal(6, GameTemp.instance.ReviveCoin);
    }
}
