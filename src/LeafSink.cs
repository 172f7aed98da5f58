/*
 * A leaf that wobbles every 2 s until it sinks. Sink waits 3 s, shrinks the leaf to 60% over 3 s,
 * and kills a player on it who is not in the air. It then fades and deactivates the leaf and fades
 * the player back in. On sun-weather levels the leaf starts as already sunk, so Sink does nothing.
 * PlayerReviveInLeafSink restores the leaf and starts the sink again.
 */
using UnityEngine;
using System.Collections;

public class LeafSink : MonoBehaviour
{
    public bool isSinked;
    bool beginSinkking;
    Vector3 previousScale;
    float previousPlayerScale;

    void Start()
    {
        previousScale = transform.localScale;
        InvokeRepeating("Alpha",0,2);
        LevelConfig levelConfig = LevelConfigController.lisLevelConfig[LevelController.instance.playingLevel];
        if (levelConfig.weatherType == WeatherType.sun)
        {
            isSinked = true;
        }
    }
    void Alpha()
    {
        if (isSinked || beginSinkking)
            return;
        iTween.ShakeScale(gameObject, Vector3.one * 0.015f,0.5f);

    }
    public void Sink()
    {
        if (isSinked)
            return;
        // The player's world size is stored when sinking starts and is later passed to PlayerDead.
        previousPlayerScale = LevelController.instance.PlayerTr.localScale.x*LevelController.instance.PlayerTr.parent.localScale.x;
        StartCoroutine("Animation");
    }
    IEnumerator Animation()
    {
        yield return new WaitForSeconds(3);
        beginSinkking = true;
        LeanTween.scale(gameObject, previousScale * 0.6f,3);
        yield return new WaitForSeconds(3);
        isSinked = true;
        // The player dies only when still a child named Player and isAir is false.
        if (transform.Find("Player")&&!LevelController.instance.isAir)
        {
            LevelController.instance.PlayerDead(0, previousPlayerScale);
        }
        LeanTween.alpha(gameObject, 0, 1);
        yield return new WaitForSeconds(1);
        gameObject.SetActive(false);
        PlayerController pc = ((PlayerController)UIController.instance.GetControllerByUIPanelType(UIControllerType.PlayerController));
        LeanTween.alpha(pc.playerGo, 1,0.3f);
    }

    public void PlayerReviveInLeafSink()
    {
        // Stopping by name works because the coroutine was started with the string "Animation".
        // Pausing the tweens halts any shrink or fade before scale and alpha are reset.
        StopCoroutine("Animation");
        LeanTween.pause(gameObject);
        isSinked = false;
        beginSinkking = false;
        gameObject.SetActive(true);
        LeanTween.alpha(gameObject, 1, 1);
        transform.localScale = previousScale;
        Sink();
    }
}
