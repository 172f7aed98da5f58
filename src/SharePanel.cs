/*
 * Share panel that fits its Main child to wide screens and opens a store page when its button is
 * tapped. Otherwise it relies on BasePanel's fade-in and fade-out, using a cached CanvasGroup.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SharePanel : BasePanel
{
    #region 成员变量
    /// <summary>
    /// 当前UI界面类型
    /// </summary>
    public UIPanelType ThisUIPanelType = UIPanelType.SharePanel;
    private CanvasGroup myCanvasGroup;
    #endregion

    #region 生命周期方法

    /// <summary>
    /// 生命周期方法
    /// </summary>
    void Start()
    {
        const float defaultRatio = 1280.0f / 720.0f; // or // 1.77777f (= 16/9)
        float windowaspect = (float)Screen.width / Screen.height;
        // Screens wider than 1280:720 scale Main down by defaultRatio / windowaspect; a 2:1 screen
        // gets about 0.89.
        if (windowaspect > defaultRatio)
        {
            transform.Find("Main").localScale = Vector3.one * 1.0f / (windowaspect / defaultRatio);
        }
    }

    /// <summary>
    /// 去TapTap游戏界面
    /// </summary>
    public void OnTapTapButtonClick()
    {
        AudioControler.instance.PlaySound("UI点击1");
        Application.OpenURL("https://www.taptap.com/app/YOUR_APP_ID");
    }

    public override void OnEnter()
    {
        base.OnEnter();
        ThisUIPanelType = UIPanelType.SharePanel;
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
        // Closes through UIManager using this panel's type, which OnEnter resets to SharePanel.
        UIManager.Instance.HidePanel(ThisUIPanelType);
    }

    public override CanvasGroup MyCanvasGroup
    {
        get
        {
            // Looked up once and cached for BasePanel's fade code.
            if (myCanvasGroup == null)
            {
                myCanvasGroup = gameObject.GetComponent<CanvasGroup>();
            }
            return myCanvasGroup;
        }
    }
    #endregion
}
