/*
 * Builds a paged level-select screen at startup: one page for every four levels plus one more, a
 * row of page dots, a board for each level, and a placeholder board on the last page. Horizontal
 * swipes or dot clicks set a target page, and Update eases the ScrollRect toward that page's value
 * in ScrollBallValue. The panel also sets badge counts and runs the free revive coin video flow
 * and the unlock-all purchase dialog. It repeatedly fetches the server date and reports success
 * through a static action. OnPause and OnResume turn swipe handling off and on while other panels
 * are on top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelPanel : BasePanel
{
    #region 成员变量
    /// <summary>
    /// 当前UI界面类型
    /// </summary>
    public UIPanelType ThisUIPanelType = UIPanelType.SelectLevelPanel;
    private CanvasGroup myCanvasGroup;
    public Transform content;
    public ScrollRect rect;
    public Transform pointArray;
    public GameObject point;
    /// <summary>
    /// Page dot transforms in page order; index k is the dot for page k and the target for the
    /// point indicator.
    /// </summary>
    private List<Transform> lisPointTr = new List<Transform>();
    /// <summary>
    /// Level boards in level order, so index i holds level i + 1; SetLevelFocus relies on this.
    /// </summary>
    private List<GameObject> lisAllLevel = new List<GameObject>();
    /// <summary>
    /// Current page index, kept between 0 and pageCount - 1 by the swipe handler.
    /// </summary>
    private int currentIdex = 0;
    /// <summary>
    /// Normalized horizontal scroll position that Update eases toward.
    /// </summary>
    private float targethorizontal = 0;
    /// <summary>
    /// Last swipe delta; Update only scrolls once its x is non-zero, which SetPage forces by
    /// storing (1, 1).
    /// </summary>
    private Vector2 swipe = new Vector2();
    private int pageCount;
    /// <summary>
    /// 每一页之间轮盘的值
    /// </summary>
    public List<float> ScrollBallValue = new List<float>();

    /// <summary>
    /// 成就提醒
    /// </summary>
    private GameObject achievementHint;
    /// <summary>
    /// 每日奖励
    /// </summary>
    private GameObject dailyRewardHint;
    /// <summary>
    /// 免费复活币按钮
    /// </summary>
    private GameObject freeCoinButton;

    public const int limit = 5;
    public const float min = 6;

    /// <summary>
    /// 获取服务器日期成功
    /// </summary>
    public static Action onSelectLevelPanelGetDateSucceedAction;

    /// <summary>
    /// False while another panel is on top (set in OnPause), which makes OnFingerSwipe ignore
    /// input.
    /// </summary>
    private bool hasFocus = true;
    /// <summary>
    /// 冷却时间（单位秒）
    /// </summary>
    private float totalSecond;
    /// <summary>
    /// 是否暂停
    /// </summary>
    private bool isPause;
    /// <summary>
    /// 是否聚焦
    /// </summary>
    private bool isFocus;
    /// <summary>
    /// 缓存Frequency内容
    /// </summary>
    private string tempFrequencyContentStr = string.Empty;
    #endregion

    #region 生命周期方法

    /// <summary>
    /// 生命周期方法
    /// </summary>
    void Start()
    {
        // Four levels per page plus one extra page. With 8 levels this gives 8 / 4 + 1 = 3 pages,
        // and the last page holds no levels. With 10 levels it is also 3 pages, and the last page
        // holds levels 9 and 10.
        pageCount = GameTemp.instance.allLevel / 4 + 1;

        // ScrollBallValue gets pageCount + 1 entries, page k at k / (pageCount - 1), so the last
        // page is at 1. For 3 pages these are 0, 0.5, 1, 1.5. Only indices 0 to pageCount - 1 are
        // used as page targets.
        float interVal = 1f / (pageCount - 1);
        float currentValue = 0f;
        GameObject pointPrefab = pointArray.Find("prefab").gameObject;
        for (int i = 0; i <= pageCount; i++)
        {
            ScrollBallValue.Add(currentValue);
            currentValue += interVal;
        }
        // One dot button per page, cloned from the "prefab" child of pointArray.
        for (int i = 0; i < pageCount; i++)
        {
            GameObject go = GameObject.Instantiate(pointPrefab);
            go.transform.SetParent(pointArray);
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            // Copied so that each click handler keeps its own page; a lambda capturing the shared
            // loop variable would see its final value instead.
            int pageIndex = i;

            go.GetComponent<Button>().onClick.AddListener(() =>
            {
                SetPage(pageIndex);
            });
            lisPointTr.Add(go.transform);
        }
        // Each page is 1280 units wide, so the content spans all pages side by side.
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(1280 * pageCount, content.GetComponent<RectTransform>().sizeDelta.y);

        GameObject pagePrefab = content.Find("prefab").gameObject;
        // The template is hidden so only the clones show; clones start inactive and are switched
        // on below.
        pagePrefab.SetActive(false);
        for (int i = 1; i <= pageCount; i++)
        {
            GameObject go = GameObject.Instantiate(pagePrefab);
            go.transform.SetParent(content);
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            go.name = "Page" + i;
            // Page i starts at level 4i - 3, so page 2 starts at level 5.
            int firstLevel = i * 4 - 3;
            GameObject level = go.transform.Find("prefab").gameObject;
            level.SetActive(false);
            int count = 0;
            // Takes up to four levels from firstLevel, stopping at the last level, so a page past
            // the last level stays empty.
            for (int j = firstLevel; j <= GameTemp.instance.allLevel; j++)
            {
                GameObject go2 = GameObject.Instantiate(level);
                go2.transform.SetParent(go.transform);
                go2.transform.localScale = Vector3.one;
                go2.SetActive(true);
                go2.name = "Level" + j;
                go2.GetComponent<LevelBroad>().Level = j;
                lisAllLevel.Add(go2);
                count++;
                if (count == 4)
                    break;
            }

            // Only the last page gets the extra placeholder board, with its label text taken from
            // LanguageManager.
            if (i == pageCount)
            {
                GameObject leveljingqingqidai = go.transform.Find("prefab_jingqingqidai").gameObject;
                leveljingqingqidai.SetActive(false);
                GameObject go2 = GameObject.Instantiate(leveljingqingqidai);
                go2.transform.SetParent(go.transform);
                go2.transform.localScale = Vector3.one;
                go2.SetActive(true);
                go2.name = "Level_jingqingqidai";
                go2.transform.Find("LevelName").GetComponent<Text>().text = LanguageManager.GetWordByChinese("敬请期待");
            }
        }

        // Boards are refreshed only after every one exists and has its Level set.
        for (int i = 0; i < lisAllLevel.Count; i++)
        {
            lisAllLevel[i].GetComponent<LevelBroad>().RefershFlower();
        }

        // These lookups must run before RefershText, which toggles the two hints.
        achievementHint = transform.Find("ButtonArray/AchievementButton/Hint").gameObject;
        dailyRewardHint = transform.Find("ButtonArray/DailyRewardButton/Hint").gameObject;
        freeCoinButton = transform.Find("ButtonArray/FreeCoinButton").gameObject;

        RefershText();
        GetDate();
        RefershUnLockAllButton();

        const float defaultRatio = 1280.0f / 720.0f; // or // 1.77777f (= 16/9)
        float windowaspect = (float)Screen.width / (float)Screen.height;
        // On screens wider than 1280:720 the Panel is shrunk by defaultRatio / windowaspect. A
        // 2340x1080 screen (aspect about 2.167) gets a scale of about 0.82. Narrower screens keep
        // a scale of 1.
        if (windowaspect > defaultRatio)
        {
            transform.Find("Panel").localScale = Vector3.one * 1.0f / (windowaspect / defaultRatio);
        }

        transform.Find("ButtonArray/AchievementButton/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("成就");
        transform.Find("ButtonArray/ShopButton/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("商城");
        transform.Find("ButtonArray/FreeCoinButton/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("免费复活币");
        transform.Find("ButtonArray/UnLockAllButton/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("解锁全部关卡");
    }

    /// <summary>
    /// 手指滑动时调用
    /// </summary>
    /// <param name="finger"></param>
    void OnFingerSwipe(Lean.Touch.LeanFinger finger)
    {
        if (!hasFocus)
            return;
        swipe = finger.SwipeScreenDelta;
        // A swipe counts as horizontal only when |x| exceeds |y|. Swiping left (negative x) moves
        // to the next page and swiping right to the previous one, clamped to the first and last
        // page.
        if (swipe.x < -Mathf.Abs(swipe.y))
        {
            currentIdex++;
            if (currentIdex > pageCount - 1) currentIdex = pageCount - 1;
            targethorizontal = ScrollBallValue[currentIdex];
            AudioControler.instance.PlaySound("Fanhui");
        }
        if (swipe.x > Mathf.Abs(swipe.y))
        {
            currentIdex--;
            if (currentIdex < 0) currentIdex = 0;
            targethorizontal = ScrollBallValue[currentIdex];
            AudioControler.instance.PlaySound("Fanhui");
        }
        // Runs on every swipe that passes the focus check, even a vertical one, moving the
        // indicator to the current page's dot over 0.4 seconds.
        LeanTween.move(point, lisPointTr[currentIdex].position, 0.4f);
    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    void Update()
    {
        if (swipe.x != 0)
        {
            // Moves deltaTime * 7 of the remaining distance each frame, about 0.12 at 60 frames
            // per second, so the scroll slows as it nears the target.
            rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, targethorizontal, Time.deltaTime * 7);
        }
    }

    /// <summary>
    /// 设置点亮的关卡
    /// </summary>
    /// <param name="level"></param>
    public void SetLevelFocus(int level)
    {
        // Level 5 gives (5 - 1) / 4 = 1, the second page.
        currentIdex = (level - 1) / 4;
        // Jumps straight to the page, without Update's easing.
        rect.horizontalNormalizedPosition = ScrollBallValue[currentIdex];
        // The indicator is parented under the dot with a zero local position, so it sits on the
        // dot without tweening.
        point.transform.SetParent(lisPointTr[currentIdex].transform);
        point.transform.localScale = Vector3.one;
        point.transform.localPosition = Vector3.zero;
        for (int i = 0; i < lisAllLevel.Count; i++)
        {
            // Only the board for the given level shows its background; all others hide it.
            if (i + 1 == level)
                lisAllLevel[i].GetComponent<LevelBroad>().SetBgBroad();
            else
                lisAllLevel[i].GetComponent<LevelBroad>().HideBgBroad();
        }
    }

    /// <summary>
    /// 设置页面显示
    /// </summary>
    /// <param name="index"></param>
    void SetPage(int index)
    {
        // A non-zero swipe turns on Update's easing even before any real swipe has happened.
        swipe = new Vector2(1, 1);
        currentIdex = index;
        targethorizontal = ScrollBallValue[currentIdex];
        LeanTween.move(point, lisPointTr[currentIdex].position, 0.4f);
    }

    /// <summary>
    /// 返回主页按钮回调
    /// </summary>
    public void OnHomeButtonClick()
    {
        AudioControler.instance.PlaySound("UI点击3");

        Application.LoadLevel("Menu");
    }

    /// <summary>
    /// 签到奖励按钮单击
    /// </summary>
    public void OnDailyRewardButtonClick()
    {
        AudioControler.instance.PlaySound("UI点击3");
        DailyRewardController.ShowPanel();
    }

    /// <summary>
    /// 成就按钮单击
    /// </summary>
    public void OnChengJiuButtonClick()
    {
        AudioControler.instance.PlaySound("UI点击3");
        AchievementController.ShowAchievementPanel();
    }

    /// <summary>
    /// 商城按钮单击
    /// </summary>
    public void OnShopButtonClick()
    {
        AudioControler.instance.PlaySound("UI点击3");
        UIManager.Instance.ShowPanel(UIPanelType.ShopPanel);
    }

    /// <summary>
    /// 观看视频获取复活币
    /// </summary>
    public void OnWatchViedoToGetCoin()
    {
        // With no network, the player gets a toast and no ad is requested.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("没有联网！！！");
            MobilePlugin.getInstance().ShowToast("未联网", false);
            return;
        }
        // Passes the stored frequency content and the limit and min constants to JudgeShow, with
        // OnShowViedo as the callback that receives content.
        WatchViedoLimit.instance.JudgeShow(GameTemp.instance.freeCoinFrequencyContent, limit, min, OnShowViedo);
    }

    /// <summary>
    /// 观看视频获取就复活币
    /// </summary>
    /// <param name="content"></param>
    void OnShowViedo(string content)
    {
        // The new content is held here and is written to GameTemp only after the video succeeds.
        tempFrequencyContentStr = content;
        ADManager.instance.ShowViedo(AdType.Coin, OnWatchViedoSucceed);
    }


    /// <summary>
    /// 观看视频成功
    /// </summary>
    void OnWatchViedoSucceed()
    {
        Debug.Log("tempFrequencyContentStr:" + tempFrequencyContentStr);
        // Commits the held frequency content, grants one revive coin and shows the reward in
        // RewardedPanel.
        GameTemp.instance.freeCoinFrequencyContent = tempFrequencyContentStr;
        GameTemp.instance.AddReviveCoin(1);
        Dictionary<int, int> dicReward = new Dictionary<int, int>();
        dicReward.Add(10010, 1);
        RewardedPanel.ShowRewarded(dicReward, string.Empty, string.Empty);
        TalkingDataGA.OnEvent("成功看广告进行金币奖励10个", new Dictionary<string, object>());
        Debug.Log("成功看广告进行金币奖励10个TalkingData");
        // Fetches the server date again after the reward.
        GetDate();
    }

    /// <summary>
    /// 刷新免费复活币按钮文本
    /// </summary>
    void RefershFreeCoinColdText()
    {
    }

    /// <summary>
    /// 获得冷却时间
    /// </summary>
    /// <returns></returns>
    IEnumerator IEShowFreeCoinColdText()
    {
        var coldText = freeCoinButton.transform.Find("ColdText").GetComponent<Text>();

        // Shows the remaining totalSecond as text once per second, counting down by one. After it
        // reaches zero, it waits one more second and fetches the date again.
        while (totalSecond > 0)
        {
            coldText.text = GameTools.ConvertSecondsToMinute((int)totalSecond);
            yield return new WaitForSeconds(1f);
            --totalSecond;
        }
        yield return new WaitForSeconds(1);
        GetDate();
    }

    /// <summary>
    /// 获取服务器时间
    /// </summary>
    void GetDate()
    {
        // Queries the time web service on GameTools.timeServerHost.
        string url = "http://" + GameTools.timeServerHost + "/WebService1.asmx/GetDateTime";
        StartCoroutine(GameTools.HttpGet(url, (www) =>
        {
            Debug.Log(www.text);
            try
            {
                // The text is parsed the same way on every device culture and stored as MM-dd-yyyy.
                GameController.instance.currentDateStr = DateTime.Parse(www.text, System.Globalization.CultureInfo.InvariantCulture).ToString("MM-dd-yyyy").Replace('/', '-');
                // The date string and the DateTime are both written to GameController before
                // onSelectLevelPanelGetDateSucceedAction's listeners run.
                GameController.instance.currentDateTime = DateTime.Parse(www.text, System.Globalization.CultureInfo.InvariantCulture);
                RefershFreeCoinColdText();
                if (onSelectLevelPanelGetDateSucceedAction != null)
                    onSelectLevelPanelGetDateSucceedAction();
            }
            catch (Exception)
            {
                // A reply that doesn't parse starts a new request at once, as does a failed
                // request below, so fetching repeats until a reply parses.
                Debug.Log("重新获取时间！");
                GetDate();

            }

        }, () =>
        {
            Debug.Log("重新获取时间！");
            GetDate();
        }));
    }

    /// <summary>
    /// 刷新一键解锁
    /// </summary>
    void RefershUnLockAllButton()
    {
        Debug.Log("RefershUnLockAllButton!");
        bool isUnLockAllLevel = false;
        // The button is set inactive, since isUnLockAllLevel is false.
        transform.Find("ButtonArray/UnLockAllButton").gameObject.SetActive(isUnLockAllLevel);
    }

    /// <summary>
    /// 一键解锁关卡
    /// </summary>
    public void OnUnLockAllButtonClick()
    {
        AudioControler.instance.PlaySound("UI点击3");

        // ShowPanel's result is cast to ConfirmPanel, so UIPanelType.ConfirmPanel must produce
        // that class.
        var confirmPanel = ((ConfirmPanel)UIManager.Instance.ShowPanel(UIPanelType.ConfirmPanel));
        confirmPanel.ShowLevelUnLockConfirmPanel(LanguageManager.GetWordByChinese("提示"), LanguageManager.GetWordByChinese("是否解锁全部关卡"),
            () =>
            {
                // Buy and restore both use recharge entry 10, and both end in OnPaySucceedAll.
                PayManager.instance.BuyProductByRechargeCfg(PayManager.instance.lisRechargeCfg[10], OnPaySucceedAll);
            }, () =>
            {
                PayManager.instance.RestoreProduct(PayManager.instance.lisRechargeCfg[10], OnPaySucceedAll);
            }, PayManager.instance.lisRechargeCfg[10].localizedPriceString + LanguageManager.GetWordByChinese("购买"), LanguageManager.GetWordByChinese("恢复购买"));
    }

    /// <summary>
    /// 购买解锁全部关卡成功
    /// </summary>
    void OnPaySucceedAll()
    {
        Debug.Log("OnPaySucceedAll!");
        // Unlocks every level in the saved data, then refreshes each board so the change shows
        // without reloading.
        LevelUnLockDataController.instance.SetAllLevelUnLock();
        for (int i = 0; i < lisAllLevel.Count; i++)
        {
            lisAllLevel[i].GetComponent<LevelBroad>().RefershFlower();
        }
        UIManager.Instance.HidePanel(UIPanelType.ConfirmPanel);
        RefershUnLockAllButton();
    }

    /// <summary>
    /// 皮肤界面
    /// </summary>
    public void OnSkinButtonClick()
    {
        // The button row is hidden while the skin panel is open; OnResume shows it again.
        transform.Find("ButtonArray").gameObject.SetActive(false);
        AudioControler.instance.PlaySound("UI点击3");
        UIManager.Instance.ShowPanel(UIPanelType.SkinPanel);
    }

    /// <summary>
    /// 礼包界面
    /// </summary>
    public void OnGiftButtonClick()
    {
        AudioControler.instance.PlaySound("UI点击3");
        GiftController.ShowPanel();
    }

    /// <summary>
    /// 刷新文本
    /// </summary>
    void RefershText()
    {
        transform.Find("Coins").GetComponent<CoinPanel>().RefershText();
        //刷新成就数量显示
        int hint = AchievementController.GetHintCount();
        // The badge shows the count only when it is positive; zero or a negative count hides it.
        if (hint <= 0)
            achievementHint.SetActive(false);
        else
        {
            achievementHint.SetActive(true);
            achievementHint.transform.GetChild(0).GetComponent<Text>().text = hint + string.Empty;
        }

        //刷新每日签到数量显示
        DailyRewardController drc = new DailyRewardController();
        // UpdateDaily runs before GetJiaoBiao, so the count is read from updated state.
        drc.UpdateDaily();
        int jiaoBiao = drc.GetJiaoBiao();
        if (jiaoBiao <= 0)
            dailyRewardHint.SetActive(false);
        else
        {
            dailyRewardHint.SetActive(true);
            dailyRewardHint.transform.GetChild(0).GetComponent<Text>().text = jiaoBiao + string.Empty;
        }
    }

    public override void OnEnter()
    {
        base.OnEnter();
        ThisUIPanelType = UIPanelType.SelectLevelPanel;
        thisWindowsType = WindowsType.ParentPause;
        // Runs after base.OnEnter has started the fade-in.
        GameController.instance.GetCurrentDateStr();
    }

    public override void OnPause()
    {
        base.OnPause();
        // Stops swipe paging while another panel is on top.
        hasFocus = false;
    }

    public override void OnResume()
    {
        base.OnResume();
        hasFocus = true;
        // Shows the button row that OnSkinButtonClick hid, then refreshes the date, badges and
        // unlock button.
        transform.Find("ButtonArray").gameObject.SetActive(true);
        GameController.instance.GetCurrentDateStr();
        RefershText();
        GetDate();
        RefershUnLockAllButton();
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
            // Found once and cached; BasePanel's fade code reads it through this property.
            if (myCanvasGroup == null)
            {
                myCanvasGroup = gameObject.GetComponent<CanvasGroup>();
            }
            return myCanvasGroup;
        }
    }
    #endregion
    private void OnEnable()
    {
        // Both flags are cleared on each enable, so the next focus event alone can trigger a
        // fetch.
        isPause = false;
        isFocus = false;
        // Subscribing on enable and unsubscribing on disable means only an active panel gets
        // swipes and the handler isn't added twice.
        Lean.Touch.LeanTouch.OnFingerSwipe += OnFingerSwipe;
    }

    private void OnDisable()
    {
        Lean.Touch.LeanTouch.OnFingerSwipe -= OnFingerSwipe;
    }

    private void OnApplicationFocus(bool hasFocus)
    {

        // The parameter hides the hasFocus field; only isFocus is updated here.
        isFocus = hasFocus;
        // Fetches the server date again when the app regains focus and isn't paused.
        if (!isPause && isFocus)
        {
            GetDate();
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        isPause = pauseStatus;
    }
}
