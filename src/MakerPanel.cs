/*
 * Shows an informational panel inside the UIManager panel stack. On Start it shrinks the Main
 * child on screens wider than 16:9 and fills its Content text with a localized message. A button
 * handler opens an external store page. The lifecycle overrides forward to BasePanel, and
 * HidePanel closes the panel through UIManager using this panel's own type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MakerPanel : BasePanel
{
    public UIPanelType ThisUIPanelType = UIPanelType.MakerPanel;
    /// <summary>
    /// The CanvasGroup is looked up on first access and then cached. The base class can therefore
    /// read it before Start has run on this panel.
    /// </summary>
    public override CanvasGroup MyCanvasGroup
    {
        get
        {
            if (myCanvasGroup == null)
                myCanvasGroup = transform.GetComponent<CanvasGroup>();
            return myCanvasGroup;
        }
    }
    private CanvasGroup myCanvasGroup;

    IEnumerator TextAnimation()
    {
        while (true)
        {
            LeanTween.alpha(transform.Find("Logo").GetComponent<RectTransform>(), 1, 0.3f);

            yield return new WaitForSeconds(3);

            LeanTween.alpha(transform.Find("Logo").GetComponent<RectTransform>(), 0, 1.5f);

            yield return new WaitForSeconds(1.5f);

            for (int i = 0; i < 5; i++)
            {
                LeanTween.alphaText(transform.Find("Text" + (i + 1)).GetComponent<RectTransform>(), 1, 1.5f);

                yield return new WaitForSeconds(1.5f);
            }

            yield return new WaitForSeconds(1.5f);

            for (int i = 0; i < 5; i++)
            {
                LeanTween.alphaText(transform.Find("Text" + (i + 1)).GetComponent<RectTransform>(), 0, 0.3f);
            }

            yield return new WaitForSeconds(0.3f);
        }
    }

    void Start()
    {
        // The design ratio is 16/9. Only wider screens are scaled. For example, 2436x1125 gives
        // 2.165, and 2.165 / 1.778 ≈ 1.218, so Main is scaled by about 0.821. Screens at 16:9 or
        // narrower keep the prefab's scale.
        float designRatio = 1.7777778f;
        float currentRatio = (float)Screen.width / Screen.height;
        if (currentRatio > designRatio)
        {
            transform.Find("Main").localScale = Vector3.one * 1.0f / (currentRatio / designRatio);
        }
        // The Chinese source sentence is the lookup key that LanguageManager.GetWordByChinese
        // translates into the current language.
        transform.Find("Main/Content").GetComponent<Text>().text = LanguageManager.GetWordByChinese("非常感谢体验《荷露》，这是一款中国风的重力游戏；轻松的游戏风格，搭配细腻的操作手感，为大家带来不一样的全新感受。同时希望得到您宝贵的意见，我们会不断的努力，为玩家奉献最好的游戏作品！");
    }

    public void OnTapTapButtonClick()
    {
        // The click sound is started before the URL opens, so it plays before the app may lose
        // focus.
        AudioControler.instance.PlaySound("UI点击1");
        Application.OpenURL("https://www.taptap.com/app/59784");
    }

    #region 窗体打开、暂停、继续、关闭  
    /// <summary>
    /// 进入页面
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();       

        // The type is reassigned on every entry, so HidePanel always asks UIManager to close the
        // MakerPanel entry whatever the serialized field holds.
        ThisUIPanelType = UIPanelType.MakerPanel;
    }
    /// <summary>  
    /// 页面暂停  
    /// </summary>  
    public override void OnPause()
    {
        base.OnPause();        
    }
    /// <summary>  
    /// 页面继续  
    /// </summary>  
    public override void OnResume()
    {
        base.OnResume();       
    }
    /// <summary>
    /// 离开页面
    /// </summary>
    public override void OnExit(System.Action onCompleted = null)
    {
        base.OnExit(onCompleted);       
    }

    /// <summary>
    /// 返回菜单页面
    /// </summary>
    public override void HidePanel()
    {
        // The click sound plays first, then UIManager hides this panel type with no completion
        // callback.
        AudioControler.instance.PlaySound("UI点击1");
        UIManager.Instance.HidePanel(ThisUIPanelType, null);
    }
    #endregion
}
