/*
 * Provides the shared enter and exit behaviour for UI panels. Entering fades the panel's
 * CanvasGroup from transparent to opaque with LeanTween and lets it take clicks. Exiting blocks
 * clicks, fades the panel out and runs a callback once the fade time has passed. Subclasses
 * override MyCanvasGroup, which returns null here, and any of the empty lifecycle hooks they need.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*********************************************
 * 功能描述：UIPanel基类
*********************************************/
public class BasePanel : MonoBehaviour {

    /// <summary>
    /// 当前界面CanvasGroup控件
    /// </summary>
    protected CanvasGroup canvasGroup;

    /// <summary>
    /// 界面显示动画时间
    /// </summary>
    float OpenAniTime = 0.35f;
    /// <summary>
    /// 界面隐藏动画时间
    /// </summary>
    float CloseAniTime = 0.35f;

    /// <summary>
    /// 当前UIPanel在整个UI体系中的类型
    /// </summary>
    public UIPanelType uiPanelType = UIPanelType.None;
    /// <summary>
    /// 当前界面类型
    /// </summary>
    WindowsType _thisWindowsType = WindowsType.ParentPause;
    /// <summary>
    /// Get当前界面的类型
    /// </summary>
    public virtual WindowsType thisWindowsType
    {
        get
        {
            return _thisWindowsType;
        }
        set
        {
            _thisWindowsType = value;
        }
    }

    public virtual CanvasGroup MyCanvasGroup
    {
        get
        {
            return null;
        }
    }

    public virtual void OnEnter()
    {
        //隐藏显示动画
        MyCanvasGroup.alpha = 0;
        LeanTween.alphaCanvas(MyCanvasGroup, 1f, OpenAniTime);
        MyCanvasGroup.blocksRaycasts = true;
    }

    public virtual void OnExit(Action onCompleted = null)
    {
        //隐藏延迟隐藏
        UIManager.Instance.StartCoroutine(C_DeactivePanel(CloseAniTime, onCompleted));
    }

    //延迟隐藏
    System.Collections.IEnumerator C_DeactivePanel(float fCloseTime, Action onCompleted = null)
    {
        // Input is blocked at once, so the panel can't be clicked while it fades out.
        MyCanvasGroup.blocksRaycasts = false;
        LeanTween.alphaCanvas(MyCanvasGroup, 0, CloseAniTime);
        // OnExit passes CloseAniTime as fCloseTime, so the callback runs once the fade has had its
        // full time.
        yield return new WaitForSeconds(fCloseTime);
        if (onCompleted != null)
            onCompleted();
    }

    /// <summary>
    /// UIManager calls this once, after the panel is created and before its first OnEnter.
    /// </summary>
    public virtual void OnStart()
    {

    }

    public virtual void OnPause()
    {

    }

    public virtual void OnResume()
    {

    }


    public virtual void HidePanel()
    {

    }

    public virtual void OnUpdateValue(params UnityEngine.UI.Text[] param)
    { }

    protected virtual void OnDestroy()
    {
    }
}
