/*
 * Drives a reusable confirmation dialog. Callers use one of three Show methods, each of which
 * fills the title, body and button captions and rebinds the button click listeners to the caller's
 * actions. The panel base lifecycle (OnStart, OnEnter, OnExit) wires up the child controls and
 * hides the panel. OnStart must run before any Show call, since it finds the OK button, cancel
 * button and hint label that the Show methods write to. Listeners are replaced on every Show, so
 * only the latest caller's actions fire.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ConfirmPanel : BasePanel
{
    /// <summary>
    /// Shown by the two level-unlock variants and hidden by ShowConfirm.
    /// </summary>
    public GameObject closeButton;
    private CanvasGroup myCanvasGroup;
    private Button okButton;
    private Button cancelButton;
    private Text hint;
    public Text titleText;
    public Text contentText;
    /// <summary>
    /// Alternate OK button used only by ShowLevelUnLockCoinConfirmPanel; the other Show methods
    /// hide it and show okButton, so one OK button is visible after any Show call.
    /// </summary>
    public Button coinSpriteOKButton;    
    //定义该窗口的窗口种类
    private WindowsType _thisWindowsType = WindowsType.NonParentPause;
    //定义该窗口的类型
    public UIPanelType ThisUIPanelType = UIPanelType.ConfirmPanel;
    /// <summary>
    /// Finds the CanvasGroup on first access and caches it for later calls such as OnExit.
    /// </summary>
    public override CanvasGroup MyCanvasGroup
    {
        get
        {
            if (myCanvasGroup == null)
            {
                myCanvasGroup = transform.GetComponent<CanvasGroup>();
            }
            return myCanvasGroup;
        }
    }
    public override WindowsType thisWindowsType
    {
        get
        {
            return _thisWindowsType;
        }
    }
    /// <summary>
    /// 显示确认窗口
    /// </summary>
    /// <param name="title">标题</param>
    /// <param name="content">内容</param>
    /// <param name="okAction">同意操作</param>
    /// <param name="okText">确定按钮文字</param>
    /// <param name="cancleText">取消按钮文字</param>
    /// <param name="cancelAction">取消操作 可为空</param>
    /// <param name="hintText">提示信息 可为空</param>
    public void ShowConfirm(string title, string content, UnityAction okAction, string okText = "确定", string cancleText = "取消", UnityAction cancelAction = null, string hintText = "")
    {        
        closeButton.SetActive(false);
        coinSpriteOKButton.gameObject.SetActive(false);
        okButton.gameObject.SetActive(true);
        // Body, title and both captions are translated by LanguageManager from Chinese text, so
        // callers pass Chinese source strings; the default captions are Chinese too.
        contentText.text = LanguageManager.GetWordByChinese(content);
        titleText.text = LanguageManager.GetWordByChinese(title);
        okButton.transform.Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese(okText);
        cancelButton.transform.Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese(cancleText);
        // Clearing first keeps earlier callers' OK actions from firing alongside this one; the
        // listener never hides the panel, so okAction must close it if needed.
        okButton.onClick.RemoveAllListeners();
        okButton.onClick.AddListener(() =>
        {
            okAction();
            AudioControler.instance.PlaySound("UI点击3");
        });

        cancelButton.onClick.RemoveAllListeners();
        // With no cancel action, cancel falls back to HidePanel, which plays the exit sound
        // instead of the click sound.
        if (cancelAction == null)
        {
            cancelButton.onClick.AddListener(() => HidePanel());
        }
        else
        {
            cancelButton.onClick.AddListener(() =>
            {
                cancelAction();
                AudioControler.instance.PlaySound("UI点击3");
            });
        }
        // With the default hint the label is hidden; any other hint is translated and shown.
        if (hintText == string.Empty)
        {
            hint.gameObject.SetActive(false);
        }
        else
        {
            hint.gameObject.SetActive(true);
            hint.text = LanguageManager.GetWordByChinese(hintText);
        }
    }


    /// <summary>
    /// 显示确认窗口
    /// </summary>
    /// <param name="title">标题</param>
    /// <param name="content">内容</param>
    /// <param name="okAction">同意操作</param>
    /// <param name="okText">确定按钮文字</param>
    /// <param name="cancleText">取消按钮文字</param>
    /// <param name="cancelAction">取消操作</param>
    public void ShowLevelUnLockConfirmPanel(string title, string content, UnityAction okAction, UnityAction cancelAction, string okText, string cancleText )
    {
        coinSpriteOKButton.gameObject.SetActive(false);
        okButton.gameObject.SetActive(true);
        hint.gameObject.SetActive(false);
        closeButton.SetActive(true);
        // Unlike ShowConfirm, these strings are shown as given, not translated, and the close
        // button is made visible.
        contentText.text = content;
        titleText.text = title;
        okButton.transform.Find("Text").GetComponent<Text>().text = okText;
        cancelButton.transform.Find("Text").GetComponent<Text>().text = cancleText;
        okButton.onClick.RemoveAllListeners();
        okButton.onClick.AddListener(() =>
        {
            okAction();
            AudioControler.instance.PlaySound("UI点击3");
        });

        cancelButton.onClick.RemoveAllListeners();
        
        // cancelAction has no HidePanel fallback here, so callers must supply one.
        cancelButton.onClick.AddListener(() =>
        {
                cancelAction();
                AudioControler.instance.PlaySound("UI点击3");
        });       
    }


    /// <summary>
    /// 显示确认窗口
    /// </summary>
    /// <param name="title">标题</param>
    /// <param name="content">内容</param>
    /// <param name="okAction">同意操作</param>
    /// <param name="okText">确定按钮文字</param>
    /// <param name="cancleText">取消按钮文字</param>
    /// <param name="cancelAction">取消操作</param>
    public void ShowLevelUnLockCoinConfirmPanel(string title, string content, UnityAction okAction, UnityAction cancelAction, string okText, string cancleText)
    {
        // Mirrors the previous method but binds the OK action to the coin button and hides the
        // plain OK button.
        coinSpriteOKButton.gameObject.SetActive(true);
        okButton.gameObject.SetActive(false);
        hint.gameObject.SetActive(false);
        closeButton.SetActive(true);
        contentText.text = content;
        titleText.text = title;
        coinSpriteOKButton.transform.Find("Text").GetComponent<Text>().text = okText;
        cancelButton.transform.Find("Text").GetComponent<Text>().text = cancleText;
        coinSpriteOKButton.onClick.RemoveAllListeners();
        coinSpriteOKButton.onClick.AddListener(() =>
        {
            okAction();
            AudioControler.instance.PlaySound("UI点击3");
        });

        cancelButton.onClick.RemoveAllListeners();

        cancelButton.onClick.AddListener(() =>
        {
            cancelAction();
            AudioControler.instance.PlaySound("UI点击3");
        });
    }

    public override void OnStart()
    {
        // Children are found by name, so the panel must have OKButton, CancelButton and Hint
        // children. The HidePanel listener added here lasts only until a Show call clears cancel's
        // listeners.
        okButton = transform.Find("OKButton").GetComponent<Button>();
        cancelButton = transform.Find("CancelButton").GetComponent<Button>();
        hint = transform.Find("Hint").GetComponent<Text>();
        cancelButton.onClick.AddListener(() => HidePanel());
    }

    //重写窗口进入方法
    public override void OnEnter()
    {
        base.OnEnter();
        // Resets both type fields on each entry so HidePanel always targets the ConfirmPanel
        // entry.
        ThisUIPanelType = UIPanelType.ConfirmPanel;
        _thisWindowsType = WindowsType.NonParentPause;
    }

    public override void OnPause()
    {
        base.OnPause();
    }

    public override void OnResume()
    {
        base.OnResume();
    }

    public override void OnExit(System.Action onCompleted = null)
    {
        // Hides the panel by making the group transparent and letting clicks pass through, without
        // calling the base exit.
        MyCanvasGroup.alpha = 0;
        MyCanvasGroup.blocksRaycasts = false;
    }

    public override void HidePanel()
    {
        AudioControler.instance.PlaySound("ExitButton");
        // Asks the UI manager to close the panel registered under ThisUIPanelType.
        UIManager.Instance.HidePanel(ThisUIPanelType, null);
    }
}
