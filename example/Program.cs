// Starts the game and reads typed commands from standard input:
//   click PATH                 the onClick of the Button on the object at PATH, if active and interactable
//   send PATH METHOD [ARG]     SendMessage(METHOD, ARG) on the object at PATH, under Canvas/ only
//   key KEYCODE                the key is down for one frame
//   wait SECONDS               runs frames of 1/30 s for that long
//   quit                       ends the run (so do the end of input and Application.Quit)
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        GameHost.RealTime = true;
        GameHost.Start();
        string line;
        while (!Engine.quitting && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            try
            {
                Command(words);
            }
            catch (Exception e)
            {
                Debug.LogError(line + ": " + e);
            }
            GameHost.Wait(GameHost.FrameTime);
        }
    }

    static void Command(string[] words)
    {
        switch (words[0])
        {
            case "click":
                if (!GameHost.Tap(GameObject.Find(words[1]).GetComponent<Button>()))
                    Debug.Log("click " + words[1] + ": the button is not active or not interactable");
                break;
            case "send":
                // Only the controls that prefabs wire to a handler, all under Canvas: not the Android side.
                if (!words[1].StartsWith("Canvas/"))
                {
                    Debug.LogError("send reaches objects under Canvas/ only: " + words[1]);
                    break;
                }
                GameObject go = GameObject.Find(words[1]);
                go.SendMessage(words[2], words.Length > 3 ? Argument(go, words[2], words[3]) : null);
                break;
            case "key":
                Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                break;
            case "wait":
                GameHost.Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            default:
                Debug.LogError("unknown command: " + words[0]);
                break;
        }
    }

    // A typed argument takes the type of the receiver's parameter: a number, or a GameObject by path.
    static object Argument(GameObject go, string method, string arg)
    {
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != 1) continue;
            Type t = m.GetParameters()[0].ParameterType;
            if (t == typeof(GameObject)) return GameObject.Find(arg);
            if (t != typeof(string)) return Convert.ChangeType(arg, t, System.Globalization.CultureInfo.InvariantCulture);
        }
        return arg;
    }
}
