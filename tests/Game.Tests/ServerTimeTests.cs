/*
 * Waits up to 20 s for the game clock to run more than 30 s ahead of the device clock. That shows
 * the date service answered and the game's own timer took over.
 */
using System;
using System.Globalization;
using Xunit;

public class ServerTimeTests
{
    [Fact]
    public void GameClockIsSetFromTheDateServiceAndRunsOnItsOwnTimer()
    {
        Play.NewGame();
        GameController game = GameController.instance;
        // Before the answer the device clock is read; after it, the game's timer advances simulated time.
        Play.Until(() => (game.currentDateTime - DateTime.Now).TotalSeconds > 30, 20);
        // Running ahead must not change the day, and the date string keeps the MM-dd-yyyy form.
        Assert.Equal(DateTime.Now.Date, game.currentDateTime.Date);
        Assert.Equal(DateTime.Now.ToString("MM-dd-yyyy"), game.currentDateStr);
    }

    [Fact]
    public void TheServerDateIsReadOnADeviceWhoseCultureUsesAnotherCalendar()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The default calendar of ar-SA is not the Gregorian one, and the game clock must still be
        // set from the service's date under it.
        CultureInfo.CurrentCulture = new CultureInfo("ar-SA");
        try
        {
            Play.NewGame();
            Play.Until(() => (GameController.instance.currentDateTime - DateTime.Now).TotalSeconds > 30, 20);
        }
        finally
        {
            // Restored in finally so that other tests keep their culture.
            CultureInfo.CurrentCulture = culture;
        }
    }
}
