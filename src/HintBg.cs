/*
 * Shows a level's tutorial panel once per level and holds play until the panel closes. Show checks
 * a PlayerPrefs flag; on a first visit it blocks input, then InvokeShow fades the CanvasGroup in
 * and HintAnimation starts the level's scripted coroutine, which moves the playerHint object and
 * finally calls Hide. Hide fades the panel out, stops raycast blocking and, unless the game is
 * paused, restores CanMove and starts LeftTimeController's countdown. isShow is the shared flag:
 * Update hides the panel on pause, and the level coroutines keep running after Hide, so each one
 * re-checks isShow before acting.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 玩法介绍控制。
/// </summary>
public class HintBg : MonoBehaviour
{
    // 玩家引导提示的游戏物体
    private GameObject playerHint;

    // 玩法介绍是否已经显示了。
    public bool isShow;

    // 标题 Text 组件
    private Text titleText;

    // Use this for initialization
    void Start()
    {
        // The level coroutines move playerHint and HintAnimation writes titleText, and both rely
        // on the references cached here.
        playerHint = GameObject.FindWithTag("playerHint");
        titleText = this.transform.Find("Title").GetComponent<Text>();
    }

    // 显示玩法介绍。
    public void Show()
    {
        // 如果已经显示过了，直接继续游戏。
        if (PlayerPrefs.GetInt("LevelHint" + LevelController.instance.playingLevel, 0) == 1)
        {
            // If the hint was seen before, play resumes at once, but only when the game is not
            // paused; after a pause, GameResume restarts movement and the timer.
            if (!LevelController.instance.isPause)
            {
                LevelController.instance.CanMove = true;
                LeftTimeController.instance.StartTime();
            }
        }
        else 
        {
            // 没显示过则显示玩法介绍。
            PlayerPrefs.SetInt("LevelHint" + LevelController.instance.playingLevel, 1);
            // The flag is written before the panel appears, so the hint for level 2 (key
            // LevelHint2) shows only once, even if the player leaves midway.
            isShow = true;
            // 等玩法介绍结束后才继续游戏。
            LevelController.instance.CanMove = false;
           
            // While the panel is up it catches taps meant for the UI beneath; Hide turns this off
            // again.
            this.GetComponent<CanvasGroup>().blocksRaycasts = true;
            // The coroutine is started by name so that Hide can stop it by the same name.
            StartCoroutine("InvokeShow");
        }
    }

    // 协程，显示玩法介绍。
    IEnumerator InvokeShow()
    {
        // There is a 0.4 s delay, then a sound, then 0.1 s more, so the fade starts 0.5 s after
        // Show.
        yield return new WaitForSeconds(0.4f);
        AudioControler.instance.PlaySound("HintSound1");
        yield return new WaitForSeconds(0.1f);
        // 淡入效果用代码做的，没用动画。
        this.transform.GetComponent<CanvasGroup>().alpha = 0f;
        LeanTween.alphaCanvas(this.GetComponent<CanvasGroup>(), 1f, 0.5f);
        // The level animation starts together with the fade, not after it.
        HintAnimation();
    }

    // 隐藏玩法介绍
    public void Hide()
    {
        // This guard makes repeated calls harmless: Update calls Hide on every paused frame, and
        // each level coroutine calls it at its end.
        if (!isShow)
        {
            return;
        }
        isShow = false;
        // A fade-in still waiting in InvokeShow would show the hint again with nothing to hide it.
        StopCoroutine("InvokeShow");
        AudioControler.instance.PlaySound("ExitButton");
        LeanTween.alphaCanvas(this.GetComponent<CanvasGroup>(), 0f, 0.5f);
        this.transform.GetComponent<CanvasGroup>().blocksRaycasts = false;
        // When Hide runs because of a pause, input and the timer stay off, and GameResume brings
        // them back later.
        if (LevelController.instance.isPause == false)
        {
            LevelController.instance.CanMove = true;
            LeftTimeController.instance.StartTime();
        }
    }

    // 每帧逻辑
    void Update()
    {
        // Pausing closes the hint; because isShow then becomes false, the running level coroutine
        // skips its own Hide and sounds.
        if (LevelController.instance.isPause)
        {
            this.Hide();
        }
    }

    // 播放玩法介绍提示动画。
    public void HintAnimation()
    {
        // Each level with a tutorial gets its own title and coroutine, while other levels get only
        // the fade-in. Level 19 runs the coroutine named HintAnimationLevel23.
        if (LevelController.instance.playingLevel == 1)
        {
            titleText.text = "新天气 • 多云";
            StartCoroutine("HintAnimationLevel1");
        }
        if (LevelController.instance.playingLevel == 2)
        {
            this.transform.Find("TimeHint").gameObject.SetActive(true);
            this.transform.Find("TimeHint").GetComponent<TimeHint>().isStartTime = true;
            titleText.text = "新天气 • 雨天";
            StartCoroutine("HintAnimationLevel2");
        }
        if (LevelController.instance.playingLevel == 3)
        {
            titleText.text = "新天气 • 晴天";
            LeanTween.alpha(this.transform.Find("SunImage").GetComponent<RectTransform>(), 1f, 1.5f);
            StartCoroutine("HintAnimationLevel3");
        }
        if (LevelController.instance.playingLevel == 4)
        {
            StartCoroutine("HintAnimationLevel4");
        }
        if (LevelController.instance.playingLevel == 5)
        {
            StartCoroutine("HintAnimationLevel5");
        }
        if (LevelController.instance.playingLevel == 14)
        {
            StartCoroutine("HintAnimationLevel14");
        }
        if (LevelController.instance.playingLevel == 15)
        {
            StartCoroutine("HintAnimationLevel15");
        }
        if (LevelController.instance.playingLevel == 19)
        {
            StartCoroutine("HintAnimationLevel23");
        }
    }

    // 1 关的提示动画。
    IEnumerator HintAnimationLevel1()
    {
        // Level 1 only waits, 1 + 0.5 + 2.5 = 4 s, and then hides the panel if it is still open.
        yield return new WaitForSeconds(1f);

        yield return new WaitForSeconds(0.5f);

        yield return new WaitForSeconds(2.5f);
        if (isShow)
        {
            this.Hide();
        }
    }

    // 2 关的提示动画
    IEnumerator HintAnimationLevel2()
    {
        yield return new WaitForSeconds(1f);
        // The move takes 4 s, and the next wait has the same length, so the hint arrives before it
        // shrinks.
        LeanTween.moveLocal(playerHint, new Vector3(2.88f, -0.45f, 0f), 4f);

        yield return new WaitForSeconds(4f);
        // The hint shrinks to 0.2 in 0.5 s and then fades out in 0.3 s; the fade is chained so it
        // starts only after the shrink.
        LeanTween.scale(playerHint, Vector3.one * 0.2f, 0.5f).setOnComplete(() =>
        {
            LeanTween.alpha(playerHint, 0f, 0.3f);
        });
        LeanTween.scale(GameObject.Find("AllHintLevel/HintLevel2/LotusLeaf/荷叶Finish/水"), Vector3.one * 0.9f, 0.8f);

        yield return new WaitForSeconds(0.4f);
        if (isShow)
        {
            AudioControler.instance.PlaySound("HintSound2");
        }

        yield return new WaitForSeconds(0.5f);

        yield return new WaitForSeconds(2.5f);
        if (isShow)
        {
            this.Hide();
        }
    }

    // 3 关的提示动画
    IEnumerator HintAnimationLevel3()
    {
        yield return new WaitForSeconds(1f);
        LeanTween.scale(playerHint, Vector3.one * 0.2f, 6f);

        // The scale tween and this wait both last 6 s, so the fade and the failure sound follow
        // the end of the shrink.
        yield return new WaitForSeconds(6f);
        LeanTween.alpha(playerHint, 0f, 0.3f);

        if (isShow)
        {
            AudioControler.instance.PlaySound("通关失败");
        }

        yield return new WaitForSeconds(0.5f);
        LeanTween.alphaCanvas(AllHintLevel.instance.GetHintLevel(3).Find("HintLevel3Canvas/Main").gameObject.GetComponent<CanvasGroup>(), 1f, 0.5f);

        yield return new WaitForSeconds(2.5f);
        if (isShow)
        {
            this.Hide();
        }
    }

    // 4 关的提示动画
    IEnumerator HintAnimationLevel4()
    {
        yield return new WaitForSeconds(1f);
        LeanTween.moveLocalX(playerHint, -2.6f, 1f);

        // The 5 s wait covers the 1 s move plus a 4 s pause. The next move then takes 5 s, so its
        // completion sound comes 1.5 s before the 6.5 s wait ends.
        yield return new WaitForSeconds(5f);
        LeanTween.moveLocalX(playerHint, 4f, 5f).setOnComplete(() =>
        {
            if (isShow)
            {
                AudioControler.instance.PlaySound("HintSound2");
            }
        });

        yield return new WaitForSeconds(6.5f);
        if (isShow)
        {
            this.Hide();
        }
    }

    // 5 关的提示动画
    IEnumerator HintAnimationLevel5()
    {
        yield return new WaitForSeconds(1f);
        LeanTween.moveLocalX(playerHint, -2.6f, 1f);

        yield return new WaitForSeconds(3f);
        // Reparenting to the leaf when the move completes makes the hint ride along with that
        // leaf. After the 2 s ride it is moved back under HintLevel5 for the final walk.
        LeanTween.moveLocalX(playerHint, -1.6f, 0.5f).setOnComplete(() =>
        {
            playerHint.transform.SetParent(GameObject.Find("AllHintLevel/HintLevel5/LotusLeaf/荷叶6").transform);
        });

        yield return new WaitForSeconds(0.5f);
        LeanTween.moveLocalX(playerHint, 2f, 2f);

        yield return new WaitForSeconds(2f);
        playerHint.transform.SetParent(GameObject.Find("AllHintLevel/HintLevel5").transform);
        LeanTween.moveLocalX(playerHint, 4f, 2f).setOnComplete(() =>
        {
            if (isShow)
            {
                AudioControler.instance.PlaySound("HintSound2");
            }
        });

        yield return new WaitForSeconds(3.5f);
        if (isShow)
        {
            this.Hide();
        }
    }

    // 14 关的提示动画
    IEnumerator HintAnimationLevel14()
    {
        // The leaf sinks at once, and the panel stays open 5 s longer.
        GameObject.Find("AllHintLevel/HintLevel14/LotusLeaf/荷叶6").GetComponent<LeafSink>().Sink();
        yield return new WaitForSeconds(5f);
        if (isShow)
        {
            this.Hide();
        }
    }

    // 15 关的提示动画
    IEnumerator HintAnimationLevel15()
    {
        yield return new WaitForSeconds(1f);
        LeanTween.moveLocalX(playerHint, -2.35f, 1.7f);

        yield return new WaitForSeconds(1.7f);
        // The leaf sinks just as the hint arrives, because the 1.7 s wait matches the 1.7 s move.
        GameObject.Find("AllHintLevel/HintLevel15/LotusLeaf/荷叶6").GetComponent<LeafSink>().Sink();
        LeanTween.moveLocalX(playerHint, 1.9f, 3.2f).setOnComplete(() =>
        {
            if (isShow)
            {
                AudioControler.instance.PlaySound("HintSound2");
            }
        });

        // 7.52 s covers the 3.2 s move and leaves about 4.3 s after the completion sound.
        yield return new WaitForSeconds(7.52f);
        if (isShow)
        {
            this.Hide();
        }
    }

    // 23 关的提示动画
    IEnumerator HintAnimationLevel23()
    {
        yield return new WaitForSeconds(1f);
        LeanTween.moveLocal(playerHint, new Vector3(4.61f, -0.32f, 0f), 7f);
        LeanTween.scale(playerHint, Vector3.one * 0.15f, 7f);

        yield return new WaitForSeconds(7f);
        // This sound plays even if the panel has already closed; only the Talk text depends on
        // isShow.
        AudioControler.instance.PlaySound("HintSound2");
        if (isShow)
        {
            Talk.instance.SetText();
        }

        // The panel stays open for as long as the dialogue runs, until Talk reports endTalk.
        yield return new WaitUntil(() =>
        {
            return Talk.instance.endTalk;
        });

        yield return new WaitForSeconds(1.5f);
        if (isShow)
        {
            this.Hide();
        }
    }
}
