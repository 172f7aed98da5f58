/*
 * Checks panel stacking in a level. A plain ConfirmPanel leaves the level running. ShopPanel
 * pauses it, keeps it paused under panels shown over it, and resumes it only when closed.
 */
using UnityEngine.UI;
using Xunit;

public class PanelTests
{
    [Fact]
    public void ParentPausePanelsPauseTheOneUnderThemAndResumeItWhenHidden()
    {
        Play.NewGame();
        Play.Level1();
        var level = LevelController.instance;
        var ui = UIManager.Instance;
        ui.ShowPanel(UIPanelType.ConfirmPanel);
        Assert.False(level.isPause);
        ui.HidePanel(UIPanelType.ConfirmPanel);
        Play.Panel<MainPanel>(UIPanelType.MainPanel).OnPushPanel("ShopPanel");
        Assert.True(level.isPause);
        ui.ShowPanel(UIPanelType.ConfirmPanel);
        ui.HidePanel(UIPanelType.ConfirmPanel);
        ui.ShowPanel(UIPanelType.GemShopPanel);
        GameTemp.instance.Coin = 50;
        ui.HidePanel(UIPanelType.GemShopPanel);
        Assert.True(level.isPause);
        // Hiding GemShopPanel refreshes the shop under it, so the coins set while the gem shop was
        // open show in the shop's coin text.
        Assert.Equal("50", ui.GetPanelGameObject(UIPanelType.ShopPanel).transform.Find("Main/Coin/CoinText").GetComponent<Text>().text);
        Play.Panel<ShopPanel>(UIPanelType.ShopPanel).OnCloseButtonClick();
        Assert.False(level.isPause);
    }
}
