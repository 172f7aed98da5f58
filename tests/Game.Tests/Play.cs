using System;
using System.IO;
using System.Reflection;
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
        foreach (Type t in typeof(GameController).Assembly.GetTypes())
        {
            if (t.ContainsGenericParameters || t.TypeInitializer == null) continue;
            t.TypeInitializer.Invoke(null, null);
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
}
