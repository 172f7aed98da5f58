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

    static readonly List<(FieldInfo field, object value)> initialStatics = new List<(FieldInfo, object)>();

    /// <summary>
    /// Quits and starts the game again on the same save data. A new process would start with the
    /// game's statics at their initial values, so they are set back first: a type initializer runs
    /// once per process, so the values taken before the first start are put back (an object by a
    /// new one of its type, which is what each initializer here makes).
    /// </summary>
    public static void Restart()
    {
        if (initialStatics.Count == 0)
        {
            foreach (Type t in typeof(GameController).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters) continue;
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) initialStatics.Add((f, f.GetValue(null)));
            }
        }
        foreach (var (f, v) in initialStatics)
            f.SetValue(null, v == null || v is string || v.GetType().IsValueType ? v : Activator.CreateInstance(v.GetType(), true));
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

    /// <summary>The Menu's PlayBtn; the level select panel opens 1 s later.</summary>
    public static SelectLevelPanel LevelSelect()
    {
        Click("Canvas/MenuPanel(Clone)/Btn/PlayBtn");
        Wait(1.5f);
        return Panel<SelectLevelPanel>(UIPanelType.SelectLevelPanel);
    }

    /// <summary>Level 1 entered as LevelBroad does, its story and first-run hints already seen.</summary>
    public static void Level1()
    {
        PlayerPrefs.SetInt("HintInLevel_Hint1", 1);
        EnterLevel(1);
    }

    /// <summary>A player's tap, as the start's click: a button that is not active or not interactable takes none.</summary>
    public static void Tap(UnityEngine.UI.Button button)
    {
        GameHost.Tap(button);
    }

    /// <summary>The Android side's answer to the request of that opCode (status 0 = success).</summary>
    public static void Answer(int opCode, int status = 0)
    {
        ObtaLor.JalreRiaSdk.instance.OnOperationResponce("{\"opCode\":" + opCode + ",\"status\":" + status + ",\"msg\":\"test\"}");
    }

    /// <summary>The onClick of the Button at PATH.</summary>
    public static void Click(string path)
    {
        GameObject.Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
    }

    /// <summary>What the game logs (Debug.Log) while the action runs.</summary>
    public static string Log(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(old); }
        return log.ToString();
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
    /// A dew of that score and width on the player's leaf, touched by the player until eaten. The
    /// leaf's spawner (a placeholder Dew's check adds) is set to keep it and not to spawn: with no
    /// raycast hits its Born() finds no spot.
    /// </summary>
    public static void EatDew(float score, float width = 1)
    {
        RandomBornDew spawner = LevelController.instance.PlayerTr.parent.GetComponent<RandomBornDew>();
        spawner.xiaoHuiOld = spawner.isChiXuShengCheng = false;
        Dew dew = new GameObject("水滴1").AddComponent<Dew>();
        dew.transform.SetParent(LevelController.instance.PlayerTr.parent);
        dew.Score = score;
        dew.transform.localScale = Vector3.one * width;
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
