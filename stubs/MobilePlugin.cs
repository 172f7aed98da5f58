// Stand-in for MobilePlugin, the Android toast plug-in: a toast becomes a log line.
using UnityEngine;

public class MobilePlugin
{
    static readonly MobilePlugin instance = new MobilePlugin();

    public static MobilePlugin getInstance() { return instance; }

    public void ShowToast(string text, bool isLong) { Debug.Log("Toast: " + text); }
}
