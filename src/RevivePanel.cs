/*
 * Shows a revive prompt with the player's remaining revive coins, and enables the revive button
 * only when at least one coin is owned. Child references are looked up once, on the first OnEnter,
 * guarded by isInit. The text is refreshed on every enter and resume, the panel reports
 * WindowsType.ParentPause once entered, and it closes through UIManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 复活面板
/// </summary>
public class RevivePanel : BasePanel {
    /// <summary>
    /// 自身CanvasGroup
    /// </summary>
    private CanvasGroup myCanvasGroup;
    /// <summary>
    /// Exposed through thisWindowsType; it holds the enum default until OnEnter sets ParentPause.
    /// </summary>
    private WindowsType _thisWindowsType;
    /// <summary>
    /// 内容文本
    /// </summary>
    private Text contentText;
    private Text deadReasonText;
    private Button reviveButton;
    private Button buyButton;
    private Text reviveDescribeText;
    private bool isInit;
    public UIPanelType ThisUIPanelType = UIPanelType.RevivePanel;
    public override CanvasGroup MyCanvasGroup {
        get {
            if (myCanvasGroup == null) {
                myCanvasGroup = transform.GetComponent<CanvasGroup>();
            }
            return myCanvasGroup;
        }
    }
    public override WindowsType thisWindowsType {
        get {
            return _thisWindowsType;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init() {
        contentText = transform.Find("Content").GetComponent<Text>();
        deadReasonText = transform.Find("DeadReason").GetComponent<Text>();
        reviveButton = transform.Find("ReviveButton").GetComponent<Button>();
        reviveDescribeText = transform.Find("ReviveDescribe").GetComponent<Text>();
        buyButton = transform.Find("BuyButton").GetComponent<Button>();
    }

    /// <summary>
    /// 刷新文本
    /// </summary>
    private void RefershText() {
        contentText.text = "是否复活,剩余复活次数:" + GameTemp.instance.ReviveCoin;
        // For example, 0 coins disables the revive button, while 1 or more enables it.
        if (GameTemp.instance.ReviveCoin >= 1) {
            reviveButton.interactable = true;
        } else {
            reviveButton.interactable = false;
        }
    }
    public void OnBuyButtonClick() {
        AudioControler.instance.PlaySound("UI点击3");

    }
    /// <summary>
    /// 点击按下复活
    /// </summary>
    public void OnReviveButtonClick() {

    }

    public void OnCloseButtonClick() {
        // Plays the exit sound, then hides through UIManager by ThisUIPanelType.
        AudioControler.instance.PlaySound("ExitButton");
        HidePanel();
    }

    /// <summary>
    /// 进入
    /// </summary>
    public override void OnEnter() {
        base.OnEnter();
        ThisUIPanelType = UIPanelType.RevivePanel;
        _thisWindowsType = WindowsType.ParentPause;
        // Init must run before RefershText, whose text and button fields stay null until then;
        // isInit keeps the lookups to the first entry.
        if (!isInit) {
            Init();
            isInit = true;
        }
        RefershText();

    }

    /// <summary>
    /// 暂停 
    /// </summary>
    public override void OnPause() {
        base.OnPause();
    }
    /// <summary>
    /// 继续
    /// </summary>
    public override void OnResume() {
        base.OnResume();
        // Refreshes on return so the count reflects any coins gained while another panel was on
        // top.
        RefershText();
    }
    /// <summary>
    /// 退出
    /// </summary>
    public override void OnExit(Action onCompleted = null) {
        base.OnExit(onCompleted);
    }

    public override void HidePanel() {
        UIManager.Instance.HidePanel(ThisUIPanelType);
    }

}
