/*
 * Marks a leaf as the player's next landing spot when the PlayerExit collider touches this child
 * trigger. It sets the player alive and passes the parent leaf object to PlayerExit.SetNextLeaf.
 */
using UnityEngine;

/// <summary>
/// 荷叶的逻辑控制。
/// </summary>
public class Leaf : MonoBehaviour
{
    // 玩家。
    private Transform player;

    // 玩家跳转到的下一片叶子。
    private GameObject nextLeaf;

    // Use this for initialization
    void Start()
    {
        player = LevelController.instance.PlayerTr;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("PlayerExit"))
        {
            // Skips a leaf whose parent is at a lower z than the player's parent, when that parent
            // has a LeafUpDown.
            if (this.transform.parent.position.z < player.parent.position.z && this.transform.parent.GetComponent<LeafUpDown>())
            {
                return;
            }
            LevelController.instance.isLive = true;
            GameObject.Find("LevelController/PlayerExit").GetComponent<PlayerExit>().SetNextLeaf(this.transform.parent.gameObject);
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // On stay, the z test instead skips parents without LeafUpDown, and it runs before the tag
        // check.
        if (this.transform.parent.position.z < player.parent.position.z && !this.transform.parent.GetComponent<LeafUpDown>())
        {
            return;
        }
        if (other.CompareTag("PlayerExit"))
        {
            LevelController.instance.isLive = true;
            GameObject.Find("LevelController/PlayerExit").GetComponent<PlayerExit>().SetNextLeaf(this.transform.parent.gameObject);
        }
    }

    void JudgePlayerHight()
    {

    }
}
