/*
 * Decides whether to show the introduction panel when the opening camera animation ends. It
 * registers with UIController for its lifetime and listens to MainPanel.OnCameraFinishedAnimation
 * only while enabled. If no hint is shown and the level is not paused, movement is enabled and the
 * level timer starts.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using DG.Tweening;

//负责介绍界面的控制，同时负责首次开始时的部分操作限定
//之后主要靠这个介绍界面
public class IntroductionController : BaseController
{
    public override UIControllerType ThisControllerType
    {
        get
        {
            return UIControllerType.IntroductionController;
        }
    }

    public override void Awake()
    {
        UIController.instance.RegisterController(this);
    }


    public override void OnDestroy()
    {
        UIController.instance.UnRegisterController(this);
    }

    private void OnEnable()
    {
        MainPanel.OnCameraFinishedAnimation += OnCameraFinishBeginAnimation;
    }

    private void OnDisable()
    {
        MainPanel.OnCameraFinishedAnimation -= OnCameraFinishBeginAnimation;
    }
     
    private List<int> lisHintLevelArray;
    public IntroductionController()
    {
        // These levels each show a hint video once, on their first play.
        lisHintLevelArray = new List<int> { 2, 3, 4, 5, 14 };
    }

    /// <summary>
    /// 判断用户是否是第一次开始游戏，是否要展示介绍
    /// </summary>
    /// <returns></returns>

    public bool JudgeIntroductionShow()
    {
        //判断是否展示开始的3操作
        if(GameTemp.instance.LevelHintShouShi==0)
        {
            // The control hint shows only while LevelHintShouShi is 0, and this branch sets it to
            // 1, so it appears once. Movement is turned off here.
            UIManager.Instance.ShowPanel(UIPanelType.IntroductionPanel);
            GameObject go = UIManager.Instance.GetPanelGameObject(UIPanelType.IntroductionPanel);
            go.transform.Find("HintShouShi").gameObject.SetActive(true);
            
            go.transform.Find("HintShouShi/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("操作说明：平放手机用重力控制");
            go.transform.Find("HintShouShi/Button/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("下一步");
            GameTemp.instance.LevelHintShouShi = 1;
            LevelController.instance.CanMove = false;
            return true;
        }
        //判断关卡中是否展示
        int key = LevelController.instance.playingLevel;
        // Level hints are tracked per level in PlayerPrefs, for example LevelHint14 for level 14.
        if (lisHintLevelArray.Contains(key))
        {
            if(PlayerPrefs.GetInt("LevelHint"+key,0)==0)
            {
                
                IntroductionPanel panel = (IntroductionPanel)UIManager.Instance.ShowPanel(UIPanelType.IntroductionPanel);
                GameObject go = UIManager.Instance.GetPanelGameObject(UIPanelType.IntroductionPanel);
                go.transform.Find("HintBg4").gameObject.SetActive(true);
                // The hint is marked as shown when it is displayed, so it does not return for that
                // level even if the video is closed early.
                PlayerPrefs.SetInt("LevelHint" + key, 1);

                panel.ShowIntroductionViedo();

                // This branch leaves CanMove unchanged, but returning true keeps
                // OnCameraFinishBeginAnimation from enabling movement and starting the timer.
                return true;
            }
        }

        return false;
         
    }

    private void OnCameraFinishBeginAnimation()
    { 
        Debug.Log(GetType() + ":触发OnCameraFinishedAnimation事件!");
        if (JudgeIntroductionShow() == false && LevelController.instance.isPause == false)
        {
            LevelController.instance.CanMove = true;
            LeftTimeController.instance.StartTime();
        }
    }

    public override void RegisterPanel(GameObject go)
    {
        
    }
}
