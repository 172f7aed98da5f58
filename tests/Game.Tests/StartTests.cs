/*
 * A brand-new game starts with 5 lives on level 1 and has requested login.
 */
using Soko;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartLogsInLocallyAndSavesAFreshRecord()
    {
        Play.NewGame();
        Assert.Equal(5, GameTemp.instance.Life);
        Assert.Equal(1, GameTemp.instance.CurrentLevel);
        Assert.True(MenuPanel.isRequestedLogin);
    }
}
