using System;
using UnityEngine;

/// <summary>
/// 看视频次数限制. The caller keeps the state string "day|count|ticks": the day
/// (GameController.currentDateStr), the views that day and the time of the last view. Another day
/// or an empty string counts as no view yet.
/// </summary>
public class WatchViedoLimit : MonoBehaviour
{
    public static WatchViedoLimit instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// At most `limit` views a day, `min` minutes apart. onShow gets the content with this view
    /// counted; the caller stores it once the video has been watched.
    /// </summary>
    public void JudgeShow(string content, int limit, float min, Action<string> onShow, Action onLimit = null)
    {
        int count;
        DateTime last;
        Parse(content, out count, out last);
        DateTime now = GameController.instance.currentDateTime;
        if (count < limit && (now - last).TotalMinutes >= min)
        {
            onShow(GameController.instance.currentDateStr + "|" + (count + 1) + "|" + now.Ticks);
        }
        else if (onLimit != null)
        {
            onLimit();
        }
        else
        {
            Debug.Log("今日观看视频次数已用完或冷却中:" + content);
        }
    }

    /// <summary>
    /// Reports today's number of views.
    /// </summary>
    public void GetCurrentFrequency(string content, Action<int> onGet)
    {
        int count;
        DateTime last;
        Parse(content, out count, out last);
        onGet(count);
    }

    void Parse(string content, out int count, out DateTime last)
    {
        count = 0;
        last = DateTime.MinValue;
        string[] arr = (content ?? string.Empty).Split('|');
        if (arr.Length == 3 && arr[0] == GameController.instance.currentDateStr)
        {
            count = int.Parse(arr[1]);
            last = new DateTime(long.Parse(arr[2]));
        }
    }
}
