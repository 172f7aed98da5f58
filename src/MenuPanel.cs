/*
 * Runs the main menu. Start picks a logo by system language, starts the intro animation, wires the
 * button row, writes a share image once, hooks the ShareSDK callbacks and, until a login has
 * succeeded, checks the network and starts a local login. Login results arrive through UserManager
 * events subscribed in OnEnable; success swaps the login buttons for the main button row. The
 * panel's CanvasGroup stops raycasts while a login or authorization is pending, and the result
 * handlers turn them back on. Sharing goes through a confirm panel and then the ShareSDK platform
 * list, and a successful share can grant a revive reward.
 */
using cn.sharesdk.unity3d;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Soko;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using DG.Tweening;

public class MenuPanel : BasePanel
{
    public UIPanelType ThisUIPanelType = UIPanelType.MenuPanel;
    public override CanvasGroup MyCanvasGroup
    {
        get
        {
            if (myCanvasGroup == null)
                myCanvasGroup = transform.GetComponent<CanvasGroup>();
            return myCanvasGroup;
        }
    }
    /// <summary>
    /// This flag is static, so it outlives this panel instance. It is set only in
    /// LocalAndGameCenterLoginSucceed, and while it is false every Start calls JudgeNetwork again.
    /// </summary>
    public static bool isRequestedLogin = false;
    private CanvasGroup myCanvasGroup;
    private GameObject logo;
    private Transform btn;
    private Button playBtn;
    private Button settingBtn;
    private Button skinBtn;
    private Button shareBtn;
    private Button makerBtn;

    /// <summary>
    /// The value is backed by PlayerPrefs under "FBAuthorize", and every read reloads it, so the
    /// private field only mirrors the stored value. An empty string means no authorization has been
    /// recorded, which OnShareButtonClick checks before requesting one.
    /// </summary>
    public string isGetFBAuthorize
    {
        get
        {
            _isGetFBAuthorize = PlayerPrefs.GetString("FBAuthorize", string.Empty);
            return _isGetFBAuthorize;
        }
        set
        {
            PlayerPrefs.SetString("FBAuthorize", value);
            _isGetFBAuthorize = value;
        }
    }
    private ShareSDK ssdk;    
    private string _isGetFBAuthorize;
    
    void Start()
    {
        // Chinese, Simplified Chinese and Traditional Chinese all use Logo_ch, Korean uses
        // Logo_ko, and English and any other language fall back to Logo_en. The chosen object is
        // kept in logo, which BeginAnimation reads before its first yield, so this switch must run
        // before the coroutine starts.
        switch (LanguageManager.currentSystemLanguage)
        {
            case SystemLanguage.Chinese:
                logo = transform.Find("Logo_ch").gameObject;
                transform.Find("Logo_en").gameObject.SetActive(false);
                transform.Find("Logo_ko").gameObject.SetActive(false);
                transform.Find("Logo_ch").gameObject.SetActive(true);
                break;
            case SystemLanguage.ChineseSimplified:
                logo = transform.Find("Logo_ch").gameObject;
                transform.Find("Logo_en").gameObject.SetActive(false);
                transform.Find("Logo_ko").gameObject.SetActive(false);
                transform.Find("Logo_ch").gameObject.SetActive(true);
                break;
            case SystemLanguage.ChineseTraditional:
                logo = transform.Find("Logo_ch").gameObject;
                transform.Find("Logo_en").gameObject.SetActive(false);
                transform.Find("Logo_ko").gameObject.SetActive(false);
                transform.Find("Logo_ch").gameObject.SetActive(true);
                break;
            case SystemLanguage.Korean:
                logo = transform.Find("Logo_ko").gameObject;
                transform.Find("Logo_en").gameObject.SetActive(false);
                transform.Find("Logo_ch").gameObject.SetActive(false);
                transform.Find("Logo_ko").gameObject.SetActive(true);
                break;
            case SystemLanguage.English:
                logo = transform.Find("Logo_en").gameObject;
                transform.Find("Logo_ko").gameObject.SetActive(false);
                transform.Find("Logo_ch").gameObject.SetActive(false);
                transform.Find("Logo_en").gameObject.SetActive(true);
                break;           
            default:
                logo = transform.Find("Logo_en").gameObject;
                transform.Find("Logo_ko").gameObject.SetActive(false);
                transform.Find("Logo_ch").gameObject.SetActive(false);
                transform.Find("Logo_en").gameObject.SetActive(true);
                break;
        }

        // StartCoroutine runs BeginAnimation synchronously up to its first yield, which only
        // touches logo. playBtn is read two seconds later, so it can be assigned in the lines
        // below.
        StartCoroutine("BeginAnimation");


        btn = transform.Find("Btn");
        playBtn = btn.Find("PlayBtn").GetComponent<Button>();
        playBtn.onClick.AddListener(OnPlayBtnClick);
        settingBtn = btn.Find("SettingBtn").GetComponent<Button>();
        // The settings, skin and maker buttons all go through PushPanel, which blocks only the
        // settings and skin panels until user data has downloaded.
        settingBtn.onClick.AddListener(delegate () { PushPanel(UIPanelType.SettingPanel); });
        skinBtn = btn.Find("SkinBtn").GetComponent<Button>();
        skinBtn.onClick.AddListener(delegate () { PushPanel(UIPanelType.SkinPanel); });
        shareBtn = btn.Find("ShareBtn").GetComponent<Button>();
        shareBtn.onClick.AddListener(OnShareButtonClick);
        makerBtn = btn.Find("MakerBtn").GetComponent<Button>();
        makerBtn.onClick.AddListener(delegate () { PushPanel(UIPanelType.MakerPanel); });


        //为了分享
        string filepath = Application.persistentDataPath + "/" + 0 + ".png";
        // The share image is written to persistentDataPath/0.png only when that file is missing,
        // so the resource is encoded once per install. OnShareConfirmed builds the same path for
        // the share content.
        if (!File.Exists(filepath))
        {            
            Texture2D texture = Resources.Load("Image/weixinfenxiangtu") as Texture2D;
            File.WriteAllBytes(filepath, texture.EncodeToPNG());
        }

        // This expects a scene object named "Main Camera" that carries the ShareSDK component.
        // Both handlers are reassigned on every Start, so results go to the newest menu instance.
        ssdk = GameObject.Find("Main Camera").GetComponent<ShareSDK>();
        ssdk.shareHandler = ShareResultHandler;
        ssdk.authHandler = AuthResultHandler;
        if (!isRequestedLogin)
        {
            JudgeNetwork();
        }
    }

