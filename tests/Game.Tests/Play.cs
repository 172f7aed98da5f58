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

    /// <summary>
    /// Quits and starts the game again on the same save data. A new process would start with the
    /// game's statics at their initial values, so they are set back first.
    /// </summary>
    public static void Restart()
    {
        // A type initializer runs only once per process (invoking it again does nothing), so the
        // values the initializers left are recorded on the first start and put back on each one.
        if (initialStatics == null)
        {
            initialStatics = new List<KeyValuePair<FieldInfo, object>>();
            foreach (Type t in typeof(GameController).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters) continue;
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsLiteral && !f.IsInitOnly) initialStatics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> s in initialStatics) s.Key.SetValue(null, s.Value);
        GameHost.Start();
        Until(() => MenuShown() && GameEasySave.instance.JudgeDownloadSucceed(), 10);
    }

    static List<KeyValuePair<FieldInfo, object>> initialStatics;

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

    /// <summary>The onClick of the Button at PATH.</summary>
    public static void Click(string path)
    {
        GameObject.Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
    }

    /// <summary>The Menu's PlayBtn; the level select opens 1 s later.</summary>
    public static SelectLevelPanel OpenLevelSelect()
    {
        Click("Canvas/MenuPanel(Clone)/Btn/PlayBtn");
        Wait(1.5f);
        return Panel<SelectLevelPanel>(UIPanelType.SelectLevelPanel);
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
}
