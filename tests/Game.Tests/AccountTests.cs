/*
 * Exercises account actions from the settings panel. Each test starts a fresh game with
 * Play.NewGame and then reaches the panel through OpenSettings.
 */
using Soko;
using Xunit;

public class AccountTests
{
    static SettingPanel OpenSettings()
    {
        Play.Click("Canvas/MenuPanel(Clone)/Btn/SettingBtn");
        return Play.Panel<SettingPanel>(UIPanelType.SettingPanel);
    }

    [Fact]
    public void LogoutReloadsTheMenuWhichLogsTheSameRecordInAgain()
    {
        Play.NewGame();
        GameTemp.instance.AddCoin(7);
        MenuPanel menu = Play.Panel<MenuPanel>(UIPanelType.MenuPanel);
        GameEasySave.DBUser record = GameEasySave.instance.dbuser;
        OpenSettings().OnLoginOutClick();
        // The one-second wait lets the menu reload and log in again before the checks run.
        Play.Wait(1);
        Assert.True(menu == null);
        Assert.NotNull(Play.Panel<MenuPanel>(UIPanelType.MenuPanel));
        Assert.True(MenuPanel.isRequestedLogin);
        // A new record object is loaded, but the 7 coins added before logout are still counted, so
        // the reload keeps the coin total.
        Assert.NotSame(record, GameEasySave.instance.dbuser);
        Assert.Equal(7, GameTemp.instance.Coin);
        Assert.Equal(LoginType.local, GameController.instance.userManager.GetUser().loginType);
    }

    [Fact]
    public void RefusedGameCenterLoginLeavesTheLocalPlayer()
    {
        Play.NewGame();
        OpenSettings().OnGameCenterLoginButtonClick();
        Assert.Equal(LoginType.local, GameController.instance.userManager.GetUser().loginType);
        Assert.True(GameEasySave.instance.JudgeDownloadSucceed());
    }
}
