/*
 * Builds the level select panel and checks its paging, its tile names, and the rule that a level
 * opens once the one before has two stars. Tiles are found by the path
 * Canvas/SelectLevelPanel(Clone)/content/PageN/LevelM, four levels to a page.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectTests
{
    static Transform[] Children(Transform t)
    {
        return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();
    }

    static LevelBroad Tile(int level)
    {
        // (level - 1) / 4 + 1 gives the page: level 4 is on page 1 and level 5 on page 2.
        return GameObject.Find("Canvas/SelectLevelPanel(Clone)/content/Page" + ((level - 1) / 4 + 1) + "/Level" + level).GetComponent<LevelBroad>();
    }

    [Fact]
    public void PagesOfFourTilesAndLevelTwoOpensWithTwoStarsOnLevelOne()
    {
        Play.NewGame();
        GameTemp.instance.CurrentLevel = 2;
        GameTemp.instance.SetLevelDataByLevelID(1, new LevelData { star = 1 });
        Transform[] pages = Children(Play.LevelSelect().content).Where(p => p.name.StartsWith("Page")).ToArray();
        // allLevel / 4 + 1 pages; for example, 35 levels give 8 + 1 = 9.
        Assert.Equal(GameTemp.instance.allLevel / 4 + 1, pages.Length);
        // Hidden tiles and the Level_jingqingqidai tile are left out; the rest must be levels 1 to
        // 35 in order.
        LevelBroad[] tiles = pages.SelectMany(Children).Where(t => t.gameObject.activeInHierarchy && t.name != "Level_jingqingqidai")
            .Select(t => t.GetComponent<LevelBroad>()).ToArray();
        Assert.Equal(Enumerable.Range(1, 35), tiles.Select(t => t.Level));
        Assert.Equal(tiles.Select(t => "Level" + t.Level), tiles.Select(t => t.name));
        Assert.True(Tile(1).canEnter);
        // One star on level 1 keeps level 2 closed even though CurrentLevel is 2.
        Assert.False(Tile(2).canEnter);
        Assert.False(Tile(3).canEnter);
        // The last page's dot scrolls the view to its end.
        SelectLevelPanel panel = Play.Panel<SelectLevelPanel>(UIPanelType.SelectLevelPanel);
        Play.Tap(panel.pointArray.GetChild(panel.pointArray.childCount - 1).GetComponent<UnityEngine.UI.Button>());
        Play.Wait(2);
        Assert.Equal(1f, panel.rect.horizontalNormalizedPosition, 2);

        // The second star shows only once the panel is rebuilt, so the test goes home and opens
        // level select again.
        GameTemp.instance.SetLevelDataByLevelID(1, new LevelData { star = 2 });
        Play.Panel<SelectLevelPanel>(UIPanelType.SelectLevelPanel).OnHomeButtonClick();
        Play.Wait(1);
        Play.LevelSelect();
        Assert.True(Tile(2).canEnter);
        Assert.False(Tile(3).canEnter);
    }
}
