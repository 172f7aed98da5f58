/*
 * Shrinks the player over time in a shrink level: Start sets its world size (local scale times the
 * parent's x scale) to 0.3, and Update, only while movement is allowed, the player is alive, not
 * paused, not in air form and no result shows, removes 0.5/ShrinkTime once per accumulated second.
 */
using UnityEngine;

public class ShrinkLevel : MonoBehaviour
{

    Transform player;
    public float ShrinkTime = 50;
    float timer = 0;
    void Start()
    {
        LevelController.instance.isShrinkLevel = true;
        player = LevelController.instance.PlayerTr;

        player.localScale = new Vector3(0.3f / player.parent.localScale.x, 0.3f / player.parent.localScale.x, 0.3f / player.parent.localScale.x);
    }

    void Update()
    {
        if (!LevelController.instance.CanMove)
        {
            return;
        }
        if (LevelController.instance.isResult)
        {
            return;
        }
        if (LevelController.instance.isAir)
        {
            return;
        }
        if (!LevelController.instance.isLive)
        {
            return;
        }
        if (LevelController.instance.isPause)
        {
            return;
        }
        timer += Time.deltaTime;

        if (timer >= 1)
        {

            timer = 0;
            player.localScale -= 0.5f / ShrinkTime / player.parent.localScale.x * Vector3.one;
            // With the default 50 the size drops 0.01 per tick, so 0.3 reaches the 0.1 death limit
            // after 20 ticks.
            if (player.localScale.x * player.parent.localScale.x <= 0.1f)
            {
                LevelController.instance.PlayerDead(2, 0f);
            }
            PlayerMove._instance.ClampScale();
        }

    }

}
