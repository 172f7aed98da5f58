/*
 * Lists gift packs as cards cloned from a template. The first RefershPanel creates one
 * EveryGiftPrefab per gift config under content, and every refresh then calls Refersh on each
 * card. Start shrinks the main area on screens wider than 16:9, as the shop panel does.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Object = UnityEngine.Object;
using System;

public class GiftPanel : BasePanel
{
    public UIPanelType ThisUIPanelType = UIPanelType.GiftPanel;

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

    private WindowsType _thisWindowsType;
    public override WindowsType thisWindowsType
    {
        get
        {
            return _thisWindowsType;
        }
    }
    private bool isInit = false;
    /// <summary>
    /// content must be assigned and must hold a child named prefab, which is the card template.
    /// </summary>
    public Transform content;
    GameObject prefab; 
    public List<EveryGiftPrefab> lisGiftPrefab = new List<EveryGiftPrefab>();
    private void Start()
    {
        float targetAspect = 1920.0f / 1080.0f;//这个是目标的分辨率平台  
        float windowAspect = Screen.width * 1.0f / Screen.height;
        if (windowAspect > targetAspect)
        {
            transform.Find("Main").localScale = Vector3.one * 1 / (windowAspect / targetAspect);
        }


    }
    void InitThisPanel()
    {
        prefab = content.Find("prefab").gameObject;
        // The template is hidden so only its clones appear. The clones start inactive and are
        // enabled after InitGiftConfig.
        prefab.SetActive(false);

        transform.Find("Main/Title").GetComponent<Text>().text = LanguageManager.GetWordByChinese("礼包");
          
        // Cards follow the config list order, so a non-Chinese language gives two cards, for packs
        // 2 and 3.
        for (int i = 0; i < GiftController.lisGiftConfig.Count;++i)
        {
            GameObject go = GameObject.Instantiate(prefab, content);
            go.GetComponent<EveryGiftPrefab>().InitGiftConfig(GiftController.lisGiftConfig[i],transform);
            lisGiftPrefab.Add(go.GetComponent<EveryGiftPrefab>());
            go.SetActive(true);
        }

        isInit = true;
    }

    public void RefershPanel()
    {
        // Cards are created once and later calls only refresh them, so the card set does not
        // follow later config changes.
        if(isInit==false)
        {
            InitThisPanel();
        }
        for (int i = 0; i < lisGiftPrefab.Count; ++i)
        {
            lisGiftPrefab[i].Refersh();
        }
    } 

    public override void OnEnter()
    {
        base.OnEnter();
        //加载界面前的初始化工作
        ThisUIPanelType = UIPanelType.GiftPanel;
        _thisWindowsType = WindowsType.ParentPause;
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
        // Plays the exit sound before UIManager hides the panel.
        AudioControler.instance.PlaySound("ExitButton");
        UIManager.Instance.HidePanel(ThisUIPanelType, null);
    }

}
