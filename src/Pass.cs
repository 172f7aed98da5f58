/*
 * Ends a level when the player rests inside this trigger. Entering sets isLive, and each physics
 * step inside picks a branch by playingLevel and isHideLevelFinish. Levels 9 and 13, with that
 * flag set, fade this object and pass control to AllFish or UserFace. Level 1 may show an in-level
 * hint instead. Otherwise the player is frozen, shrunk and faded, and LevelController is told of
 * the win. Each branch ends by zeroing the player's velocity through SendMessage.
 */
using UnityEngine;

public class Pass : MonoBehaviour {

    Transform PlayerTr;
    public bool isHideLevelFinish;

    HintInLevelController _hintInLevelController;
    /// <summary>
    /// Fetched from UIController on first use and then cached; a null result is fetched again on
    /// the next access.
    /// </summary>
    public HintInLevelController hintInLevelController {
        get {
            if (_hintInLevelController == null) {
                _hintInLevelController = (HintInLevelController)UIController.instance.GetControllerByUIPanelType(UIControllerType.HintInLevelController);
            }
            return _hintInLevelController;
        }
    }

    // Start is called before the first frame update
    void Start() {
        // Cached in Start, so LevelController.instance.PlayerTr must exist before this trigger
        // starts.
        PlayerTr = LevelController.instance.PlayerTr;
    }


    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Player")) {
            // PlayerExit's JudgeLive reads isLive a few physics steps after the player leaves a
            // leaf, so entering this trigger counts as a safe landing.
            LevelController.instance.isLive = true;
        }
    }

    void OnTriggerStay2D(Collider2D other) {

        if (LevelController.instance.isPause) {
            return;
        }

        if (other.CompareTag("Player")) {

            // OnTriggerStay2D fires every physics step, so these branches repeat their tweens and
            // calls for as long as the player stays inside, but for level 13's hidden exit, whose
            // trigger is turned off so the jump back starts once.
            if (LevelController.instance.playingLevel == 9 && isHideLevelFinish) {
                LeanTween.alpha(gameObject, 0, 0.3f);
                // The object named PassLevel9 leaves AllFish.isFinish unchanged; any other level 9
                // exit sets it.
                if (transform.name == "PassLevel9") {
                    //先do了鱼篓
                } else {
                    AllFish.instance.isFinish = true;
                }
                LevelController.instance.CanMove = false;

            } else if (LevelController.instance.playingLevel == 13 && isHideLevelFinish) {
                LeanTween.alpha(gameObject, 0, 0.3f);
                PlayerPrefs.SetInt("HideLevel2", 1);
                UserFace.instance.HideLevel2JumpTo();
                GetComponent<Collider2D>().enabled = false;

            } else if (LevelController.instance.playingLevel == 1 && hintInLevelController.JudgeShowHintByID(1)) {
                hintInLevelController.ShowHintInLevel1();

            } else {
                LevelController.instance.CanMove = false;
                // Turning off the player's collider ends the trigger contact, so the stay
                // callbacks stop once the win sequence starts.
                PlayerTr.transform.GetComponent<CircleCollider2D>().enabled = false;
                PlayerTr.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                // Shrinks the player to 0.2 over 0.5 s, then fades it out over 0.3 s.
                LeanTween.scale(PlayerTr.gameObject, Vector3.one * 0.2f, 0.5f).setOnComplete(() => {
                    LeanTween.alpha(PlayerTr.gameObject, 0, 0.3f);
                });
                PlayerTr.transform.Find("tuowei1").gameObject.SetActive(false);
                LeanTween.scale(gameObject, Vector3.one * 0.9f, 0.8f);
                LevelController.instance.PlayerWin();
                LevelController.instance.OnPlayerLightUse();
            }

            LevelController.instance.PlayerGo.SendMessage("SetVelocityZero");

        }

    }

}
