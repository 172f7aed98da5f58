/*
 * Loads a scene asynchronously behind a progress bar. StartLoading starts the load with scene
 * activation held back. Update then raises the shown percentage by one each frame toward the
 * load's progress, and lets the scene activate only when the display reaches 100.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingPanel : BasePanel
{

    //当前界面类型
    public UIPanelType ThisUIPanelType = UIPanelType.LoadingPanel;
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
    public Image sliderFg;
    public Text sliderText;
    private AsyncOperation async;
    //作用是累积插值
    private float curProgressVaule;
    string nextLoadingString = string.Empty;


    // Use this for initialization
    void Start()
    {
        sliderText.text = "0%";
        sliderFg.fillAmount = 0;
    }

    public void StartLoading(string name)
    {
        nextLoadingString = name;
        StartCoroutine(LoadNextLevel());
    }

    IEnumerator LoadNextLevel()
    {
        async = SceneManager.LoadSceneAsync(nextLoadingString);
        // While activation is held, Unity stops progress at 0.9 until activation is allowed, which
        // is why Update treats 0.9 as done.
        async.allowSceneActivation = false;
        yield return async;
    }

    private void Update()
    {
        // There is nothing to show until StartLoading has created the operation.
        if (async == null)
        {
            return;
        }

        // For example, progress 0.45 gives a target of 45, and 0.9 or more gives 100. Because the
        // display moves one step per frame, activation comes at least 100 frames after loading
        // starts.
        int targetProgress = 0;
        if (async.progress < 0.9f)
        {
            targetProgress = (int)(async.progress * 100);
        }
        else
        {
            targetProgress = 100;
        }

        if (curProgressVaule < targetProgress)
        {
            curProgressVaule++;
        }

        sliderText.text = (int)curProgressVaule + "%";
        sliderFg.fillAmount = (int)curProgressVaule / 100f;
        if (curProgressVaule == 100)
        {
            async.allowSceneActivation = true;
            //是否允许Unity自动跳转到需要切换的场景
        }
    }

    #region override methods
    public override void OnEnter()
    {
        base.OnEnter();
        ThisUIPanelType = UIPanelType.LoadingPanel;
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
    public override void HidePanel()
    {
        UIManager.Instance.HidePanel(ThisUIPanelType, null);
    }
    #endregion
}