    /// <summary>
    /// Timeline: at 0 s the logo fades in over 2 s. At 1 s it moves down 10 units over 1 s, then
    /// ping-pongs between initY-10 and initY+10, and the Ripple object is activated. At 2 s the
    /// first ripple effect spawns under the play button, and another follows every 4 s while the
    /// coroutine runs.
    /// </summary>
    IEnumerator BeginAnimation()
    {       
        logo.GetComponent<Image>().color = new Color(255, 255, 255, 0);
        LeanTween.alpha(logo.GetComponent<Image>().rectTransform, 1, 2);
        yield return new WaitForSeconds(1);
        // initY is read after the first wait, so the bobbing motion is centred on the logo's
        // position at that moment.
        float initY = logo.transform.localPosition.y;
        LeanTween.moveLocalY(logo, initY - 10, 1).setOnComplete(delegate () { LeanTween.moveLocalY(logo, initY + 10, 1).setLoopType(LeanTweenType.pingPong); });
        transform.Find("Ripple").gameObject.SetActive(true);

        //等待水波纹出来最后播放按钮动效
        yield return new WaitForSeconds(1);
        GameObject bowen = Resources.Load<GameObject>("EffectPrefabs/bowen");
        while (true)
        {
            GameObject go = Instantiate(bowen);
            // Passing false keeps the prefab's local position, scale and rotation relative to the
            // play button instead of its world placement.
            go.transform.SetParent(playBtn.transform, false);
            yield return new WaitForSeconds(4);
        }
    }

    /// <summary>
    /// 跳转页面
    /// </summary>
    /// <param name="uiPanelType"></param>
    private void PushPanel(UIPanelType uiPanelType)
    {
        // Without downloaded user data, the skin and settings panels do not open: the download is
        // requested again and no sound plays. The maker panel opens regardless.
        if (uiPanelType == UIPanelType.SkinPanel || uiPanelType == UIPanelType.SettingPanel)
        {
            if (!GameEasySave.instance.JudgeDownloadSucceed())
            {
                GameEasySave.instance.GetDbUser();
                return;
            }
        }
        AudioControler.instance.PlaySound("UI点击1");
        UIManager.Instance.ShowPanel(uiPanelType);
    }

    /// <summary>
    /// Gated on the user data download like PushPanel. It then shows a scene fish, spawns a ripple
    /// at world (0,-3,0), plays the logo sound and pauses this panel, which fades out the button
    /// row. The level select panel opens one second later through IEJumpToSelectLevelPanel, so the
    /// effects play first.
    /// </summary>
    private void OnPlayBtnClick()
    {
        if (!GameEasySave.instance.JudgeDownloadSucceed())
        {
            GameEasySave.instance.GetDbUser();
            return;
        }
        GameObject.Find("2DGame").transform.Find("AutoMoveFish (6)").gameObject.SetActive(true);
        Instantiate(Resources.Load("EffectPrefabs/bowen") as GameObject, new Vector3(0.0f, -3.0f, 0.0f), Quaternion.identity);
        AudioControler.instance.PlaySound("游戏主界面LOGO音效");
        OnPause();
        StartCoroutine(IEJumpToSelectLevelPanel());
    }

