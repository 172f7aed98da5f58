/*
 * Spins this object's sprite about Z with LeanTween for intro and star effects. Depending on its
 * two flags, Start runs either a 500° spin that hides the sprite at the end or an endless 720°
 * spin. Each Show method turns a sprite on, spins it and turns it off again when the tween
 * completes. The three star methods also play a sound and raise the static OnPlayerLevelUp event
 * before spinning.
 */
using UnityEngine;

public class PlayerBeginAnimation : MonoBehaviour {

    public bool beginAnimation;//表示进去不是本身大小的
    public bool hintBeginAnimation;//表示游戏开始界面的露珠
    #region 静态事件
    /// <summary>
    /// Static, so subscribers belong to the class rather than an instance and stay attached until
    /// they unsubscribe.
    /// </summary>
    public static event System.Action OnPlayerLevelUp;
    #endregion

    // Use this for initialization
    void Start() {
        if (beginAnimation) {
            LeanTween.rotateZ(gameObject, transform.localEulerAngles.z + 500, 3.5f).setOnComplete(() => {
                transform.GetComponent<SpriteRenderer>().enabled = false;
            });
        }
        if (hintBeginAnimation) {
            // setRepeat(-1) repeats forever, so this spin never completes.
            LeanTween.rotateZ(gameObject, transform.localEulerAngles.z + 720, 3.5f).setRepeat(-1);
        }
    }

    public void ShowAbsorbAnimation() {
        transform.GetComponent<SpriteRenderer>().enabled = true;
        // A short 40° turn over 0.5 s.
        LeanTween.rotateZ(gameObject, transform.localEulerAngles.z + 40, 0.5f).setOnComplete(() => {
            transform.GetComponent<SpriteRenderer>().enabled = false;
        });
    }

    public void ShowOneStarAnimation() {
        AudioControler.instance.PlaySound("功能触发音效");
        if (OnPlayerLevelUp != null) {
            OnPlayerLevelUp();
        }

        // Unlike the two- and three-star methods, this enables the first SpriteRenderer found on
        // this object or its children.
        transform.GetComponentInChildren<SpriteRenderer>().enabled = true;
        LeanTween.rotateZ(gameObject, transform.localEulerAngles.z + 1080, 2).setOnComplete(() => {
            transform.GetComponentInChildren<SpriteRenderer>().enabled = false;
        });
    }

    public void ShowTwoStarAnimation() {
        AudioControler.instance.PlaySound("功能触发音效");
        if (OnPlayerLevelUp != null) {
            OnPlayerLevelUp();
        }
        transform.GetComponent<SpriteRenderer>().enabled = true;
        LeanTween.rotateZ(gameObject, transform.localEulerAngles.z + 1080, 2).setOnComplete(() => {
            transform.GetComponent<SpriteRenderer>().enabled = false;
        });
    }

    public void ShowThreeStarAnimation() {
        AudioControler.instance.PlaySound("功能触发音效");
        if (OnPlayerLevelUp != null) {
            OnPlayerLevelUp();
        }
        transform.GetComponent<SpriteRenderer>().enabled = true;
        LeanTween.rotateZ(gameObject, transform.localEulerAngles.z + 1080, 2).setOnComplete(() => {
            transform.GetComponent<SpriteRenderer>().enabled = false;
        });
    }
}
