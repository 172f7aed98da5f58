using System;
using UnityEngine;
using Soko;

public enum LoginType
{
    local,
    gameCenter,
    Guest
}

/// <summary>
/// 当前登录的用户信息
/// </summary>
public class User
{
    public string nickName;
    public LoginType loginType;
    /// <summary>
    /// 头像地址
    /// </summary>
    public string touxiang;
}

/// <summary>
/// 登录管理. Every login loads the record of one local id, created once and kept in PlayerPrefs.
/// </summary>
public class UserManager : MonoBehaviour
{
    public static event Action OnLoginSucceed;
    public static event Action OnLoginFailed;

    const string localIdKey = "LocalUserId";
    private LoginType loginType = LoginType.local;

    public void LocalLogin()
    {
        loginType = LoginType.local;
        LoadUser();
    }

    /// <summary>
    /// Signed in: the same local record is loaded; otherwise OnLoginFailed.
    /// </summary>
    public void GameCenterLogin()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                loginType = LoginType.gameCenter;
                LoadUser();
            }
            else if (OnLoginFailed != null)
            {
                OnLoginFailed();
            }
        });
    }

    void LoadUser()
    {
        string id = PlayerPrefs.GetString(localIdKey, string.Empty);
        if (id == string.Empty)
        {
            id = Guid.NewGuid().ToString("N");
            PlayerPrefs.SetString(localIdKey, id);
        }
        GameEasySave.instance.filename = id;
        bool succeed;
        try
        {
            GameEasySave.instance.GetDbUser();
            succeed = GameEasySave.instance.JudgeDownloadSucceed();
        }
        catch (Exception e)
        {
            Debug.LogError("读取用户数据失败:" + e);
            succeed = false;
        }
        Debug.Log((succeed ? "登录成功:" : "登录失败:") + loginType + " " + id);
        Action action = succeed ? OnLoginSucceed : OnLoginFailed;
        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// Back to a local user; the Menu the caller loads next logs in again.
    /// </summary>
    public void OnLoginOut()
    {
        loginType = LoginType.local;
        MenuPanel.isRequestedLogin = false;
    }

    public User GetUser()
    {
        return new User()
        {
            nickName = loginType == LoginType.gameCenter ? "GameCenter玩家" : "本地玩家",
            loginType = loginType,
            touxiang = string.Empty
        };
    }
}
