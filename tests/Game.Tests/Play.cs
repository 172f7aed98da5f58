using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Soko;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the start does: GameHost.Start, frames of 1/30 s, and the player's handlers.
/// </summary>
static class Play
{
    /// <summary>A first start on a device: empty save data.</summary>
    public static void NewGame()
    {
        string dir = Path.Combine(Path.GetTempPath(), "lotusdew-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
        Restart();
    }

    static Dictionary<FieldInfo, object> initialStatics;

    /// <summary>
    /// Quits and starts the game again on the same save data. A new process would start with the
    /// game's statics at their initial values, so they are set back first: TypeInitializer.Invoke
    /// does not rerun an initializer on .NET 10, so the values before the first start are kept,
    /// and objects made by an initializer (all parameterless "new") are made afresh.
    /// </summary>
    public static void Restart()
    {
        if (initialStatics == null)
        {
            initialStatics = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(GameController).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters || t.Name.StartsWith("<")) continue;
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsLiteral && !f.IsInitOnly) initialStatics[f] = f.GetValue(null);
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> e in initialStatics)
        {
            object v = e.Value;
            e.Key.SetValue(null, v == null || v is string || v.GetType().IsValueType ? v : Activator.CreateInstance(v.GetType()));
        }
        GameHost.Start();
        Until(() => MenuShown() && GameEasySave.instance.JudgeDownloadSucceed(), 10);
    }

    static bool MenuShown()
    {
        return UIManager.Instance != null && UIManager.Instance.GetPanelScript<MenuPanel>(UIPanelType.MenuPanel) != null;
    }

    /// <summary>Runs frames until the condition holds; WWW answers take wall time, so it may sleep.</summary>
    public static void Until(Func<bool> condition, float seconds)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out");
            GameHost.Wait(GameHost.FrameTime);
            System.Threading.Thread.Sleep(1);
        }
    }

    public static void Wait(float seconds)
    {
        GameHost.Wait(seconds);
    }

    public static T Panel<T>(UIPanelType type) where T : BasePanel
    {
        return UIManager.Instance.GetPanelScript<T>(type);
    }

    /// <summary>Enters level n as LevelBroad does, for a player past the first-run control hint; runs through the intro.</summary>
    public static LevelController EnterLevel(int n)
    {
        PlayerPrefs.SetInt("LevelHintShouShi", 1);
        GameTemp.instance.CurrentPlayingLevel = n;
        GameController.instance.LoadingScene("Level1");
        Wait(8);
        return LevelController.instance;
    }

    /// <summary>
    /// A dew of that score on the player's leaf, touched by the player until eaten. The leaf's
    /// spawner (a placeholder Dew's check adds) is set not to spawn: its Born() needs raycasts.
    /// </summary>
    public static void EatDew(float score)
    {
        RandomBornDew spawner = LevelController.instance.PlayerTr.parent.GetComponent<RandomBornDew>();
        spawner.xiaoHuiOld = spawner.isChiXuShengCheng = false;
        Dew dew = new GameObject("水滴1").AddComponent<Dew>();
        dew.transform.SetParent(LevelController.instance.PlayerTr.parent);
        dew.Score = score;
        Wait(0.1f);
        for (int i = 0; i < 30 && dew != null; i++)
        {
            dew.SendMessage("OnTriggerStay2D", LevelController.instance.PlayerTr.GetComponent<CircleCollider2D>());
            Wait(0.04f);
        }
    }

    /// <summary>The player inside the finish leaf's trigger.</summary>
    public static void ReachFinish()
    {
        Pass pass = GameObject.Find("2DGame/LevelPrefabs" + LevelController.instance.playingLevel + "/LotusLeaf/荷叶Finish").GetComponent<Pass>();
        Wait(0.1f);
        pass.SendMessage("OnTriggerStay2D", LevelController.instance.PlayerTr.GetComponent<CircleCollider2D>());
    }

    /// <summary>The player slides off its leaf with no leaf below.</summary>
    public static void Fall()
    {
        GameObject leaf = new GameObject("Leaf") { tag = "Leaf" };
        leaf.transform.SetParent(LevelController.instance.PlayerTr.parent);
        LevelController.instance.playerExit.SendMessage("OnTriggerExit2D", leaf.AddComponent<CircleCollider2D>());
        Wait(1);
    }
}
