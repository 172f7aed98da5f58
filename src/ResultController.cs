/*
 * Decides what happens when a level ends. PlayerLose opens the result panel in its fail state.
 * PlayerWin reports completion to analytics, keeps the best star rating, advances an achievement
 * for three-star clears of listed levels, and moves the level frontier forward. With two or more
 * stars it plays a bloom effect and shows success with a reward after a delay; with fewer stars it
 * shows success at once with no reward. Callers reach it through the static instance set in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultController : MonoBehaviour
{   
    /// <summary>
    /// The coin amount passed to ShowReward when a win of two or more stars shows its delayed
    /// result.
    /// </summary>
    public static int rewardCoinCount = 10;
    public static ResultController instance;

    public ResultController()
    {
        // Maps a level number to the achievement ID advanced by a three-star clear. Only levels 1,
        // 5, 10, 15, 20, 25, 30 and 35 are listed, so three stars on any other level adds no
        // achievement progress.
        dicAchievementCompletedId = new Dictionary<int, int>();
        dicAchievementCompletedId.Add(1, 10001);
        dicAchievementCompletedId.Add(5, 10002);
        dicAchievementCompletedId.Add(10, 10003);
        dicAchievementCompletedId.Add(15, 10004);
        dicAchievementCompletedId.Add(20, 10005);
        dicAchievementCompletedId.Add(25, 10006);
        dicAchievementCompletedId.Add(30, 10007);
        dicAchievementCompletedId.Add(35, 10008);
    }

    public static void InitResultControllerData()
    {

    }

    private Dictionary<int, int> dicAchievementCompletedId;

    void Awake()
    {
        // When more than one ResultController exists, the last one to run Awake becomes the
        // instance.
        instance = this;
    }

    public void PlayerLose(int deadReasonIndex)
    {        
        ResultPanel pnl = (ResultPanel)UIManager.Instance.ShowPanel(UIPanelType.ResultPanel);
        pnl.ShowFail(deadReasonIndex);
    }

    public void PlayerWin()
    {
        // The analytics event name uses LevelController.playingLevel, while the save logic below
        // uses GameTemp.CurrentPlayingLevel.
        TDGAMission.OnCompleted("Level_" + LevelController.instance.playingLevel);
        Debug.Log("发送OnCompleted埋点：" + "Level_" + LevelController.instance.playingLevel);
        //赢了游戏存储游戏关卡及星级信息
        int currentPlayingLevel = GameTemp.instance.CurrentPlayingLevel;
        LevelData levelData = GameTemp.instance.GetLevelDataByLevelID(currentPlayingLevel);
        int judgeStar = Score.instance.JudgeStar();
        // Stars never go down. A stored 2 with a new 1 stays 2, and a stored 1 with a new 3 is
        // saved as 3.
        if (levelData.star < judgeStar)
        {
            levelData.star = judgeStar;
            GameTemp.instance.SetLevelDataByLevelID(currentPlayingLevel, levelData);
        }

        //如果是通关返回的是3星，对应成就加1
        if (judgeStar == 3)
        {
            if (dicAchievementCompletedId.ContainsKey(currentPlayingLevel))
            {                
                AchievementController.AddProgressByCompletedID(dicAchievementCompletedId[currentPlayingLevel], 1);
            }            
        }

        // All three conditions must hold: the played level is the current frontier, at least 2
        // stars were earned, and the level index is at most the config count minus 1. For example,
        // with 40 configs and a frontier of 12, a two-star clear of 12 reports level 12, calls
        // SetLevelTuiYi(12) and sets CurrentLevel to 13. Replaying level 5 changes nothing.
        if (currentPlayingLevel == GameTemp.instance.CurrentLevel && judgeStar >= 2 && currentPlayingLevel <= LevelConfigController.lisLevelConfig.Count - 1)
        {
            GameController.instance.tdgaManager.SetTDGALevel(GameTemp.instance.CurrentLevel);
            Debug.Log("发送SetLevel埋点：" + GameTemp.instance.CurrentLevel);
            LevelUnLockDataController.instance.SetLevelTuiYi(currentPlayingLevel);
            GameTemp.instance.CurrentLevel++;
        }

        if (judgeStar >= 2)
        {
            // The selection moves to the next level but is capped at openLevel. For example,
            // winning level 20 with openLevel 20 keeps the selection at 20.
            GameTemp.instance.CurrentPlayingLevel = currentPlayingLevel + 1;
            if (GameTemp.instance.CurrentPlayingLevel > GameTemp.instance.openLevel)
            {
                GameTemp.instance.CurrentPlayingLevel = GameTemp.instance.openLevel;
            }
            AudioControler.instance.PlaySound("游戏通关");
            //胜利光特效
            GameObject bloomObject = (GameObject)Instantiate(Resources.Load("PublicPrefabs/Bloom"));
            Vector3 camPos = Camera.main.transform.position;
            // The bloom is placed at the camera's x and y with z set to 0, and its animation is
            // driven by the star count.
            bloomObject.transform.position = new Vector3(camPos.x, camPos.y, 0.0f);
            bloomObject.GetComponent<BloomAnimation>().PlayAnimation(judgeStar);

            // The 3.5 s wait in the coroutine lets the bloom play before the panel appears.
            // levelData is passed so firstPass is written onto the same record.
            StartCoroutine(WaitForShowResultPanel(judgeStar, levelData));
        }
        else
        {
            // With 0 or 1 star the result shows immediately with the reward hidden, and the
            // selected level does not advance.
            ResultPanel panel = (ResultPanel)UIManager.Instance.ShowPanel(UIPanelType.ResultPanel);
            panel.ShowSuccess(judgeStar);
            panel.HideReward();
        }
    }

    IEnumerator WaitForShowResultPanel(int judgeStar, LevelData levelData)
    {       
        yield return new WaitForSeconds(3.5f);
        ResultPanel panel = (ResultPanel)UIManager.Instance.ShowPanel(UIPanelType.ResultPanel);
        panel.ShowSuccess(judgeStar);
        if (judgeStar >= 2)
        {
            // firstPass is set and saved on every win of two or more stars that reaches this
            // point, keyed by the record's own level field.
            levelData.firstPass = 1;
            GameTemp.instance.SetLevelDataByLevelID(levelData.level, levelData);
            panel.ShowReward(rewardCoinCount);
        }
        else
        {
            panel.HideReward();
        }
    }
}
