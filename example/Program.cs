// Starts the game and reads typed commands from standard input:
//   click PATH                 the onClick of the Button on the object at PATH
//   send PATH METHOD [ARG]     SendMessage(METHOD, ARG) on the object at PATH
//   key KEYCODE                the key is down for one frame
//   wait SECONDS               runs frames of 1/30 s for that long
//   quit                       ends the run (so does the end of input)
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
        while ((line = Console.ReadLine()) != null)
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
                GameObject.Find(words[1]).GetComponent<Button>().onClick.Invoke();
                break;
            case "send":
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