    IEnumerator IEJumpToSelectLevelPanel()
    {
        yield return new WaitForSeconds(1.0f);
        UIManager.Instance.ShowPanel(UIPanelType.SelectLevelPanel);
    }

    /// <summary>
    /// 分享按钮
    /// </summary>
    private void OnShareButtonClick()
    {
        AudioControler.instance.PlaySound("UI点击1");
        // ShowPanel returns the base panel type, so it is cast to ConfirmPanel. Confirming calls
        // OnShareConfirmed, and cancel has no callback.
        ConfirmPanel pnl = (ConfirmPanel)UIManager.Instance.ShowPanel(UIPanelType.ConfirmPanel);
        pnl.ShowConfirm("提示", "每天前两次分享可以免费领取复活道具", OnShareConfirmed, "分享", "取消", null, "分享成功后请点击返回游戏，否则将无法获得奖励和累积成就");
        // Outside Simplified Chinese, Facebook authorization is requested together with the
        // prompt, but only while no authorization value is stored.
        if (LanguageManager.currentSystemLanguage != SystemLanguage.ChineseSimplified)
        {
            if (isGetFBAuthorize.Equals(string.Empty))
            {
                ssdk.Authorize(PlatformType.Facebook);
            }
        }
    }

    private void OnShareConfirmed()
    {
        // The prompt is hidden first so it does not cover the platform picker. The content is
        // built from localized text and title plus the image written in Start. ShowPlatformList
        // shows the picker at (100,100), and the outcome arrives in ShareResultHandler.
        UIManager.Instance.HidePanel(UIPanelType.ConfirmPanel, null);
        ShareContent content = new ShareContent();
        content.SetText(LanguageManager.GetWordByChinese("给大家带来一款非常棒的中国风重力游戏。"));
        content.SetImagePath(Application.persistentDataPath + "/" + 0 + ".png");
        content.SetTitle(LanguageManager.GetWordByChinese("荷露"));
        content.SetUrl("https://itunes.apple.com/cn/app/id1434496982?mt=8");
        content.SetUrlDescription("https://itunes.apple.com/cn/app/id1434496982?mt=8");
        content.SetShareType(ContentType.Webpage);
        ssdk.ShowPlatformList(null, content, 100, 100);
    }
    /// <summary>
    /// 分享出现状态的回调
    /// </summary>
    /// <param name="reqID">请求ID，用以区分不同的请求实例</param>
    /// <param name="state">状态值</param>
    /// <param name="type">目标平台</param>
    /// <param name="result">分享成功之后的返回数据</param>
    void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("分享成功！");
            print(MiniJSON.jsonEncode(result));
            // The reward is granted only while GameTemp reports share rewards remaining. It gives
            // one revive coin, shows RewardedPanel with entry 10010 and quantity 1, then uses up
            // one share count.
            if (GameTemp.instance.JudgeIsInShareRewardCount())
            {
                GameTemp.instance.AddReviveCoin(1);
                Dictionary<int, int> dic = new Dictionary<int, int>();
                dic.Add(10010, 1);
                RewardedPanel.ShowRewarded(dic, string.Empty, string.Empty);
                GameTemp.instance.ReduceShareCount();
            }
            // Achievement 10013 advances on every successful share, whether or not a reward was
            // given.
            AchievementController.AddProgressByCompletedID(10013, 1);
        }
        else if (state == ResponseState.Fail)
        {
            print("分享失败！" + result["error_code"] + "; error msg = " + result["error_msg"]);
            //分享失败有可能是因为此平台没有授权，手动调用此平台的授权
            if (type == PlatformType.Facebook)
            {
                //FB
                ssdk.Authorize(PlatformType.Facebook);
            }
            // A failed Messenger share asks for Messenger authorization, as the branch above does
            // for Facebook.
            if (type == PlatformType.FacebookMessenger)
            {
                ssdk.Authorize(PlatformType.FacebookMessenger);
            }
        }
        else if (state == ResponseState.Cancel)
        {
            print("分享取消!");
        }
    }

    /// <summary>
    /// 授权出现状态的回调
    /// </summary>
    /// <param name="reqID">请求ID，用以区分不同的请求实例</param>
    /// <param name="state">状态值</param>
    /// <param name="type">目标平台</param>
    /// <param name="result">授权成功之后返回的用户资料</param>
    void AuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // Raycasts are restored before the state check, so input comes back on success, failure
        // and cancel alike. This undoes the block set by the login buttons.
        MyCanvasGroup.blocksRaycasts = true;
        if (state == ResponseState.Success)
        {
            print("授权成功!");
            foreach (var key in result.Keys)
            {
                Debug.Log("key:" + key + "  value:" + result[key]);
            }
            // Either Facebook platform stores "true", which stops OnShareButtonClick from asking
            // for authorization again.
            if (type == PlatformType.Facebook || type == PlatformType.FacebookMessenger)
            {
                isGetFBAuthorize = "true";
            }
        }
        else if (state == ResponseState.Fail)
        {
            print("授权失败! error code = " + result["error_code"] + "; error msg = " + result["error_msg"]);
            if (type == PlatformType.Facebook || type == PlatformType.FacebookMessenger)
            {
                isGetFBAuthorize = "true";
            }
        }
        else if (state == ResponseState.Cancel)
        {
            print("授权取消!");
        }
    }

    /// <summary>
    /// 是否拥有网络
    /// </summary>
    private void JudgeNetwork()
    {
        // While offline, a prompt appears whose confirm and cancel both call JudgeNetwork again,
        // so the check repeats until a connection exists. Once online, any leftover prompt is
        // hidden, the date is requested, input is blocked and a local login starts.
        // LocalAndGameCenterLoginSucceed or LocalAndGameCenterLoginFailed lifts the block.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ConfirmPanel pnl = (ConfirmPanel)UIManager.Instance.ShowPanel(UIPanelType.ConfirmPanel);
            pnl.ShowConfirm("提示", "网络连接失败，请检查网络", JudgeNetwork, "确定", "取消", JudgeNetwork, string.Empty);
        }
        else
        {
            UIManager.Instance.HidePanel(UIPanelType.ConfirmPanel, null);
            GameController.instance.GetCurrentDateStr();
            MyCanvasGroup.blocksRaycasts = false;
            GameController.instance.userManager.LocalLogin();
        }
    }    

    public void OnWeChatButtonClick()
    {
        ssdk.Authorize(PlatformType.WeChat);
        // Input stays blocked until AuthResultHandler runs for this request.
        MyCanvasGroup.blocksRaycasts = false;
    }

    public void OnLocalButtonClick()
    {
        MyCanvasGroup.blocksRaycasts = false;
        GameController.instance.userManager.LocalLogin();
    }

    /// <summary>
    /// Re-enables input, hides the login buttons, shows the main button row and sets the static
    /// flag so later Starts skip the login.
    /// </summary>
    void LocalAndGameCenterLoginSucceed()
    {
        MyCanvasGroup.blocksRaycasts = true;
        transform.Find("LoginButton").gameObject.SetActive(false);
        transform.Find("Btn").gameObject.SetActive(true);
        isRequestedLogin = true;
    }

    /// <summary>
    /// Only input is restored, and the login buttons stay visible so another login can be tried.
    /// </summary>
    void LocalAndGameCenterLoginFailed()
    {
        MyCanvasGroup.blocksRaycasts = true;
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the static UserManager events from
        // calling a disabled or destroyed panel.
        UserManager.OnLoginSucceed += LocalAndGameCenterLoginSucceed;
        UserManager.OnLoginFailed += LocalAndGameCenterLoginFailed;
    }

    void OnDisable()
    {
        UserManager.OnLoginSucceed -= LocalAndGameCenterLoginSucceed;
        UserManager.OnLoginFailed -= LocalAndGameCenterLoginFailed;
    }

    public void OnQQButtonClick()
    {
        ssdk.Authorize(PlatformType.QQ);
        MyCanvasGroup.blocksRaycasts = false;
    }

    public void OnFacebookButtonClick()
    {
        ssdk.Authorize(PlatformType.Facebook);
        MyCanvasGroup.blocksRaycasts = false;
    }

    #region 窗体打开、暂停、继续、关闭  
    /// <summary>
    /// 进入页面
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
                
        // The type is reset on entry so HidePanel targets the menu entry.
        ThisUIPanelType = UIPanelType.MenuPanel;
    }
    /// <summary>  
    /// 页面暂停  
    /// </summary>  
    public override void OnPause()
    {
        base.OnPause();
        // Fades the Btn group's CanvasGroup to transparent over 0.3 s. This needs btn from Start
        // and a CanvasGroup on Btn. OnResume reverses it.
        LeanTween.alphaCanvas(btn.GetComponent<CanvasGroup>(), 0, 0.3f);
    }
    /// <summary>  
    /// 页面继续  
    /// </summary>  
    public override void OnResume()
    {
        base.OnResume();
        LeanTween.alphaCanvas(btn.GetComponent<CanvasGroup>(), 1, 0.3f);
    }
    /// <summary>
    /// 离开页面
    /// </summary>
    public override void OnExit(Action onCompleted = null)
    {
        base.OnExit(onCompleted);       
    }

    /// <summary>
    /// 返回菜单页面
    /// </summary>
    public override void HidePanel()
    {
        // Unlike MakerPanel, no click sound plays here.
        UIManager.Instance.HidePanel(ThisUIPanelType, null);
    }
    #endregion
}
