/*
 * Tabbed achievement window managed by UIManager as a BasePanel. Init wires each tab button in
 * lisBiaoQian to the content area at the same index in lisArea and the label at the same index in
 * lisBiaoQianText. On the first call it selects the first tab; on later calls it only refreshes
 * the current area's EveryAchievementScrollView. Each Init also recomputes the red-dot image on
 * every tab from AchievementController's progress data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementPanel : BasePanel
{
    private CanvasGroup myCanvasGroup;
    /// <summary>
    /// Holds its default value until OnEnter sets it to ParentPause.
    /// </summary>
    private WindowsType _thisWindowsType;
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

    public UIPanelType ThisUIPanelType = UIPanelType.AchievementPanel;

    /// <summary>
    /// Guards the one-time sprite loading and listener setup in Init.
    /// </summary>
    private bool isInit;

    public AchievementPanel()
    {
        ThisUIPanelType = UIPanelType.AchievementPanel;
    }

    public List<Button> lisBiaoQian = new List<Button>();  // 显示的按钮
    public List<GameObject> lisArea = new List<GameObject>(); //显示的内容区域

    private Sprite xuanzhong;
    private Sprite weixuanzhong;

    private int currentShow;//当前展示的区域索引
   
    /// <summary>
    /// Chinese keys passed to LanguageManager. Their order must match the tab buttons, so more than
    /// four buttons would index past this list.
    /// </summary>
    List<string> lisBiaoQianText = new List<string>() { "关卡", "皮肤", "复活", "分享" };   // 区域文本


    private void Start()
    {
        // 16:9 as width over height. A wider screen scales Main down by the ratio: 2340x1080 gives
        // 2.1667 / 1.7778 ≈ 1.219, so a scale of about 0.82.
        var targetAspect = 1.7777778f;
        var winHW = (float)Screen.width / Screen.height;
        if (winHW > targetAspect)
        {
            transform.Find("Main").localScale = Vector3.one * 1 / (winHW / targetAspect);

        }
    }

    public void Init()
    {
        if (!isInit)
        {
            SetBiaoQianStatus();
            OnBiaoQianClick(0);
            isInit = true;
        }
        else
        {
            RefershAreaByID(currentShow);
        }

        RefershHongDian();
    }
    private void SetBiaoQianStatus()
    {
        xuanzhong = GameTools.GetResourcesImage("Image/Achievement/xuanzhong");
        weixuanzhong = GameTools.GetResourcesImage("Image/Achievement/weixuanzhong");

        for (var i = 0; i < lisBiaoQian.Count; i++)
        {
            // Clearing first keeps repeated calls from stacking duplicate handlers.
            lisBiaoQian[i].onClick.RemoveAllListeners();
            // A per-iteration copy is needed because a lambda capturing the for-loop variable
            // would see its final value.
            var index = i;
            lisBiaoQian[i].onClick.AddListener(() =>
            {
                OnBiaoQianClick(index);
            });

            lisBiaoQian[i].transform.Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese(lisBiaoQianText[i]);

            if (LanguageManager.currentSystemLanguage == SystemLanguage.English)
            {
                lisBiaoQian[i].transform.Find("Text").GetComponent<Text>().fontSize = 20;

            }
            else
            {
                lisBiaoQian[i].transform.Find("Text").GetComponent<Text>().fontSize = 28;
            }
        }

    }

    /// <summary>
    /// Records the tab, refreshes its scroll view and sets the title from the tab label. It then
    /// swaps the sprites and leaves only the matching area active.
    /// </summary>
    private void OnBiaoQianClick(int index)
    {
        currentShow = index;
        RefershAreaByID(currentShow);
        transform.Find("Main/Title").GetComponent<Text>().text = LanguageManager.GetWordByChinese(lisBiaoQianText[index]);

        for (var i = 0; i < lisBiaoQian.Count; i++)
        {
            if (i == index)
            {
                lisBiaoQian[i].GetComponent<Image>().sprite = xuanzhong;
                lisArea[i].SetActive(true);
            }
            else
            {
                lisBiaoQian[i].GetComponent<Image>().sprite = weixuanzhong;
                lisArea[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// 刷新当前索引的滚动区域
    /// </summary>
    /// <param name="id"></param>
    public void RefershAreaByID(int id)
    {
        lisArea[id].GetComponent<EveryAchievementScrollView>().Refersh();
    }

    /// <summary>
    /// 刷新所有的小红点
    /// </summary>
    public void RefershHongDian()
    {
        for (var i = 0; i < lisBiaoQian.Count; i++)
        {
            // Tab i maps to the AchievementType member with id i. That member's name is used as a
            // dictionary key, so it must equal the achievementType strings in the config.
            if (AchievementController.JudgeShowHongDian(GameTools.GetEnumById<AchievementType>(i).ToString()))
            {
                lisBiaoQian[i].transform.Find("Image").gameObject.SetActive(true);
            }
            else
            {
                lisBiaoQian[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 开启函数
    /// </summary>
    public override void OnStart()
    {

    }
    /// <summary>
    /// 进入函数
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
        ThisUIPanelType = UIPanelType.AchievementPanel;
        // Only from here on does thisWindowsType report ParentPause.
        _thisWindowsType = WindowsType.ParentPause;
    }
    /// <summary>
    /// 暂停函数
    /// </summary>
    public override void OnPause()
    {
        base.OnPause();
    }
    /// <summary>
    /// 复原函数
    /// </summary>
    public override void OnResume()
    {
        base.OnResume();
    }
    /// <summary>
    /// 离开函数
    /// </summary>
    public override void OnExit(Action onCompleted = null)
    {
        base.OnExit(onCompleted);
    }
    /// <summary>
    /// 隐藏函数
    /// </summary>
    public override void HidePanel()
    {
        // Closes through UIManager using the panel's own type rather than deactivating itself,
        // then plays the exit sound.
        UIManager.Instance.HidePanel(ThisUIPanelType, null);
        AudioControler.instance.PlaySound("ExitButton");
    }
}
