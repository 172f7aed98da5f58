/*
 * Checks the menu scene reached after the splash. Play.LevelSelect opens the level select panel,
 * which doesn't exist before it. The maker button opens MakerPanel, and Escape on the menu sets
 * Engine.quitting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SplashLeadsToTheMenuWhosePlayButtonOpensLevelSelect()
    {
        Play.NewGame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Null(Play.Panel<SelectLevelPanel>(UIPanelType.SelectLevelPanel));
        Assert.True(Play.LevelSelect().gameObject.activeInHierarchy);
    }

    [Fact]
    public void MakerButtonOpensTheCredits()
    {
        Play.NewGame();
        Play.Click("Canvas/MenuPanel(Clone)/Btn/MakerBtn");
        Assert.True(Play.Panel<MakerPanel>(UIPanelType.MakerPanel).gameObject.activeInHierarchy);
    }

    [Fact]
    public void EscapeOnTheMenuQuitsTheGame()
    {
        Play.NewGame();
        Input.SetKeyDown(KeyCode.Escape);
        Play.Wait(0.1f);
        Assert.True(Engine.quitting);
    }
}
