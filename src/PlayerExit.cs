/*
 * Decides whether the player survived a jump between leaves. This object follows the player each
 * frame and sizes itself to match. When its trigger leaves the leaf the player is parented to, it
 * stores that leaf as preLeaf, clears isLive and starts JudgeLive. Three physics steps later, if
 * isLive has been set again (Pass does this), the player is reparented to nextLeaf, which
 * JumpToNextLeaf or SetNextLeaf must already have supplied. Otherwise a death effect is spawned
 * and PlayerDead is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerExit : MonoBehaviour {

    Transform player;//角色Tr
    GameObject nextLeaf;//下一片要去的荷叶

    GameObject preLeaf;//要回去的这片荷叶

    Transform _mTransform;
    public Transform mTransform {
        get {
            if (_mTransform == null) {
                _mTransform = transform;
            }
            return _mTransform;
        }
    }

    /// <summary>
    /// Static delegate called with the new leaf, then the previous leaf, just before the player is
    /// reparented.
    /// </summary>
    public static System.Action<Transform, Transform> OnPlayerGoToNextLeaf;

    int i;

    // Use this for initialization
    void Start() {
        player = LevelController.instance.PlayerTr;
        SetPreLeaf(player.parent.gameObject);

    }

    private void Update() {
        transform.position = LevelController.instance.PlayerTr.position;
        // Uses the player's scale times its leaf's scale; e.g. a player at 0.3 on a leaf scaled 2
        // gives 0.6, so the trigger matches the player's size on screen.
        transform.localScale = Vector3.one * player.localScale.x * player.parent.localScale.x;
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.tag == "Leaf"
            && other.transform.parent == LevelController.instance.PlayerTr.parent) {//通俗来说，离开的荷叶就是角色所在的荷叶
            SetPreLeaf(other.transform.parent.gameObject);
            LevelController.instance.isLive = false;
            // The trail is turned off during the jump and back on 0.25 s after the landing check.
            if (player.Find("caihong").gameObject.activeInHierarchy) {
                player.Find("caihong").GetComponent<TrailRenderer>().enabled = false;
            }

            StartCoroutine(JudgeLive());
        }

    }

    public void SetScale() {
    }

    IEnumerator JudgeLive() {
        // Three fixed steps give other triggers, such as Pass, time to set isLive again before it
        // is read.
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();

        // A pause holds the decision until play resumes.
        if (LevelController.instance.isPause) {
            yield return new WaitUntil(() => !LevelController.instance.isPause);
        }


        if (LevelController.instance.isLive) {
            if (OnPlayerGoToNextLeaf != null) {
                // nextLeaf must have been set before the player leaves a leaf, since it is used
                // here without a check.
                OnPlayerGoToNextLeaf(nextLeaf.transform, preLeaf.transform);
            }

            player.SetParent(nextLeaf.transform);
            // Cancels the leaf's Z rotation so the player keeps its on-screen orientation; e.g. a
            // leaf at 30° gives the player -30°.
            player.localEulerAngles = new Vector3(0, 0, -nextLeaf.transform.localEulerAngles.z);
            DunEffect();

            if (nextLeaf.GetComponent<LeafSink>()) {
                nextLeaf.GetComponent<LeafSink>().Sink();
            }

            if (nextLeaf.GetComponent<LeafMovePath>())
                nextLeaf.GetComponent<LeafMovePath>().isHavePlayer = true;

            if (nextLeaf.GetComponent<LeafUpDown>())
                nextLeaf.GetComponent<LeafUpDown>().UpDown();

            if (preLeaf.GetComponent<LeafUpDown>())
                preLeaf.GetComponent<LeafUpDown>().Reversal();
        } else {

            Instantiate(Resources.Load("EffectPrefabs/Death"), transform.position, Quaternion.identity);
            // No second death is reported once a result is already set.
            if (!LevelController.instance.isResult) {
                LevelController.instance.PlayerDead(0);
            }
        }

        yield return new WaitForSeconds(0.25f);
        if (player.Find("caihong").gameObject.activeInHierarchy) {
            player.Find("caihong").GetComponent<TrailRenderer>().enabled = true;
        }
    }


    public void JumpToNextLeaf(GameObject nextLeafGo) {
        SetNextLeaf(nextLeafGo);
        DunEffect();
    }

    public void SetNextLeaf(GameObject nextLeafGo) {
        nextLeaf = nextLeafGo;
    }

    public void SetPreLeaf(GameObject preLeafGo) {
        preLeaf = preLeafGo;

    }

    /// <summary>
    /// Squashes the player to 75% in 0.1 s and restores it in 0.1 s. It then sets z to -0.02 and
    /// sends AddForce for a push along the last input direction. ClampScale runs at once, before
    /// the tween has finished.
    /// </summary>
    void DunEffect() {
        AudioControler.instance.PlaySound("吃水珠");
        iTween.ShakeScale(nextLeaf, Vector3.one * 0.02f, 0.25f);
        PlayerMove._instance.SetVelocityZero();
        Vector3 previous = player.localScale;
        LeanTween.scale(player.gameObject, previous * 0.75f, 0.1f).setOnComplete(() => {
            LeanTween.scale(player.gameObject, previous * 1f, 0.1f).setOnComplete(() => {
                player.transform.localPosition = new Vector3(player.transform.localPosition.x, player.transform.localPosition.y, -0.02f);
                player.gameObject.SendMessage("AddForce");
            });
        });
        PlayerMove._instance.ClampScale();
    }
}
