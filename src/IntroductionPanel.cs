/*
 * Plays a short hint sequence for the current level inside a UI panel. OnStart caches the tagged
 * player hint object and the title text. OnEnter fades the panel in and sets isShow.
 * ShowIntroductionViedo then waits, plays a sound and lets HintAnimation choose a title and a
 * coroutine from playingLevel. Each coroutine animates the shared playerHint with LeanTween and
 * calls HidePanel at the end only if isShow is still true, so a panel that is already closed is
 * not closed again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 引导界面
/// </summary>
public class IntroductionPanel : BasePanel
{
    /// <summary>
    /// OnEnter reassigns this, and HidePanel passes it to UIManager to close this panel.
    /// </summary>
    public UIPanelType ThisUIPanelType = UIPanelType.IntroductionPanel;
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

    //UI
    public bool isShow;
    /// <summary>
    /// OnStart finds this by tag, and every level coroutine tweens it, so OnStart must run before
    /// ShowIntroductionViedo.
    /// </summary>
    private GameObject playerHint;
    private Text titleText;
    /// <summary>
    /// 显示引导界面
    /// </summary>
	public void ShowIntroductionViedo()
    {
        // Runs as a coroutine: the first hint sound plays after 0.4 s, and HintAnimation starts
        // 0.5 s after this call.
        StartCoroutine(IEShowIntroductionViedo());
    }

    private IEnumerator IEShowIntroductionViedo()
    {
        yield return new WaitForSeconds(0.4f);
        AudioControler.instance.PlaySound("HintSound1");
        yield return new WaitForSeconds(0.1f);
        HintAnimation();
    }

    
    /// <summary>
    /// Each branch sets the localized title and starts one coroutine by its method name, so
    /// renaming a coroutine breaks the call only at runtime. A level with no branch gets no new
    /// title and no coroutine, so nothing here calls HidePanel for it.
    /// </summary>
    private void HintAnimation()
    {
        if(LevelController.instance.playingLevel == 1)
        {
            titleText.text = LanguageManager.GetWordByChinese("新天气:多云");
            StartCoroutine("HintAnimationLevel1");
        }
        if(LevelController.instance.playingLevel == 2)
        {
            // Level 2 shows the countdown hint and starts its timer; the level 3 branch hides it
            // again.
            transform.Find("HintBg4/TimeHint").gameObject.SetActive(true);
            transform.Find("HintBg4/TimeHint").GetComponent<TimeHint>().isStartTime = true;
            titleText.text = LanguageManager.GetWordByChinese("新天气:雨天");
            StartCoroutine("HintAnimationLevel2");
        }
        if (LevelController.instance.playingLevel == 3)
        {
            titleText.text = LanguageManager.GetWordByChinese("新天气:晴天");
            transform.Find("HintBg4/SunImage").gameObject.SetActive(true);
            LeanTween.alpha(transform.Find("HintBg4/SunImage").GetComponent<RectTransform>(), 1.0f, 1.5f);
            transform.Find("HintBg4/TimeHint").gameObject.SetActive(false);
            StartCoroutine("HintAnimationLevel3");
        }
        if (LevelController.instance.playingLevel == 4)
        {
            titleText.text = LanguageManager.GetWordByChinese("新的荷叶");
            StartCoroutine("HintAnimationLevel4");
        }
        if (LevelController.instance.playingLevel == 5)
        {
            titleText.text = LanguageManager.GetWordByChinese("新的荷叶");
            StartCoroutine("HintAnimationLevel5");
        }
        if (LevelController.instance.playingLevel == 14)
        {
            titleText.text = LanguageManager.GetWordByChinese("新的荷叶");
            StartCoroutine("HintAnimationLevel14");
        }
        if (LevelController.instance.playingLevel == 15)
        {
            titleText.text = LanguageManager.GetWordByChinese("新的荷叶");
            StartCoroutine("HintAnimationLevel15");
        }
        if (LevelController.instance.playingLevel == 19)
        {
            titleText.text = LanguageManager.GetWordByChinese("新的荷叶");
            StartCoroutine("HintAnimationLevel23");
        }
    }

    /// <summary>
    /// The three waits add up to 4 s before the panel closes.
    /// </summary>
    private IEnumerator HintAnimationLevel1()
    {
        yield return new WaitForSeconds(1.0f);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(2.5f);
        if (isShow)
            HidePanel();
    }

    private IEnumerator HintAnimationLevel2()
    {
        yield return new WaitForSeconds(1.0f);
        // The move takes 4 s and the wait is just as long, so the shrink below starts when the
        // move ends.
        LeanTween.moveLocal(playerHint, new Vector3(2.88f, -0.45f, 0.0f), 4.0f);
        yield return new WaitForSeconds(4.0f);
        // Shrinks to 0.2 scale in 0.5 s, then fades out in 0.3 s. The sound 0.4 s later is skipped
        // if the panel closed in the meantime. The panel closes 8.4 s after the coroutine starts
        // (1 + 4 + 0.4 + 0.5 + 2.5).
        LeanTween.scale(playerHint.gameObject, Vector3.one * 0.2f, 0.5f).setOnComplete(()=>
        {
            LeanTween.alpha(playerHint.gameObject, 0.0f, 0.3f);
        }); 
        LeanTween.scale(GameObject.Find("AllHintLevel/HintLevel2/LotusLeaf/荷叶Finish/水"), Vector3.one * 0.9f, 0.8f);
        yield return new WaitForSeconds(0.4f);
        if(isShow)
        AudioControler.instance.PlaySound("HintSound2");
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(2.5f);
        if (isShow)
            HidePanel();
    }

    private IEnumerator HintAnimationLevel3()
    {
        yield return new WaitForSeconds(1.0f);
        // Shrinks over 6 s while the code waits the same 6 s. Then the hint fades, the level 3
        // message fades in through its CanvasGroup, and the panel closes 10 s after the start.
        LeanTween.scale(playerHint, Vector3.one * 0.2f, 6.0f);
        yield return new WaitForSeconds(6.0f);
        LeanTween.alpha(playerHint, 0.0f, 0.3f);
        if (isShow)
            AudioControler.instance.PlaySound("通关失败");
        yield return new WaitForSeconds(0.5f);
        AllHintLevel.instance.GetHintLevel(3).Find("HintLevel3Canvas/Main/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("蒸发掉了，这天儿也太热了..");
        LeanTween.alphaCanvas(AllHintLevel.instance.GetHintLevel(3).Find("HintLevel3Canvas/Main").gameObject.GetComponent<CanvasGroup>(), 1, 0.5f);
        yield return new WaitForSeconds(2.5f);
        if (isShow)
            HidePanel();
    }

    private IEnumerator HintAnimationLevel4()
    {
        yield return new WaitForSeconds(1.0f);
        // Moves to local x -2.6 in 1 s and waits 5 s, then moves to 4.0 over 5 s; the 6.5 s wait
        // closes the panel 1.5 s after that move ends.
        LeanTween.moveLocalX(playerHint, -2.6f, 1.0f);
        yield return new WaitForSeconds(5.0f);
        LeanTween.moveLocalX(playerHint, 4.0f, 5.0f).setOnComplete(()=> {
            if(isShow)
                AudioControler.instance.PlaySound("HintSound2");
        });
        yield return new WaitForSeconds(6.5f);
        if (isShow)
            HidePanel();
    }

    private IEnumerator HintAnimationLevel5()
    {
        yield return new WaitForSeconds(1.0f);
        LeanTween.moveLocalX(playerHint, -2.6f, 1.0f);
        yield return new WaitForSeconds(3.0f);
        LeanTween.moveLocalX(playerHint, -1.6f, 0.5f).setOnComplete(()=> {
            // Once the move ends, the hint is parented to a leaf, so the next moveLocalX is
            // measured in the leaf's local space. The 0.5 s wait matches the tween, and the code
            // parents the hint back to the level root before the last move.
            playerHint.transform.SetParent(GameObject.Find("AllHintLevel/HintLevel5/LotusLeaf/荷叶6").transform);
        });
        yield return new WaitForSeconds(0.5f);
        LeanTween.moveLocalX(playerHint, 2.0f, 2.0f);
        yield return new WaitForSeconds(2.0f);
        playerHint.transform.SetParent(GameObject.Find("AllHintLevel/HintLevel5").transform); 
        LeanTween.moveLocalX(playerHint, 4.0f, 2.0f).setOnComplete(() => {
            if (isShow)
                AudioControler.instance.PlaySound("HintSound2");
        });
        yield return new WaitForSeconds(3.5f);
        if (isShow)
            HidePanel();
    }

    private IEnumerator HintAnimationLevel14()
    {
        // Sinks the leaf at once and closes the panel 5 s later; level 14 animates nothing else.
        GameObject.Find("AllHintLevel/HintLevel14/LotusLeaf/荷叶6").GetComponent<LeafSink>().Sink();
        yield return new WaitForSeconds(5.0f);
        if (isShow)
            HidePanel();
    }

    private IEnumerator HintAnimationLevel15()
    {
        yield return new WaitForSeconds(1.0f);
        LeanTween.moveLocalX(playerHint, -2.35f, 1.7f);
        yield return new WaitForSeconds(1.7f);
        // The leaf sinks only once the hint has reached it (1.7 s move, 1.7 s wait). The 7.52 s
        // wait closes the panel after the 3.2 s move and its sound.
        GameObject.Find("AllHintLevel/HintLevel15/LotusLeaf/荷叶6").GetComponent<LeafSink>().Sink();
        LeanTween.moveLocalX(playerHint, 1.9f, 3.2f).setOnComplete(() => {
            if (isShow)
                AudioControler.instance.PlaySound("HintSound2");
        });
        yield return new WaitForSeconds(7.52f);
        if (isShow)
            HidePanel();
    }

    /// <summary>
    /// HintAnimation starts this for playingLevel 19. The hint moves and shrinks together over 7 s,
    /// and a dialogue starts if the panel is still shown. The coroutine then waits until Talk
    /// reports endTalk and closes the panel 1.5 s later.
    /// </summary>
    private IEnumerator HintAnimationLevel23()
    {
        yield return new WaitForSeconds(1.0f);
        LeanTween.moveLocal(playerHint, new Vector3(4.61f, -0.32f, 0.0f), 7.0f);
        LeanTween.scale(playerHint, Vector3.one * 0.15f, 7.0f);
        yield return new WaitForSeconds(7.0f);
        AudioControler.instance.PlaySound("HintSound2");
        if (isShow)
            Talk.instance.SetText();
        yield return new WaitUntil(() => Talk.instance.endTalk);
        yield return new WaitForSeconds(1.5f);
        if (isShow)
            HidePanel();
    }

    #region override methods
    /// <summary>
    /// Caches playerHint and titleText, which HintAnimation and every level coroutine use, and
    /// fills the skip and countdown labels.
    /// </summary>
    public override void OnStart()
    {
        playerHint = GameObject.FindWithTag("playerHint");
        titleText = transform.Find("HintBg4/Title").GetComponent<Text>();
        transform.Find("HintBg4/Skip/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("跳过");
        transform.Find("HintBg4/TimeHint/Main/Text2").GetComponent<Text>().text = LanguageManager.GetWordByChinese("倒计时");
    }
    /// <summary>
    /// Activates the panel if needed and fades it from alpha 0 to 1 over 0.3 s. Blocking raycasts
    /// keeps clicks from passing through. Setting isShow lets the coroutines close the panel and
    /// play their sounds.
    /// </summary>
    public override void OnEnter()
    {
        ThisUIPanelType = UIPanelType.IntroductionPanel;
        _thisWindowsType = WindowsType.NonParentPause;
        if (this.gameObject.activeInHierarchy == false)
        {
            this.gameObject.SetActive(true);
        }
        MyCanvasGroup.alpha = 0;
        LeanTween.alphaCanvas(MyCanvasGroup,1, 0.3f);
        MyCanvasGroup.blocksRaycasts = true;
        isShow = true;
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
        base.OnExit(onCompleted);
    }
    /// <summary>
    /// Clearing isShow makes pending coroutines skip their sounds and their own HidePanel call.
    /// Movement and the level timer restart only if LevelController is not paused; if it is, they
    /// stay stopped here.
    /// </summary>
    public override void HidePanel()
    {
        UIManager.Instance.HidePanel(ThisUIPanelType, null);
        isShow = false;
        AudioControler.instance.PlaySound("ExitButton");
        if (LevelController.instance.isPause == false)
        {
            LevelController.instance.CanMove = true;
            LeftTimeController.instance.StartTime();
        }
    }
    #endregion
}
