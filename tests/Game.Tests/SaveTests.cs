/*
 * Checks that coins, lives, level, stars and a pending unlock time survive Play.Restart. The
 * setting panel's clean-data button resets them all to a new game's values and sets
 * MenuPanel.isRequestedLogin.
 */
using System;
using Xunit;

public class SaveTests
{
    [Fact]
    public void RestartKeepsProgressAndClearDataStartsAgain()
    {
        Play.NewGame();
        GameTemp.instance.AddCoin(120);
        GameTemp.instance.Life = 3;
        GameTemp.instance.CurrentLevel = 10;
        GameTemp.instance.SetLevelDataByLevelID(9, new LevelData { star = 3 });
        LevelUnLockDataController.instance.SetLevelTuiYi(9);
        DateTime opensAt = LevelUnLockDataController.instance.GetDataByLevel(10).unLockTime;

        Play.Restart();
        Assert.Equal(120, GameTemp.instance.Coin);
        Assert.Equal(3, GameTemp.instance.Life);
        Assert.Equal(10, GameTemp.instance.CurrentLevel);
        Assert.Equal(3, GameTemp.instance.GetLevelDataByLevelID(9).star);
        // The unlock time is saved and reloaded to within a second.
        Assert.InRange((LevelUnLockDataController.instance.GetDataByLevel(10).unLockTime - opensAt).TotalSeconds, -1, 1);

        Play.Click("Canvas/MenuPanel(Clone)/Btn/SettingBtn");
        Play.Panel<SettingPanel>(UIPanelType.SettingPanel).OnCleanDataButtonClick();
        Play.Wait(1);
        Assert.True(MenuPanel.isRequestedLogin);
        Assert.Equal(0, GameTemp.instance.Coin);
        Assert.Equal(5, GameTemp.instance.Life);
        Assert.Equal(1, GameTemp.instance.CurrentLevel);
        Assert.Equal(0, GameTemp.instance.GetLevelDataByLevelID(9).star);
        // Level 10's wait is gone after the reset.
        Assert.True(LevelUnLockDataController.instance.GetDataByLevel(10).isUnLock);
    }
}
