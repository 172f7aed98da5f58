/*
 * Settings panel that adjusts volume and movement sensitivity and shows the user's name, player id
 * and avatar. It also offers logout, Game Center login, data deletion and, inside Level1, a return
 * to the level list. Slider values come from GameTemp on each OnEnter and are written back to
 * GameTemp as they change. ShowUserInfo runs whenever GameEasySave reports a loaded user while the
 * panel is enabled. A guide hint is shown only until a PlayerPrefs key has been stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Soko;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/**********************
 * 功能描述：设置界面
***********************/

public class SettingPanel : BasePanel
{

    /// <summary>
    /// 当前UI界面类型
    /// </summary>
    public UIPanelType ThisUIPanelType = UIPanelType.SettingPanel;
    private CanvasGroup myCanvasGroup;
    /// <summary>
    /// This class's own window-type field; OnEnter writes it and the overridden getter returns it.
    /// </summary>
    private WindowsType _thisWindowsType;
    /// <summary>
    /// 声音滑动条
    /// </summary>
    public Slider volumeSlide;
    /// <summary>
    /// 灵敏度滑动条
    /// </summary>
    public Slider sensitivitySlider;
    /// <summary>
    /// 指引图片
    /// </summary>
    public GameObject guideImage;
    /// <summary>
    /// 指引文字
    /// </summary>
    public GameObject guideText;
    private GameObject homeButton;
    private GameObject user;
    #region 生命周期方法
    void Start()
    {
        // On first run the guide is shown and the key is stored; once the key exists, the guide
        // stays hidden.
        if (!PlayerPrefs.HasKey("hintlingmindu"))
        {
            GuideActive(true);
            PlayerPrefs.SetString("hintlingmindu", "hasValue");
        }
        else
            GuideActive(false);

        homeButton = transform.Find("HomeButton").gameObject;
        user = transform.Find("User").gameObject;
        // Only in Level1 is the home button shown and wired and the user block hidden; in other
        // scenes the home button is hidden.
        if (Application.loadedLevelName == "Level1")
        {
            homeButton.SetActive(true);
            homeButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                OnHomeButtonClick();
            });
            user.SetActive(false);
        }
        else
        {
            homeButton.SetActive(false);
            homeButton.SetActive(false);
        }

        transform.Find("guideText").GetComponent<Text>().text = LanguageManager.GetWordByChinese("调节露珠移动灵敏度");
    }

    /// <summary>
    /// 返回主页按钮回调
    /// </summary>
    public void OnHomeButtonClick()
    {
        ConfirmPanel confirmPanel = ((ConfirmPanel)UIManager.Instance.ShowPanel(UIPanelType.ConfirmPanel));
        confirmPanel.ShowConfirm("提示", "是否返回主界面",
            () =>
            {
                UIManager.Instance.HidePanel(UIPanelType.ConfirmPanel);
                HidePanel();
                // Closes the confirm dialog and this panel before loading the AllLevel scene
                // through GameController.
                GameController.instance.LoadingScene("AllLevel");
            }
            , "确定", "取消", null);
    }

    /// <summary>
    /// 激活或隐藏指引图片与文字
    /// </summary>
    private void GuideActive(bool show)
    {
        guideImage.SetActive(show);
        guideText.SetActive(show);
        if (show)
        {
            // Fades the guide text to transparent and back over 0.5 seconds, in a loop.
            LeanTween.alpha(guideText.GetComponent<RectTransform>(), 0f, 0.5f).setLoopPingPong();
        }
    }

    /// <summary>
    /// 音量滑动条改变调用
    /// </summary>
    /// <param name="slider"></param>
    public void OnVolumeChanged(Slider slider)
    {
        float volume = slider.value;
        // Applies the volume to GameController's AudioSource and to the Canvas object's
        // AudioSource, then stores it in GameTemp.
        GameController.instance.GetComponent<AudioSource>().volume = volume;
        GameObject.Find("Canvas").GetComponent<AudioSource>().volume = volume;
        GameTemp.instance.Volume = volume;
    }

    /// <summary>
    /// 灵敏度滑动条改变调用
    /// </summary>
    /// <param name="slider"></param>
    public void OnSensitivityChanged(Slider slider)
    {
        float sensitivity = slider.value;
        // Only in Level1 does the player's speed change at once, to 100 + 100 * sensitivity, so
        // 0.5 gives 150. The value is stored in GameTemp in every scene.
        if (Application.loadedLevelName == "Level1")
        {
            // 对滑动栏数值进行转换
            PlayerMove._instance.G_fMoveSpeed = 100 + 100 * sensitivity;
        }
        GameTemp.instance.Sensitivity = sensitivity;
    }

    public void ShowUserInfo()
    {
        User user = GameController.instance.userManager.GetUser();
        this.user.transform.Find("Text").GetComponent<Text>().text = user.nickName;

        this.user.transform.Find("Playerid").GetComponent<Text>().text = LanguageManager.GetWordByChinese("玩家编号：") + GameEasySave.instance.dbuser.playerid;
        // Local login: default avatar, with the Game Center button shown.
        if (user.loginType == LoginType.local)
        {
            Sprite sprite = Resources.Load("Image/defaultHeadImage", typeof(Sprite)) as Sprite;
            this.user.transform.Find("GameCenterLoginButton").gameObject.SetActive(true);
            this.user.transform.Find("Image").GetComponent<Image>().sprite = sprite;
        }
        else if (user.loginType == LoginType.gameCenter)
        {
            Sprite sprite = Resources.Load("Image/defaultHeadImage", typeof(Sprite)) as Sprite;
            Debug.Log("JudgeTransparentPic(Social.localUser.image.format):" + (Social.localUser.image != null && JudgeTransparentPic(Social.localUser.image.format)));
            // Uses the platform avatar when there is one, or else the default sprite.
            if (Social.localUser.image != null)
            {
                sprite = Sprite.Create(Social.localUser.image, new Rect(0, 0, Social.localUser.image.width, Social.localUser.image.height), new Vector2(0, 0));
            }
            this.user.transform.Find("GameCenterLoginButton").gameObject.SetActive(false);
            this.user.transform.Find("Image").GetComponent<Image>().sprite = sprite;
        }
        else if (user.loginType == LoginType.Guest && !Social.localUser.authenticated)
        {
            // Guest not signed in to the platform: the login button is shown and the avatar is
            // downloaded from the stored touxiang URL.
            this.user.transform.Find("GameCenterLoginButton").gameObject.SetActive(true);
            StartCoroutine(ShowPhoto(user.touxiang));
        }
        else if (user.loginType == LoginType.Guest && Social.localUser.authenticated)
        {
            // Guest signed in to the platform: the button is hidden and the same avatar rule as
            // Game Center login applies.
            this.user.transform.Find("GameCenterLoginButton").gameObject.SetActive(false);

            Sprite sprite = Resources.Load("Image/defaultHeadImage", typeof(Sprite)) as Sprite;
            Debug.Log("JudgeTransparentPic(Social.localUser.image.format):" + (Social.localUser.image != null && JudgeTransparentPic(Social.localUser.image.format)));
            if (Social.localUser.image != null)
            {
                sprite = Sprite.Create(Social.localUser.image, new Rect(0, 0, Social.localUser.image.width, Social.localUser.image.height), new Vector2(0, 0));
            }
            this.user.transform.Find("Image").GetComponent<Image>().sprite = sprite;
        }
    }

    /// <summary>
    /// True when the format's name matches one of the listed formats with an alpha channel; its
    /// result is only written to the log.
    /// </summary>
    bool JudgeTransparentPic(TextureFormat format)
    {
        string[] enumArr = { TextureFormat.Alpha8.ToString(),
                TextureFormat.ARGB32.ToString(),
                TextureFormat.ARGB4444.ToString(),
                TextureFormat.ETC2_RGBA8.ToString(),
                TextureFormat.BGRA32.ToString(),
                TextureFormat.PVRTC_RGBA2.ToString(),
                TextureFormat.PVRTC_RGBA4.ToString(),
                TextureFormat.RGBA32.ToString(),
                TextureFormat.RGBA4444.ToString(),
            };
        string formatStr = format.ToString();
        for (int i = 0; i < enumArr.Length; i++)
        {
            if (formatStr == enumArr[i])
            {
                return true;
            }
        }
        return false;
    }

    IEnumerator ShowPhoto(string url)
    {
        // Downloads with the WWW class; on an error, the default avatar is used instead.
        WWW image = new WWW(url);
        yield return image;
        if (image != null && string.IsNullOrEmpty(image.error))
        {
            Texture2D texture = image.texture;
            //用texture创建Sprite
            Sprite sp = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            //设置UI Image的sprite为sp
            this.user.transform.Find("Image").GetComponent<Image>().sprite = sp;
        }
        else
        {
            this.user.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load("Image/defaultHeadImage", typeof(Sprite)) as Sprite;
        }
    }

    public void OnLoginOutClick()
    {
        Debug.Log("OnLoginOutClick------------");
        GameController.instance.userManager.OnLoginOut();
        GameTemp.instance.CurrentPlayingLevel = 0;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
    }

    public void OnLoginInClick()
    {
        Debug.Log("OnLoginInClick------------");
        // Does the same steps as OnLoginOutClick: log out, reset CurrentPlayingLevel to 0 and load
        // Menu.
        GameController.instance.userManager.OnLoginOut();
        GameTemp.instance.CurrentPlayingLevel = 0;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
    }

    public void OnGameCenterLoginButtonClick()
    {
        ConfirmPanel confirmPanel = ((ConfirmPanel)UIManager.Instance.ShowPanel(UIPanelType.ConfirmPanel));
        confirmPanel.ShowLevelUnLockConfirmPanel("提示", "请在设备的“设置”中开启登录GameCenter",
            () =>
            {
                UIManager.Instance.HidePanel(UIPanelType.ConfirmPanel);
            }, () =>
            {
                UIManager.Instance.HidePanel(UIPanelType.ConfirmPanel);
            }, "确定", "取消");
        // GameCenterLogin is called right after the dialog opens, not from its buttons; both
        // buttons only close the dialog.
        GameController.instance.userManager.GameCenterLogin();
    }

    /// <summary>
    /// 清除数据按钮回调
    /// </summary>
    public void OnCleanDataButtonClick()
    {
        // Runs on this panel, so Unity stops the coroutine if the panel is deactivated before it
        // finishes.
        StartCoroutine(GameEasySave.instance.IEDeleteDbUSer());
    }
    #endregion

    /// <summary>
    /// 打引当前界面调用
    /// </summary>
    public override void OnEnter()
    {
        // Does not call base.OnEnter; it activates the object if needed and fades in over 0.3
        // seconds itself.
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
        MyCanvasGroup.alpha = 0;
        LeanTween.alphaCanvas(MyCanvasGroup, 1f, 0.3f);
        MyCanvasGroup.blocksRaycasts = true;

        ThisUIPanelType = UIPanelType.SettingPanel;
        _thisWindowsType = WindowsType.ParentPause;

        // Sliders are loaded from GameTemp each time the panel opens.
        volumeSlide.value = GameTemp.instance.Volume;
        sensitivitySlider.value = GameTemp.instance.Sensitivity;
    }

    public override void OnPause()
    {
        base.OnPause();
    }

    public override void OnResume()
    {
        base.OnResume();
    }

    public override void OnExit(Action onCompleted = null)
    {
        base.OnExit(onCompleted);
    }

    public override void HidePanel()
    {
        AudioControler.instance.PlaySound("UI点击1");
        UIManager.Instance.HidePanel(ThisUIPanelType);
    }

    public override CanvasGroup MyCanvasGroup
    {
        get
        {
            if (myCanvasGroup == null)
            {
                myCanvasGroup = gameObject.GetComponent<CanvasGroup>();
            }
            return myCanvasGroup;
        }
    }

    /// <summary>
    /// Getter only; it returns this class's field, which OnEnter sets.
    /// </summary>
    public override WindowsType thisWindowsType
    {
        get
        {
            return _thisWindowsType;
        }
    }
    private void OnEnable()
    {
        // ShowUserInfo is subscribed only while the panel is enabled, so a user loaded while it is
        // disabled isn't shown until the next such event.
        GameEasySave.OnGetDbUserSucceedAction += ShowUserInfo;
    }

    private void OnDisable()
    {
        GameEasySave.OnGetDbUserSucceedAction -= ShowUserInfo;
    }
}
