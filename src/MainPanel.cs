/*
 * Runs the in-level HUD: it shows the day title, starts the camera's opening animation and passes
 * the camera's finish to listeners through a static event. It also opens other panels by name and
 * runs the light skill. OnPause hides the HUD and pauses the level; OnResume fades the HUD back
 * in, resumes the level and refreshes the badge and the light count.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



public class MainPanel : BasePanel
{
    //当前界面类型
    public UIPanelType ThisUIPanelType;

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

    public Score score;
    public LeftTimeController leftTimeController;

    /// <summary>
    /// This event is static, so every MainPanel shares the same subscribers, and they stay attached
    /// unless they remove themselves.
    /// </summary>
    public static Action OnCameraFinishedAnimation;
    public GameObject Skill1Button;
    public GameObject Skill2Button;
    public Image SkillButtonFilledImage;


    void Start()
    {
        transform.Find("IconPanel/ShopButton/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("商城");
        StartCoroutine(BeginAnimation());
        RefershSkinButtonHint();
    }

    private void RefershSkinButtonHint()
    {
        // The badge shows only while the stored flag is 0, and the flag is set to 1 right away. So
        // the badge appears on the first call ever, and the next call, such as from OnResume,
        // hides it.
        if(PlayerPrefs.GetInt("SkinButtonNewHint", 0) == 0)
        {
            transform.Find("IconPanel/SkinButton/Message").gameObject.SetActive(true);
            PlayerPrefs.SetInt("SkinButtonNewHint", 1);
            PlayerPrefs.Save();
        }
        else
        {
            transform.Find("IconPanel/SkinButton/Message").gameObject.SetActive(false);
        }
    }

    private System.Collections.IEnumerator BeginAnimation()
    {
        Transform levelName = transform.Find("Main/LevelName");
        // Shows the day number for 1.5 s, then fades it out over 1 s while the camera animation
        // starts at the same moment.
        levelName.GetComponent<Text>().text = LanguageManager.GetWordByChinese("第" + LevelController.instance.playingLevel + "天");
        yield return new WaitForSeconds(1.5f);
        LeanTween.alpha(levelName.GetComponent<RectTransform>(), 0, 1.0f);
        Camera.main.GetComponent<CameraFollow2>().ShowBeginAnimation();
    }

    public void OnCameraFinishBeginAnimation()
    {
        if(OnCameraFinishedAnimation != null)
        {
            OnCameraFinishedAnimation();
        }
    }

    #region 面板切换
    public void OnPushPanel(string panelType)
    {
        AudioControler.instance.PlaySound("UI点击1");
        // The button passes the panel's UIPanelType member name as a string.
        UIManager.Instance.ShowPanel(GameTools.GetEnumByStr<UIPanelType>(panelType));
    }
    #endregion

    #region 技能相关
    public void OnSkill2ButtonClick()
    {
        // Each use spends one light coin; with none left, this opens the shop on the light goods
        // instead.
        if(GameTemp.instance.LightCoin >= 1)
        {
            GameTemp.instance.AddLightCoin(-1);
            StartCoroutine(ShowLight());
            RefershSkill2Text();
            TDGAItem.OnUse("光亮道具", 1);
            Debug.Log("发送OnUse埋点：光亮道具");
        }
        else
        {
            ShopPanel shopPanel = UIManager.Instance.ShowPanel(UIPanelType.ShopPanel)as ShopPanel;
            shopPanel.ShowHandsByGoodType(GoodType.light);
        }
    }

    private System.Collections.IEnumerator ShowLight()
    {
        // The fill starts at 1 and drops by 0.2 per unpaused second, so it empties just as the 5 s
        // timer ends. Paused frames advance neither value, and the button stays disabled until
        // then.
        LevelController.instance.OnPlayerLightUse();
        SkillButtonFilledImage.fillAmount = 1;
        Skill2Button.GetComponent<Button>().interactable = false;
        float timer = 0;
        while(true)
        {
            if (LevelController.instance.isPause)
            {
                yield return new WaitForEndOfFrame();
                continue;
            }
            timer += Time.deltaTime;
            SkillButtonFilledImage.fillAmount -= Time.deltaTime * 0.2f;
            if (timer >= 5)
            {
                LevelController.instance.OnPlayerLightClose();
                Skill2Button.GetComponent<Button>().interactable = true;
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public void RefershSkill2Text()
    {
        Skill2Button.transform.Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("拥有") + ":" + GameTemp.instance.LightCoin;
    }

    public void EndSkill1Cold()
    {
        Skill1Button.GetComponent<SkillImage>().EndSkillCold();
    }

    #endregion

    #region override methods
    public override void OnEnter()
    {
        base.OnEnter();
        ThisUIPanelType = UIPanelType.MainPanel;
        RefershSkill2Text();
    }
    public override void OnPause()
    {
        base.OnPause();
        MyCanvasGroup.alpha = 0;
        // Pausing the HUD also pauses the level, and OnResume undoes both.
        LevelController.instance.GamePause();
    }

    public override void OnResume()
    {
        base.OnResume();
        LeanTween.alphaCanvas(MyCanvasGroup,1, 0.3f);
        LevelController.instance.GameResume();
        RefershSkinButtonHint();
        RefershSkill2Text();
    }
    public override void OnExit(System.Action onCompleted = null)
    {
        base.OnExit(onCompleted);
    }
    public override void HidePanel()
    {
        UIManager.Instance.HidePanel(ThisUIPanelType, null);
    }
    #endregion
}
