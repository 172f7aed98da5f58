/*
 * Follows the first entry to level 1: the story scene plays, then Level1 loads with the
 * HintShouShi hint holding movement. It also checks that a level's caption appears only on the
 * first entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
    [Fact]
    public void FirstEntryToDayOnePlaysTheStoryThenLevelOneWithTheControlHint()
    {
        Play.NewGame();
        GameObject.Find("Canvas/MenuPanel(Clone)/Btn/PlayBtn").GetComponent<Button>().onClick.Invoke();
        // The waits give menus and scene loads time. After 5 s the story scene is active, and
        // after 30 more Level1 is.
        Play.Wait(2);
        GameObject.Find("Canvas/SelectLevelPanel(Clone)/content/Page1/Level1").GetComponent<Button>().onClick.Invoke();
        Play.Wait(5);
        Assert.Equal("StoryIntroduction", SceneManager.GetActiveScene().name);
        Play.Wait(30);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(1, LevelController.instance.playingLevel);
        Play.Wait(5);
        IntroductionPanel hint = Play.Panel<IntroductionPanel>(UIPanelType.IntroductionPanel);
        Assert.True(hint.transform.Find("HintShouShi").gameObject.activeInHierarchy);
        Assert.Equal(1, GameTemp.instance.LevelHintShouShi);
        Assert.False(LevelController.instance.CanMove);
        // SendMessage reaches HidePanel by name, and only then does CanMove become true.
        hint.SendMessage("HidePanel");
        Assert.True(LevelController.instance.CanMove);
    }

    [Fact]
    public void LevelCaptionsShowOnlyOnTheFirstEntry()
    {
        Play.NewGame();
        Play.EnterLevel(10);
        Transform story = GameObject.Find("Canvas/LevelStory").transform;
        Assert.Equal(1, story.childCount);
        Assert.StartsWith("隐藏关过后", story.GetChild(0).GetComponent<Text>().text);
        // Entering level 10 a second time leaves LevelStory with no children.
        Play.EnterLevel(10);
        Assert.Equal(0, GameObject.Find("Canvas/LevelStory").transform.childCount);
    }
}
