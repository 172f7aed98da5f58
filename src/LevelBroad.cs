/*
 * Drives one level button on the level-select panel. Init loads the level's config and unlock
 * data, and Start writes the day and weather label and hooks up the click. The public
 * RefershFlower sets canEnter, the lock overlay and how many buds show as flowers; it also reruns
 * after an unlock or when a countdown ends. A click on a locked level offers a video or 500-coin
 * speed-up, and a successful one marks the level unlocked. A countdown on the lock text starts
 * when the panel's date event fires.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections;
using UnityEngine.Events;

public class LevelBroad : MonoBehaviour {

    public int Level;
    public LevelConfig mLevelConfig;
    public LevelUnLockData mLevelUnLockData;
    /// <summary>
    /// Only RefershFlower sets this; until it runs, false sends every click down the locked path.
    /// </summary>
    public bool canEnter;

    /// <summary>
    /// Lets RefershFlower run before Start without loading the data twice.
    /// </summary>
    private bool isInit;

    private void Init()
    {
        mLevelConfig = LevelConfigController.GetLevelConfigById(Level);
        mLevelUnLockData = LevelUnLockDataController.instance.GetDataByLevel(Level);
        isInit = true;
    }

	void Start () {

        if(!isInit)
        {
            Init();
        }
        string desStr = string.Empty;
        // A weather type outside these four cases leaves the description empty.
        switch(mLevelConfig.weatherType)
        {
            case WeatherType.cloud:
                desStr = "多云";
                break;
            case WeatherType.sun:
                desStr = "晴天";
                break;
            case WeatherType.rain:
                desStr = "雨天";
                break;
            case WeatherType.night:
                desStr = "夜晚";
                break;
            default:
                break;
                
        }
        // Levels beyond openLevel show a fixed not-yet-open label that skips translation.
        if (Level > GameTemp.instance.openLevel)
        {
            transform.Find("LevelName").GetComponent<Text>().text = "第"+ Level + "天：暂未开放";
        }
        else
        {
            transform.Find("LevelName").GetComponent<Text>().text = LanguageManager.GetWordByChinese("第" + Level + "天") + "：" + LanguageManager.GetWordByChinese(desStr);
        }
        GetComponent<Button>().onClick.AddListener(OnThisLevelClick);
    }
    
   private void OnThisLevelClick()
    {
        if (!canEnter)
        {
            //如果未解锁 如果解锁类型大于0且解锁时间还未过去
            if (mLevelUnLockData.unLockType != 0 && mLevelUnLockData.unLockTime > GameController.instance.currentDateTime)
            {
                ConfirmPanel mConfirmPanel = (ConfirmPanel)UIManager.Instance.ShowPanel(UIPanelType.ConfirmPanel);
                // Levels up to 28 unlock by watching a video, and later levels by paying 500
                // coins.
                if (mLevelUnLockData.levelId <= 28)
                {
                     mConfirmPanel.ShowLevelUnLockConfirmPanel(LanguageManager.GetWordByChinese("提示"),
                    LanguageManager.GetWordByChinese("是否加速解锁当前关卡"), OnBuyUnLockLevelTime, () =>
                    {
                        UIManager.Instance.HidePanel(UIPanelType.ConfirmPanel);
                    }, LanguageManager.GetWordByChinese("看视频解锁"), LanguageManager.GetWordByChinese("取消"));
                }
                else
                {
                     mConfirmPanel.ShowLevelUnLockCoinConfirmPanel(LanguageManager.GetWordByChinese("提示"),
                    LanguageManager.GetWordByChinese("是否加速解锁当前关卡"),OnBuyUnLockCoinLevelTime, () =>
                    {
                        UIManager.Instance.HidePanel(UIPanelType.ConfirmPanel);
                    }, "X500"+ LanguageManager.GetWordByChinese("解锁"), LanguageManager.GetWordByChinese("取消"));
                }
                

                
            }
            return;
        }
        AudioControler.instance.PlaySound("游戏主界面LOGO音效");
        // The first tap on level 1 plays the story scene instead and records the key, so later
        // taps go straight to play.
        if (Level == 1 && !PlayerPrefs.HasKey("guanqa1zhiyin"))
        {
            GameController.instance.LoadingScene("StoryIntroduction");
            PlayerPrefs.SetString("guanqa1zhiyin", "hasValue");
            return;
        }
        // Every level loads the same Level1 scene, so the level number is stored in
        // CurrentPlayingLevel first.
        GameTemp.instance.CurrentPlayingLevel = Level;
        GameController.instance.LoadingScene("Level1");
        TDGAItem.OnUse("爱心",1);
        Debug.Log("发送OnUse埋点：爱心");
       
    }

    public void RefershFlower()
    {
        if(!isInit)
        {
            Init();
        }
        if (Level== GameTemp.instance.CurrentPlayingLevel)
        {
            UIManager.Instance.GetPanelScript<SelectLevelPanel>(UIPanelType.SelectLevelPanel).SetLevelFocus(Level);
        }

        // Levels above the reached level are locked and dimmed to 0.6 alpha. The hint shows only
        // for the very next level: with CurrentLevel 5, level 6 shows it and level 7 hides it.
        if (Level > GameTemp.instance.CurrentLevel)     //如果没解锁
        {
            if(Level-GameTemp.instance.CurrentLevel==1)
            {
                transform.Find("Lock").Find("ColdText").GetComponent<Text>().text = 
                    "解锁需前一关" + "\n" + "获得两个花朵";
                transform.Find("Lock").Find("ColdText").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("Lock").Find("ColdText").gameObject.SetActive(false);
            }
            canEnter = false;
            GetComponent<Button>().interactable = false;
            transform.Find("Lock").gameObject.SetActive(true);
            transform.Find("Button").Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("未解锁");
            GetComponent<CanvasGroup>().alpha = 0.6f;
        }
        else//第一关或者已解锁
        {
            if(mLevelUnLockData.isUnLock)
            {
                // A reached and unlocked level still needs at least two stars on the level before
                // it, except for level 1.
                if (Level == 1 || GameTemp.instance.GetLevelDataByLevelID(Level - 1).star >= 2)
                {
                    canEnter = true;
                    transform.Find("Lock").gameObject.SetActive(false);
                    transform.Find("Button").Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("进入");
                }
                else
                {
                    canEnter = false;
                    transform.Find("Lock").gameObject.SetActive(true);
                    transform.Find("Button").Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("未解锁");
                    transform.Find("Lock").Find("ColdText").gameObject.SetActive(false);
                }
   
            }
            else
            {
                canEnter = false;
                transform.Find("Lock").gameObject.SetActive(true);
                transform.Find("Button").Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("未解锁");
                transform.Find("Lock").Find("ColdText").gameObject.SetActive(false);
            }
            // Stars 1 to 3 turn that many buds into flowers, with each star method building on the
            // one before it; 0 or any other value changes nothing.
            LevelData mLevelData = GameTemp.instance.GetLevelDataByLevelID(Level);
            if(mLevelData.star==1)
            {
                OneStar(transform);
            }
            else if (mLevelData.star == 2)
            {
                TwoStar(transform);
            }
            else if (mLevelData.star == 3)
            {
                ThreeStar(transform);
            }
        }
    }
    void OneStar(Transform ts)
    {
        ts.Find("LevelBg").Find("Bud1").Find("Bud").gameObject.SetActive(false);
        ts.Find("LevelBg").Find("Bud1").Find("Animation").gameObject.SetActive(true);
        ts = ts.Find("LevelBg").Find("Bud1").Find("Animation");
        // UGUIAnimationDelay switches the flower animation on after 2 seconds.
        ts.GetComponent<UGUIAnimationDelay>().DelayTime = 2f;
    }
    void TwoStar(Transform ts)
    {
        OneStar(ts);
        ts.Find("LevelBg").Find("Bud2").Find("Bud").gameObject.SetActive(false);
        ts.Find("LevelBg").Find("Bud2").Find("Animation").gameObject.SetActive(true);
        ts = ts.Find("LevelBg").Find("Bud2").Find("Animation");
        ts.GetComponent<UGUIAnimationDelay>().DelayTime = 2f;
    }
    void ThreeStar(Transform ts)
    {
        TwoStar(ts);
        ts.Find("LevelBg").Find("Bud3").Find("Bud").gameObject.SetActive(false);
        ts.Find("LevelBg").Find("Bud3").Find("Animation").gameObject.SetActive(true);
        ts.Find("LevelBg").Find("Bud3").Find("Animation")
.GetComponent<UGUIAnimationDelay>().DelayTime = 2f;
    }

    public void SetBgBroad()
    {
        transform.Find("BgLight").gameObject.SetActive(true);
        //放大关卡 2017/3/31 
        LeanTween.alpha(transform.Find("BgLight").GetComponent<RectTransform>(), 0.15f, 0.5f).setOnComplete(() => {
            LeanTween.alpha(transform.Find("BgLight").GetComponent<RectTransform>(), 150.0f/255.0f, 0.5f);
        }).setLoopPingPong();
    }
    public void HideBgBroad()
    {
        transform.Find("BgLight").gameObject.SetActive(false);
    }

    void OnBuyUnLockLevelTime()
    {
        ADManager.instance.ShowViedo(AdType.UnLockLevel, OnPaySucceedTime,null);
    }



     void OnBuyUnLockCoinLevelTime()
    {
        // The balance is checked first, so coins are taken only when 500 are available, and the
        // unlock follows the deduction.
        if (GameTemp.instance.Coin >= 500)
        {
            GameTemp.instance.AddCoin(-500);
            OnPaySucceedTime();
        }
        else
        {
            MobilePlugin.getInstance().ShowToast("金币不足！", false);
        }
    }

    void OnBuyUnLockLevelAll()
    {
        // Passes an unlock-all request on to the select-level panel.
        SelectLevelPanel mSelectLevelPanel = UIManager.Instance.GetPanelScript<SelectLevelPanel>(UIPanelType.SelectLevelPanel);
        mSelectLevelPanel.OnUnLockAllButtonClick();
    }

    void OnPaySucceedTime()
    {
        // Both the video path and the coin path reach this once payment succeeds.
        LevelUnLockDataController.instance.SetLevelUnLock(Level);
        UIManager.Instance.HidePanel(UIPanelType.ConfirmPanel);
        RefershFlower();
        
    }

    /// <summary>
    /// 如果解锁文字还在展示，刷新文字
    /// </summary>
    void RefershColdText()
    {
        // Only levels 8 to 28 that the player has reached get a countdown. Restarting it by name
        // keeps one countdown per button.
        if(mLevelUnLockData.levelId<= 28&& mLevelUnLockData.levelId>= 8 &&mLevelUnLockData.levelId<=GameTemp.instance.CurrentLevel)
        {
            StopCoroutine("IERefershColdText");
            StartCoroutine("IERefershColdText");
        }
    }

    /// <summary>
    /// 刷新解锁倒计时文字
    /// </summary>
    /// <returns></returns>
    IEnumerator IERefershColdText()
    {
        Text coldText = transform.Find("Lock").Find("ColdText").GetComponent<Text>();
        // The remaining seconds are computed once and then counted down locally, one per scaled
        // second: an unlock 90 s away gives 90 updates before the refresh. A time that has already
        // passed skips the loop.
        int totalSeconds = (int)(mLevelUnLockData.unLockTime - GameController.instance.currentDateTime).TotalSeconds;
        while (totalSeconds>0)
        {
            coldText.gameObject.SetActive(true);
            coldText.text = GameTools.ConvertSecondsToMinute(totalSeconds);
            yield return new WaitForSeconds(1);
            totalSeconds--;
        }
        yield return new WaitForSeconds(1);
        RefershFlower();
    }




    private void OnEnable()
    {
        // Subscribing only while enabled keeps the static event from calling into disabled or
        // destroyed buttons.
        SelectLevelPanel.onSelectLevelPanelGetDateSucceedAction += RefershColdText;
    }
    private void OnDisable()
    {
        SelectLevelPanel.onSelectLevelPanelGetDateSucceedAction -= RefershColdText;
    }

}
