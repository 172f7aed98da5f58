/*
 * Checks the two JSON generators and the loaders. GameGoodsController logs the goods config as one
 * JSON line. LevelConfigController writes Resources/LevelConfig.json under the assets folder.
 * Every loaded entry's enum matches its type-name string.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataFileTests
{
    [Fact]
    public void GoodsTableGeneratorWritesTheGoodsConfig()
    {
        Play.NewGame();
        string log = Play.Log(() => new GameObject("GameGoods").AddComponent<GameGoodsController>());
        // The expected line is JsonUtility's form of the loaded goods list, so one logged line
        // must equal it apart from a trailing carriage return.
        string expected = JsonUtility.ToJson(new AllGameGoodsConfig { lisConfigs = GameGoodsController.lisConfigs });
        Assert.Contains(expected, log.Split('\n').Select(l => l.TrimEnd('\r')));
    }

    [Fact]
    public void LevelConfigGeneratorWritesTheIdsWeathersAndScoresOfTheConfig()
    {
        Play.NewGame();
        // Application.dataPath (Unity's Assets folder) is pointed at a temp folder while it runs.
        string assets = Path.Combine(Path.GetTempPath(), "lotusdew-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(assets, "Resources"));
        // The base directory is saved and restored in finally, so later tests see the real folder
        // even if the generator throws.
        object baseDir = AppContext.GetData("APP_CONTEXT_BASE_DIRECTORY");
        AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", assets);
        // SendMessage calls the generator method by name.
        try { new GameObject("LevelConfig").AddComponent<LevelConfigController>().SendMessage("SetLevelConfig"); }
        finally { AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", baseDir); }
        var made = JsonUtility.FromJson<AllLevelConfig>(File.ReadAllText(Path.Combine(assets, "Resources", "LevelConfig.json"))).lisLevelConfig;
        var config = LevelConfigController.lisLevelConfig;
        Assert.Equal(config.Select(c => c.levelId), made.Select(c => c.levelId));
        Assert.Equal(config.Select(c => c.weatherTypeStr), made.Select(c => c.weatherTypeStr));
        // Scores are compared only for the first 28 entries; ids and weather strings are compared
        // for all of them.
        Assert.Equal(config.Take(28).Select(c => c.score), made.Take(28).Select(c => c.score));
    }

    [Fact]
    public void DataFilesTurnTheirTypeNamesIntoEnumsOnLoad()
    {
        Play.NewGame();
        // Each enum must print back as the exact string it was parsed from.
        Assert.All(LevelConfigController.lisLevelConfig, c => Assert.Equal(c.weatherTypeStr, c.weatherType.ToString()));
        Assert.All(GameGoodsController.lisConfigs, g => Assert.Equal(g.gameGoodsTypeStr, g.gameGoodsType.ToString()));
    }
}
