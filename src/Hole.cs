using UnityEngine;

/// <summary>
/// 水潭，如果掉到水潭里，玩家会死掉。
/// </summary>
public class Hole : MonoBehaviour
{
    // 玩家。
    private Transform player;

    // 玩家会掉入水潭的最大缩放，超过这个缩放则不会掉入。
    public float playerDropScale;

    // Use this for initialization
    void Start()
    {
        player = LevelController.instance.PlayerTr;
    }

    // Update is called once per frame
    void Update()
    {
    }

    // 掉入水潭的碰撞触发。
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the exit collider counts here; the player body tag does not trigger a fall.
        if (collision.CompareTag("PlayerExit"))
        {
            // 注意判断条件里乘了父物体的 scale。
            if (player.localScale.x * player.parent.localScale.x > playerDropScale)
            {
                return;
            }
            AudioControler.instance.PlaySound("游戏失败露珠掉落");
            Instantiate(Resources.Load("EffectPrefabs/Death"), this.transform.position, Quaternion.identity);
            LevelController.instance.PlayerDead(0);
        }
    }
}
