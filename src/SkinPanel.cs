using System;
using UnityEngine;

/// <summary>
/// 皮肤界面：6个皮肤槽（Main/Skins/1..6，带 CircleOrNo）和两种拖尾（Main/TuoWei/1 普通，2 彩虹）。
/// Each slot and trail has a "Use" child shown on the one being worn.
/// </summary>
public class SkinPanel : BasePanel
{
    public static SkinPanel instance;
    public UIPanelType ThisUIPanelType = UIPanelType.SkinPanel;
    /// <summary>
    /// Set by CloseIntroduction while the intro covers the panel; no choice is taken meanwhile.
    /// </summary>
    public bool isGuiding;

    private CanvasGroup myCanvasGroup;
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

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Slot i (1-based) shows skin status i - 1, and CurrentSkinUse is 1-based as well.
    /// </summary>
    void Refersh()
    {
        for (int i = 1; i <= 6; i++)
        {
            transform.Find("Main/Skins/" + i).GetComponent<CircleOrNo>().SetIndex(i);
            transform.Find("Main/Skins/" + i + "/Use").gameObject.SetActive(i == GameTemp.instance.CurrentSkinUse);
        }
        for (int i = 1; i <= 2; i++)
        {
            transform.Find("Main/TuoWei/" + i + "/Use").gameObject.SetActive(i == GameTemp.instance.CurrentTuoWeiUse);
        }
    }

    /// <summary>
    /// 穿上皮肤：只能穿已拥有的皮肤
    /// </summary>
    public void OnSkinButtonClick(int index)
    {
        if (isGuiding)
            return;
        AudioControler.instance.PlaySound("UI点击1");
        if (GameTemp.instance.GetSkinStatus(index - 1) == 1)
        {
            GameTemp.instance.CurrentSkinUse = index;
            Refersh();
        }
    }

    /// <summary>
    /// 选择拖尾：1 普通，2 彩虹（购买后才能用）
    /// </summary>
    public void OnTuoWeiButtonClick(int index)
    {
        if (isGuiding)
            return;
        AudioControler.instance.PlaySound("UI点击1");
        if (index == 1 || (index == 2 && GameTemp.instance.CaiHongTuoWeiBuy == 1))
        {
            GameTemp.instance.CurrentTuoWeiUse = index;
            Refersh();
        }
    }

    public void OnCloseButtonClick()
    {
        AudioControler.instance.PlaySound("ExitButton");
        HidePanel();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        ThisUIPanelType = UIPanelType.SkinPanel;
        transform.SetAsLastSibling();
        Refersh();
    }

    public override void HidePanel()
    {
        UIManager.Instance.HidePanel(ThisUIPanelType, null);
    }
}
