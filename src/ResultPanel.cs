/*
 * Drives the end-of-level result screen, which holds a fail view and a success view under one
 * CanvasGroup. On a loss, ShowFail fills in the reason and the revive hint and decides whether the
 * revive buttons appear. The player can then revive by spending revive coins or by watching an ad;
 * each revive path hides the panel, doubles reviveConsumed and calls PlayerRevive with the stored
 * deadReasonIndex. On a win, ShowSuccess opens buds for the star count, ShowReward credits coins,
 * and ad callbacks add multiplied bonuses. OnStart must cache the child references before any
 * other method uses them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultPanel : BasePanel {
    private CanvasGroup myCanvasGroup;
    /// <summary> 失败界面 </summary>
    private GameObject fail;
    /// <summary> 成功界面 </summary>
    private GameObject success;

    /// <summary> 复活文本框 </summary>
    private Text UILabel_ReviveCount;
    /// <summary> 前往购买文本框 </summary>
    private Text UILabel_Shop;
    /// <summary> 拥有复活币文本框 </summary>
    private Text UILabel_ReviveHave;

    /// <summary> UI提示框 </summary>
    private Text UILabel_ReviveHint;
    /// <summary> 失败原因索引 </summary>
    private int deadReasonIndex;
    /// <summary> 面板类型 </summary>
    public UIPanelType ThisUIPanelType = UIPanelType.ResultPanel;
    /// <summary> 消耗复活次数 </summary>
    private int reviveConsumed = 1;
    /// <summary> 格外显示复活次数上限 </summary>
    private int totalReviveFrequency = 1;
    /// <summary> 已显示过的广告复活次数 </summary>
    private int showReviveFrequency;
    /// <summary> 要保存的临时文本 </summary>
    private string tempFrequencyContentStr = string.Empty;
    /// <summary>
    /// Looks up the CanvasGroup on this object once and reuses it; the fade tweens and OnEnter all
    /// read it through here, since the backing field stays null until first access.
    /// </summary>
    public override CanvasGroup MyCanvasGroup {
        get {
            if (myCanvasGroup == null) {
                myCanvasGroup = transform.GetComponent<CanvasGroup>();
            }
            return myCanvasGroup;
        }
    }

#region --再来一次--
    /// <summary>
    /// 按下再玩一次
    /// </summary>
    public void OnAgainButtonClick() {
        // The fade-out tween returns at once, so the 0.3 s fade and the Level1 load started by the
        // loading panel run together.
        LeanTween.alphaCanvas(MyCanvasGroup, 0f, 0.3f);
        LoadingPanel loadingPanel = UIManager.Instance.ShowPanel(UIPanelType.LoadingPanel) as LoadingPanel;
        loadingPanel.StartLoading("Level1");
    }

    #endregion

#region --返回菜单--
    /// <summary>
    /// 按下回到主菜单
    /// </summary>
    public void OnHomeButtonClick() {

        Debug.LogWarning("停留的当前关卡" + LevelController.instance.currentLevel);
        Debug.LogWarning("正在玩的关卡" + LevelController.instance.playingLevel);
        LeanTween.alphaCanvas(MyCanvasGroup, 0f, 0.3f);
        LevelController.instance.transform.Find("BloomLight").gameObject.SetActive(false);
        GameController.instance.LoadingScene("AllLevel");
    }
    /// <summary>
    /// 按下回到主菜单
    /// </summary>
    public void OnHomeButtonClick2() {
        // An ad plays only when the level being played is 3 or later and is also the current
        // level. For example, playingLevel 4 with currentLevel 4 shows the ad, while replaying
        // level 4 with currentLevel 6 goes straight home. On the ad path, Update calls
        // OnHomeButtonClickVideoSuccess once ADManager.instance.isNewLevel is set.
        if (LevelController.instance.playingLevel >= 3 && LevelController.instance.playingLevel == LevelController.instance.currentLevel) {
            //播放广告
            GameObject.Find("GameController").GetComponent<AdCSJManager>().ShowFullScreenVideoAd();
        } else {
            OnHomeButtonClickVideoSuccess();
        }


    }
    /// <summary>
    /// 按下回到主菜单
    /// </summary>
    public void OnHomeButtonClickVideoSuccess() {

        // Same steps as OnHomeButtonClick; it is reached directly from OnHomeButtonClick2 when no
        // ad is due, or from Update through the isNewLevel flag.
        Debug.LogWarning("停留的当前关卡" + LevelController.instance.currentLevel);
        Debug.LogWarning("正在玩的关卡" + LevelController.instance.playingLevel);
        LeanTween.alphaCanvas(MyCanvasGroup, 0f, 0.3f);
        LevelController.instance.transform.Find("BloomLight").gameObject.SetActive(false);
        GameController.instance.LoadingScene("AllLevel");
    }

    /// <summary>
    /// 更新
    /// </summary>
    private void Update() {
        // Polls three ADManager flags each frame. Each handler runs first and its flag is cleared
        // after, so one set flag triggers its handler once. Unity calls Update only while this
        // component is enabled on an active object, so a flag set while the panel is inactive
        // waits until it is active again.
        if (ADManager.instance.isReBorn) {
            OnWatchViedoToReviveCSJSuccess();
            ADManager.instance.isReBorn = false;
        }
        if (ADManager.instance.isThirdReward) {
            OnWatchViedoSuccessCSJ();
            ADManager.instance.isThirdReward = false;
        }
        if (ADManager.instance.isNewLevel) {
            OnHomeButtonClickVideoSuccess();
            ADManager.instance.isNewLevel = false;
        }
    }

    /// <summary>
    /// 观看广告领取奖励
    /// </summary>
    public void OnWatchViedoBtnClick() {
        // Requests reward ad 3 from AdCSJManager; the coin bonus is granted in
        // OnWatchViedoSuccessCSJ, which Update calls when isThirdReward is set.
        GameObject.Find("GameController").GetComponent<AdCSJManager>().ShowRewardAd(3);
    }


#endregion

#region --复活逻辑--
    /// <summary>
    /// 复活按钮按下
    /// </summary>
    public void OnReviveButtonClick() {
        // Checks the coins against reviveConsumed, which starts at 1 and doubles after every
        // revive of any kind. With 3 coins, the first paid revive costs 1 and leaves 2, and a
        // second would cost 2. Too few coins opens the shop pointed at revive goods and leaves
        // this panel up.
        if (GameTemp.instance.ReviveCoin < reviveConsumed) {
            ShopPanel panel = UIManager.Instance.ShowPanel(UIPanelType.ShopPanel) as ShopPanel;
            panel.ShowHandsByGoodType(GoodType.revive);
        } else {
            GameTemp.instance.AddReviveCoin(-reviveConsumed);
            AchievementController.AddProgressByCompletedID(10012,reviveConsumed);
            // This doubles after the spend, so the amount logged to TalkingData below is halved
            // back to the one just paid.
            reviveConsumed *= 2;
            AudioControler.instance.PlaySound("吃水珠1");
            // The panel is hidden before PlayerRevive, so play resumes with the result screen
            // gone.
            HidePanel();
            PlayerController playerController = (PlayerController) UIController.instance.GetControllerByUIPanelType(UIControllerType.PlayerController);
            playerController.PlayerRevive(deadReasonIndex);
            TDGAItem.OnUse("复活", reviveConsumed / 2);
            Debug.Log("发送OnUse复活埋点");
        }
    }

    /// <summary>
    /// 点击看视频复活按钮
    /// </summary>
    public void OnWatchViedoToReviveButtonCSJClick() {
        // The confirm action hides the dialog, then requests reward ad 2; the cancel action is
        // null. The revive itself runs in OnWatchViedoToReviveCSJSuccess when Update sees
        // isReBorn.
        ConfirmPanel cp = UIManager.Instance.ShowPanel(UIPanelType.ConfirmPanel) as ConfirmPanel;
        cp.ShowConfirm("提示", "看视频可以免费复活", () => {
            Debug.Log("点击观看视频按钮");
            cp.HidePanel();
            GameObject.Find("GameController").GetComponent<AdCSJManager>().ShowRewardAd(2);
        },
        "观看", "取消", null, string.Empty);

    }

    /// <summary>
    /// 看广告复活成功回调
    /// </summary>
    public void OnWatchViedoToReviveCSJSuccess() {
        // A free revive spends no coins but still doubles reviveConsumed, so a later paid revive
        // costs more; for example, a cost of 1 becomes 2 here.
        AchievementController.AddProgressByCompletedID(10012,reviveConsumed);
        reviveConsumed *= 2;
        AudioControler.instance.PlaySound("吃水珠1");
        HidePanel();
        PlayerController playerController = (PlayerController) UIController.instance.GetControllerByUIPanelType(UIControllerType.PlayerController);
        playerController.PlayerRevive(deadReasonIndex);
        TalkingDataGA.OnEvent("成功看广告进行复活", new Dictionary<string, object>());
        Debug.Log("成功看广告进行复活TalkingData");
    }

    /// <summary>
    /// 点击看视频复活按钮
    /// </summary>
    public void OnWatchViedoToReviveButtonClick() {
        // Like the CSJ variant, but ADManager.ShowViedo is handed OnWatchViedoToReviveSuccess as
        // its success callback directly instead of going through an Update flag.
        ConfirmPanel cp = UIManager.Instance.ShowPanel(UIPanelType.ConfirmPanel) as ConfirmPanel;
        cp.ShowConfirm("提示", "看视频可以免费复活", () => {
            Debug.Log("点击观看视频按钮");
            cp.HidePanel();
            ADManager.instance.ShowViedo(AdType.Revive, OnWatchViedoToReviveSuccess, null);
        },
        "观看", "取消", null, string.Empty);

    }

    /// <summary>
    /// 看广告复活成功回调
    /// </summary>
    public void OnWatchViedoToReviveSuccess() {
        // Same steps as OnWatchViedoToReviveCSJSuccess, including doubling the coin cost of the
        // next paid revive.
        AchievementController.AddProgressByCompletedID(10012,reviveConsumed);
        reviveConsumed *= 2;
        AudioControler.instance.PlaySound("吃水珠1");
        HidePanel();
        PlayerController playerController = (PlayerController) UIController.instance.GetControllerByUIPanelType(UIControllerType.PlayerController);
        playerController.PlayerRevive(deadReasonIndex);
        TalkingDataGA.OnEvent("成功看广告进行复活", new Dictionary<string, object>());
        Debug.Log("成功看广告进行复活TalkingData");
    }
    /// <summary>
    /// 展现失败退出
    /// </summary>
    public void ShowFail(int deadReasonindex) {
        // Stores the reason so every revive path can pass it to PlayerRevive. Reasons 0 to 3 each
        // pick a sound, a message and a hint; any other value leaves both strings empty and plays
        // no sound.
        deadReasonIndex = deadReasonindex;
        string stageEndStr = string.Empty;
        string reviveTipStr = string.Empty;
        switch (deadReasonIndex) {
            case 0:
                AudioControler.instance.PlaySound("游戏失败露珠掉落");
                stageEndStr = LanguageManager.GetWordByChinese("掉水里了，真糟糕..");
                reviveTipStr = "(" + LanguageManager.GetWordByChinese("原地复活") + ")";
                break;
            case 1:
                AudioControler.instance.PlaySound("通关失败");
                stageEndStr = LanguageManager.GetWordByChinese("时间不足，这也太快了吧..");
                reviveTipStr = "(" + LanguageManager.GetWordByChinese("延长20秒") + ")";
                break;
            case 2:
                AudioControler.instance.PlaySound("通关失败");
                stageEndStr = LanguageManager.GetWordByChinese("蒸发掉了，这天儿也太热了..");
                reviveTipStr = "(" + LanguageManager.GetWordByChinese("恢复体积") + ")";
                break;
            case 3:
                AudioControler.instance.PlaySound("通关失败");
                stageEndStr = LanguageManager.GetWordByChinese("瓢虫袭击，小心点儿..");
                reviveTipStr = "(" + LanguageManager.GetWordByChinese("原地复活") + ")";
                break;
            default:
                break;
        }
        fail.transform.Find("Content").GetComponent<Text>().text = stageEndStr;
        UILabel_ReviveHint.text = reviveTipStr;
        // Counts fail screens shown. ShowReviveButton compares this with totalReviveFrequency (1),
        // so the first fail offers revive (1 <= 1) and the second hides it (2 > 1); nothing here
        // resets the count.
        showReviveFrequency++;
        ShowReviveButton();
        fail.SetActive(true);
        success.SetActive(false);
        // Reports the failure keyed by the played level, e.g. Level_5, with the localised reason
        // text.
        TDGAMission.OnFailed("Level_" + LevelController.instance.playingLevel, stageEndStr);
        Debug.Log("发送OnFailed埋点：" + stageEndStr);
        ADManager.instance.ShowFullScreen(AdType.LevelFail, null, null);

    }

    /// <summary>
    /// 显示复活按钮
    /// </summary>
    private void ShowReviveButton() {
        // The final SetActive(false) leaves UIButton_Revive_WatchViedo hidden whatever the count,
        // so only the coin revive button and the CSJ video button can appear.
        fail.transform.Find("UIButton_Revive").gameObject.SetActive(showReviveFrequency <= totalReviveFrequency);
        fail.transform.Find("UIButton_Revive_WatchViedo").gameObject.SetActive(showReviveFrequency <= totalReviveFrequency);
        fail.transform.Find("UIButton_Revive_WatchViedoCSJ").gameObject.SetActive(showReviveFrequency <= totalReviveFrequency);
        fail.transform.Find("UIButton_Revive_WatchViedo").gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// 展示通关面板
    /// </summary>
    public void ShowSuccess(int Star) {
        // The star count picks the label and how many buds open. 0 opens none, 1 opens Bud1, 2
        // adds Bud2 after 0.3 s, and 3 adds Bud3 after another 0.3 s. Only 0 and 1 rewrite the
        // next button text to the level-select label; any other value leaves the label empty.
        success.SetActive(true);
        fail.SetActive(false);
        string stageEndStr = string.Empty;
        switch (Star) {
            case 0: //失败
                AudioControler.instance.PlaySound("通关失败");
                stageEndStr = LanguageManager.GetWordByChinese("未完成");
                success.transform.Find("Level1/NextLevelBtn/Text").GetComponent<Text>().text = "返回关卡选择";
                break;
            case 1: //一星通关
                stageEndStr = LanguageManager.GetWordByChinese("未完成");
                success.transform.Find("Level1/NextLevelBtn/Text").GetComponent<Text>().text = "返回关卡选择";
                SetStar("Bud1");
                AudioControler.instance.PlaySound("通关失败");
                break;
            case 2: //二星通关
                stageEndStr = LanguageManager.GetWordByChinese("完成");
                SetStar("Bud1");
                StartCoroutine(Flowerstart(false));
                AudioControler.instance.PlaySound("Song_02");
                break;
            case 3: //3星通关
                stageEndStr = LanguageManager.GetWordByChinese("完成");
                SetStar("Bud1");
                StartCoroutine(Flowerstart(true));
                AudioControler.instance.PlaySound("Song_02");
                break;
            default:

                break;
        }
        // This path starts from the panel root, so it relies on success being the Succeed child
        // cached in OnStart.
        transform.Find("Succeed/Level1/LevelName").GetComponent<Text>().text = stageEndStr;

    }

    /// <summary>
    /// 实现花开动画效果
    /// </summary>
    private IEnumerator Flowerstart(bool isThree) {
        // Runs as a coroutine on this MonoBehaviour, so deactivating the panel object stops any
        // bud openings still pending.
        yield return new WaitForSeconds(0.3f);
        SetStar("Bud2");
        yield return new WaitForSeconds(0.3f);
        if (isThree) {
            SetStar("Bud3");
        }
    }

    /// <summary>
    /// 设置花朵
    /// </summary>
    private void SetStar(string bud) {
        // Swaps the closed bud image for its opening animation; bud must name a child under
        // Succeed/Level1/LevelBg, such as Bud1.
        transform.Find("Succeed/Level1/LevelBg/" + bud + "/Animation").gameObject.SetActive(true);
        transform.Find("Succeed/Level1/LevelBg/" + bud + "/Bud").gameObject.SetActive(false);
    }

    #region --展示完成奖励--
    /// <summary>
    /// 刷新复活文本
    /// </summary>
    private void RefershReviveCountText() {
        // Shows owned coins and the current cost. For example, 3 coins with cost 2 colours the
        // cost green (59,236,86) and hides the shop link, while 1 coin with cost 2 colours it red
        // (236,59,59) and shows the shop link.
        UILabel_ReviveHave.text = LanguageManager.GetWordByChinese("拥有") + ":" + GameTemp.instance.ReviveCoin;
        UILabel_ReviveCount.text = LanguageManager.GetWordByChinese("此次复活消耗：") + reviveConsumed;
        if (GameTemp.instance.ReviveCoin >= reviveConsumed) {
            UILabel_Shop.gameObject.SetActive(false);
            UILabel_ReviveCount.color = new Color(59f / 255f, 236f / 255f, 86f / 255f);
        } else {
            UILabel_Shop.text = LanguageManager.GetWordByChinese("前往购买");
            UILabel_Shop.gameObject.SetActive(true);
            UILabel_ReviveCount.color = new Color(236f / 255f, 59f / 255f, 59f / 255f);
        }
    }

    /// <summary>
    /// 显示奖励
    /// </summary>
    public void ShowReward(int count) {
        // Reads the current reward ad count from GameTemp.instance.rewardCoinFrequencyContent and
        // passes the result to ShowWatchViedo.
        WatchViedoLimit.instance.GetCurrentFrequency(GameTemp.instance.rewardCoinFrequencyContent, ShowWatchViedo);
        // count is credited here at once. The ad callbacks below then add 1, 2 or 4 times
        // ResultController.rewardCoinCount while labelling 2, 3 or 5 times it.
        GameTemp.instance.AddCoin(count);

        TDGAVirtualCurrency.OnReward(count, "完成关卡奖励");

        Transform reward = success.transform.Find("Reward");
        reward.Find("Count").GetComponent<Text>().text = "X" + count;
        reward.Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("本关奖励:");

        // Fades the reward block in over 0.3 s and lets it take clicks; HideReward reverses both
        // at once, without a tween.
        LeanTween.alphaCanvas(reward.GetComponent<CanvasGroup>(), 1f, 0.3f);
        reward.GetComponent<CanvasGroup>().blocksRaycasts = true;

        ADManager.instance.ShowFullScreen(AdType.LevelSuccceed, null, null);
    }

    private void ShowWatchViedo(int frequency) {

    }

    private void HideWatchViedo() {

        Transform wv = success.transform.Find("WatchViedo");
        // Hides the ad offer instantly and stops it from taking clicks.
        wv.GetComponent<CanvasGroup>().alpha = 0f;
        wv.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void HideReward() {
        HideWatchViedo();
        Transform reward = success.transform.Find("Reward");
        reward.GetComponent<CanvasGroup>().alpha = 0f;
        reward.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    /// <summary>
    /// 看广告成功回调
    /// </summary>
    public void OnWatchViedoSuccessCSJ() {
        //保存临时文本 (only a count that a 5x ad started here left pending)
        if (tempFrequencyContentStr != string.Empty)
            GameTemp.instance.rewardCoinFrequencyContent = tempFrequencyContentStr;
        // Hides the offer before crediting. With rewardCoinCount 10, the label reads X30 while 20
        // coins are added; the player is then sent home through OnHomeButtonClick.
        HideWatchViedo();
        Transform reward = success.transform.Find("Reward");
        reward.Find("Count").GetComponent<Text>().text = "X" + ResultController.rewardCoinCount * 3;
        GameTemp.instance.AddCoin(ResultController.rewardCoinCount * 2);

        TDGAVirtualCurrency.OnReward(ResultController.rewardCoinCount * 2, "看视频完成3倍关卡奖励");

        TalkingDataGA.OnEvent("成功看广告进行翻倍奖励", new Dictionary<string, object>() { { "3倍奖励", 1 } });
        Debug.Log("成功看广告进行3倍奖励TalkingData");
        OnHomeButtonClick();
    }

    /// <summary>
    /// 看广告成功回调
    /// </summary>
    public void OnWatchViedoSuccess5() {
        //保存临时文本
        GameTemp.instance.rewardCoinFrequencyContent = tempFrequencyContentStr;
        // Commits the count string saved by OnShowViedo5 only now that the ad has succeeded. With
        // rewardCoinCount 10, the label reads X50 and 40 coins are added.
        HideWatchViedo();
        Transform reward = success.transform.Find("Reward");
        reward.Find("Count").GetComponent<Text>().text = "X" + ResultController.rewardCoinCount * 5;
        GameTemp.instance.AddCoin(ResultController.rewardCoinCount * 4);

        TDGAVirtualCurrency.OnReward(ResultController.rewardCoinCount * 4, "看视频完成5倍关卡奖励");

        TalkingDataGA.OnEvent("成功看广告进行翻倍奖励", new Dictionary<string, object>() { { "5倍奖励", 1 } });
        Debug.Log("成功看广告进行5倍奖励TalkingData");

    }

    /// <summary>
    /// 看视频成功回调
    /// </summary>
    public void OnWatchViedoSuccess2() {
        // Leaves rewardCoinFrequencyContent unchanged. With rewardCoinCount 10, the label reads
        // X20 and 10 coins are added.
        HideWatchViedo();
        Transform reward = success.transform.Find("Reward");
        reward.Find("Count").GetComponent<Text>().text = "X" + ResultController.rewardCoinCount * 2;
        GameTemp.instance.AddCoin(ResultController.rewardCoinCount);

        TDGAVirtualCurrency.OnReward(ResultController.rewardCoinCount, "看视频完成2倍关卡奖励");

        TalkingDataGA.OnEvent("成功看广告进行翻倍奖励", new Dictionary<string, object>() { { "2倍奖励", 1 } });
        Debug.Log("成功看广告进行2倍奖励TalkingData");
    }

    /// <summary>
    /// 点击观看视频按钮
    /// </summary>
    public void OnRewardViedoButtonClick() {
        Debug.Log("点击观看视频按钮");
        // Offline players get a toast and no ad request.
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            Debug.Log("没有联网！！！");
            MobilePlugin.getInstance().ShowToast("未联网", false);
            return;
        }
        // WatchViedoLimit chooses the 5x ad while its count allows and
        // the 2x ad after that; the count string stays pending in tempFrequencyContentStr until
        // the 5x ad succeeds.
        WatchViedoLimit.instance.JudgeShow(GameTemp.instance.rewardCoinFrequencyContent, 5, 0, OnShowViedo5, OnShowViedo2);

    }

    /// <summary>
    /// 播放5倍视频回调
    /// </summary>
    private void OnShowViedo5(string content) {
        Debug.Log("返回的FrequencyContentStr：" + content);
        //保存临时文本
        tempFrequencyContentStr = content;
        ADManager.instance.ShowViedo(AdType.DoubleReward, OnWatchViedoSuccess5, null);
    }

    /// <summary>
    /// 播放2倍视频回调
    /// </summary>
    private void OnShowViedo2() {
        ADManager.instance.ShowViedo(AdType.DoubleReward, OnWatchViedoSuccess2, null);
    }


    #endregion
    #region --OnStart--
    /// <summary>
    /// 开始
    /// </summary>
    public override void OnStart() {
        // Caches the fail and success roots and the revive labels, which ShowFail, ShowSuccess and
        // RefershReviveCountText all read, so this must run before them. Button captions are
        // localised once here.
        fail = transform.Find("Fail").gameObject;
        success = transform.Find("Succeed").gameObject;
        UILabel_ReviveCount = fail.transform.Find("UIButton_Revive/UILabel_ReviveCount").GetComponent<Text>();
        UILabel_ReviveHint = fail.transform.Find("UIButton_Revive/UILabel_ReviveHint").GetComponent<Text>();
        UILabel_ReviveHave = fail.transform.Find("UIButton_Revive/UILabel_ReviveHave").GetComponent<Text>();
        UILabel_Shop = fail.transform.Find("UIButton_Revive/UILabel_Shop").GetComponent<Text>();

        fail.transform.Find("Title").GetComponent<Text>().text = LanguageManager.GetWordByChinese("游戏失败");
        fail.transform.Find("AgainLevelBtn/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("重玩本关");
        fail.transform.Find("SelectLevelBtn/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("返回菜单");
        fail.transform.Find("UIButton_Revive/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("复活");
        fail.transform.Find("UIButton_Revive_WatchViedo/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("免费复活");
        fail.transform.Find("UIButton_Revive_WatchViedoCSJ/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("免费复活");
    }
    #endregion
    #region --OnEnter--
    /// <summary>
    /// 进入
    /// </summary>
    public override void OnEnter() {
        // Alpha is reset to 0 before the 0.3 s fade to 1, so the panel fades in on every entry.
        // The revive labels then get the current coins and cost.
        ThisUIPanelType = UIPanelType.ResultPanel;
        if (!gameObject.activeInHierarchy) {
            gameObject.SetActive(true);
        }
        MyCanvasGroup.alpha = 0;
        LeanTween.alphaCanvas(MyCanvasGroup, 1f, 0.3f);
        MyCanvasGroup.blocksRaycasts = true;

        RefershReviveCountText();
    }
    #endregion

    #region --OnPause--
    /// <summary>
    /// 暂停 
    /// </summary>
    public override void OnPause() {
        base.OnPause();
    }
    #endregion

    #region --OnResume--
    /// <summary>
    /// 继续
    /// </summary>
    public override void OnResume() {
        base.OnResume();
        // Refreshes the revive labels on return, since the shop opened by OnReviveButtonClick can
        // change the coin count.
        RefershReviveCountText();
    }
    #endregion

    #region --OnExit--
    /// <summary>
    /// 退出
    /// </summary>
    public override void OnExit(System.Action onCompleted = null) {
        base.OnExit(onCompleted);
    }
    #endregion

    #region --HidePanel--
    public override void HidePanel() {
        // Hides through UIManager by ThisUIPanelType, which OnEnter resets to ResultPanel.
        UIManager.Instance.HidePanel(ThisUIPanelType);
    }
    #endregion

}
