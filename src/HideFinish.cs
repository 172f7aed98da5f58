/*
 * Ends a hidden-level route when a collider tagged Player or PlayerExit enters this trigger,
 * branching on LevelController.instance.playingLevel. On levels 9, 20 and 7 it plays AllFish's
 * fish animation, and on level 13 it freezes input and jumps to the second hidden level. On any
 * other level it does nothing. In every handled case it disables the CircleCollider2D and
 * deactivates the object, so it fires only once.
 */
using UnityEngine;

/// <summary>
/// 隐藏关的胜利点。
/// </summary>
public class HideFinish : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") || other.CompareTag("PlayerExit"))
        {
            if (LevelController.instance.playingLevel == 9)
            {
                AllFish.instance.FishAnimation();
                this.transform.GetComponent<CircleCollider2D>().enabled = false;
                this.gameObject.SetActive(false);
            }
            if (LevelController.instance.playingLevel == 13)
            {
                LevelController.instance.CanMove = false;
                UserFace.instance.JumpToHideLevel2();
                this.transform.GetComponent<CircleCollider2D>().enabled = false;
                this.gameObject.SetActive(false);
            }
            if (LevelController.instance.playingLevel == 20)
            {
                AllFish.instance.FishAnimation();
                this.transform.GetComponent<CircleCollider2D>().enabled = false;
                this.gameObject.SetActive(false);
            }
            if (LevelController.instance.playingLevel == 7)
            {
                AllFish.instance.FishAnimation();
                this.transform.GetComponent<CircleCollider2D>().enabled = false;
                this.gameObject.SetActive(false);
            }
        }
    }
}
