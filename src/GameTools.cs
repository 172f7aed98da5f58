/*
 * Static helpers for time formatting, Unix timestamps, enum lookup and Resources sprites, plus GET
 * and POST requests that must be driven as coroutines and end in OnHttpDone, which picks one of
 * two callbacks; OwnExtensions adds a default-on-miss dictionary read and a cast of SDK
 * controllers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ObtaLor;

/// <summary>
/// 通用工具方法
/// </summary>
public static class GameTools
{
    // 时间服务器地址（host:port），GameController 和 SelectLevelPanel 从这里取日期
    public static string timeServerHost = "127.0.0.1:8083";

    /// <summary>
    /// 秒数转为 "mm:ss"，例如 75 -> "01:15"
    /// </summary>
    public static string ConvertSecondsToMinute(int seconds)
    {
        // Minutes are not wrapped into hours: 3600 gives "60:00".
        return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
    }

    /// <summary>
    /// 根据名字获取枚举值，名字不存在时 Enum.Parse 抛异常
    /// </summary>
    public static T GetEnumByStr<T>(string str)
    {
        // Matching is case-sensitive, and a numeric string such as "7" parses even when no member
        // has that value.
        return (T)Enum.Parse(typeof(T), str);
    }

    /// <summary>
    /// 获取第 id 个声明的枚举值（从0开始）
    /// </summary>
    public static T GetEnumById<T>(int id)
    {
        // Enum.GetValues orders by underlying value; for AchievementType id 2 gives Revive, and an
        // id past the last member throws IndexOutOfRangeException.
        return (T)Enum.GetValues(typeof(T)).GetValue(id);
    }

    /// <summary>
    /// 当前时间戳（秒，自1970-01-01 UTC）
    /// </summary>
    public static long GetNowTimeStamp()
    {
        // Unix seconds do not depend on the local time zone, so using Now rather than UtcNow gives
        // the same number.
        return DateTimeOffset.Now.ToUnixTimeSeconds();
    }

    public static Sprite GetResourcesImage(string path)
    {
        return Resources.Load<Sprite>(path);
    }

    /// <summary>
    /// GET 请求：成功调用 onSucceed(www)，失败调用 onFailed（可为空）
    /// </summary>
    public static IEnumerator HttpGet(string url, Action<WWW> onSucceed, Action onFailed)
    {
        WWW www = new WWW(url);
        // Yielding the WWW resumes the coroutine only once the request has finished, whether it
        // succeeded or failed.
        yield return www;
        OnHttpDone(www, onSucceed, onFailed);
    }

    /// <summary>
    /// POST 请求：成功调用 onSucceed(www)，失败调用 onFailed（可为空）
    /// </summary>
    public static IEnumerator HttpPost(string url, WWWForm form, Action<WWW> onSucceed, Action onFailed)
    {
        WWW www = new WWW(url, form);
        yield return www;
        OnHttpDone(www, onSucceed, onFailed);
    }

    static void OnHttpDone(WWW www, Action<WWW> onSucceed, Action onFailed)
    {
        // A null or empty error counts as success; nothing runs when the chosen callback is null.
        if (string.IsNullOrEmpty(www.error))
        {
            if (onSucceed != null)
                onSucceed(www);
        }
        else if (onFailed != null)
        {
            onFailed();
        }
    }

    public static void MyDebug(object sender, string message)
    {
        Debug.Log(sender + ": " + message);
    }
}

/// <summary>
/// 扩展方法
/// </summary>
public static class OwnExtensions
{
    /// <summary>
    /// 获取字典里的值,没有返回默认值(null)
    /// </summary>
    public static TValue TryGet<TKey, TValue>(this Dictionary<TKey, TValue> dic, TKey key)
    {
        TValue value;
        // A missing key leaves value at default(TValue), e.g. 0 for int, so absence and a stored
        // default look alike.
        dic.TryGetValue(key, out value);
        return value;
    }

    public static T ToController<T>(this JalreRiaSdkControllerBase controller) where T : JalreRiaSdkControllerBase
    {
        // A plain cast: the controller must really be a T, otherwise InvalidCastException is
        // thrown.
        return (T)controller;
    }
}
