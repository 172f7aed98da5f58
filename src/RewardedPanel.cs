/*
 * Pops up a list of received items. The static ShowRewarded opens the panel through UIManager,
 * then fills it: each dictionary entry becomes a copy of a hidden template row showing the goods
 * image, its size and its localised name. OnStart caches the children and wires the OK button to
 * HidePanel. OnEnter clears rows left from the previous showing and scales the main box in, and
 * OnExit scales it out before making the panel invisible.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获得道具面板
/// </summary>
public class RewardedPanel : BasePanel {
    private CanvasGroup myCanvasGroup;
    private WindowsType _thisWindowsType;
    private Text title;
    /// <summary>
    /// Template row kept as a child of content; it stays inactive and is never destroyed, and every
    /// reward row is instantiated from it.
    /// </summary>
    private GameObject prefab;
    private Transform content;
    private Button okButton;
    private Text okText;
    private GameObject main;
    public UIPanelType ThisUIPanelType = UIPanelType.RewardedPanel;
    public override CanvasGroup MyCanvasGroup {
        get {
            if (myCanvasGroup == null) {
                myCanvasGroup = transform.GetComponent<CanvasGroup> ();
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
    /// 展现获得道具
    /// </summary>
    /// <param name="dic">字典，奖励项目及其数量</param>
    /// <param name="titleStr">标题文本</param>
    /// <param name="okTextStr">确定按钮文字文本</param>
    public static void ShowRewarded (Dictionary<int, int> dic, string titleStr = "", string okTextStr = "") {
        // Opening the panel first runs its entry logic, which clears old rows, so the rows added
        // next are the only ones shown.
        RewardedPanel panel = UIManager.Instance.ShowPanel (UIPanelType.RewardedPanel) as RewardedPanel;
        panel.ShowRewarded2 (dic, titleStr, okTextStr);
    }

    /// <summary>
    /// 展现获得道具
    /// </summary>
    /// <param name="dic">字典，奖励项目及其数量</param>
    /// <param name="titleStr">标题文本</param>
    /// <param name="okTextStr">确定按钮文字文本</param>
    public void ShowRewarded2 (Dictionary<int, int> dic, string titleStr = "", string okTextStr = "") {
        // An empty title or button text keeps whatever was shown last, since only OnStart sets the
        // defaults and nothing resets them between showings.
        if (titleStr != string.Empty) {
            title.text = LanguageManager.GetWordByChinese (titleStr);
        }
        if (okTextStr != string.Empty) {
            okText.text = LanguageManager.GetWordByChinese (okTextStr);
        }

        // Each item gets a new copy of the prefab; OnEnter destroys the old copies. A count shows
        // only for coin goods, e.g. "X50"; other goods show just their name.
        foreach (KeyValuePair<int, int> kvp in dic) {
            GameObject o = Instantiate (prefab, content, false);
            o.SetActive (true);
            GameGoods g = GameGoodsController.GetGameGoodsByID (kvp.Key);
            o.transform.Find ("Image").GetComponent<Image> ().sprite = GameTools.GetResourcesImage (g.imagePath);
            o.transform.Find ("Image").GetComponent<RectTransform> ().sizeDelta = GameGoodsController.GetImageSizedeltaByID(kvp.Key) ;
            o.transform.Find ("Text").GetComponent<Text> ().text = LanguageManager.GetWordByChinese (g.name) + (g.gameGoodsType == GameGoodsType.Coin? "X" + kvp.Value:string.Empty);
        }
    }
    /// <summary>
    /// 开始
    /// </summary>
    public override void OnStart () {
        // Reports NonParentPause and hooks the OK button once, so pressing OK plays the exit sound
        // through HidePanel.
        ThisUIPanelType = UIPanelType.RewardedPanel;
        _thisWindowsType = WindowsType.NonParentPause;
        main = transform.Find ("Main").gameObject;
        title = transform.Find ("Main/Title").GetComponent<Text> ();
        content = transform.Find ("Main/Content");
        prefab = content.Find ("prefab").gameObject;
        okButton = transform.Find ("Main/Button").GetComponent<Button> ();
        okText = okButton.transform.Find ("Text").GetComponent<Text> ();

        okButton.onClick.AddListener (HidePanel);
        title.text = LanguageManager.GetWordByChinese("获得奖励");
        okText.text = LanguageManager.GetWordByChinese("确定");
    }

    /// <summary>
    /// 进入
    /// </summary>
    public override void OnEnter () {
        if (!gameObject.activeInHierarchy) {
            gameObject.SetActive (true);
        }
        MyCanvasGroup.alpha = 1;
        MyCanvasGroup.blocksRaycasts = true;

        main.transform.localScale = Vector3.zero;

        // The main box starts at scale zero and grows to full size over 0.3 s with an overshooting
        // ease.
        LeanTween.scale (main, Vector3.one, 0.3f).setEaseOutBack ();
        // Hides the template and destroys the earlier reward rows. ShowRewarded2 runs after
        // ShowPanel, so only the new rows it creates stay visible.
        for (int i = 0; i < content.childCount; i++) {
            content.GetChild(i).gameObject.SetActive (false);
            if (content.GetChild(i).gameObject != prefab) Destroy (content.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public override void OnPause () {
        base.OnPause ();
    }

    /// <summary>
    /// 继续
    /// </summary>
    public override void OnResume () {
        base.OnResume ();
    }

    /// <summary>
    /// 退出
    /// </summary>
    public override void OnExit (System.Action onCompleted = null) {
        // Scale is set back to full before shrinking, so the exit tween always starts from full
        // size. Alpha and raycasts are cleared only when the 0.3 s tween completes.
        main.transform.localScale = Vector3.one;
        LeanTween.scale (main, Vector3.zero, 0.3f).setEaseInBack().setOnComplete(delegate(){
            MyCanvasGroup.alpha = 0;
            MyCanvasGroup.blocksRaycasts = false;
        });
    }

    public override void HidePanel () {
        AudioControler.instance.PlaySound ("ExitButton");
        // Plays the exit sound, then hides through UIManager by ThisUIPanelType.
        UIManager.Instance.HidePanel (ThisUIPanelType);
    }
}
