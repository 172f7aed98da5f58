/*
 * Moves an enemy in random wandering steps on its own leaf: every 3 s it turns between -45 and 44
 * degrees and picks a speed from 10 to 19, it turns away from water drops and leaf edges sharing
 * its parent, and it kills the player on contact on the same leaf unless fuhuoBuff or isAir is
 * set.
 */
using UnityEngine;

public class Warm : MonoBehaviour
{

    Rigidbody2D rigid;
    public float move = 10;
    Transform player;

    bool isInLeaf = true;
    bool isDie;

    RaycastHit2D hit;

    void Start()
    {
        rigid = GetComponent<Rigidbody2D>();
        InvokeRepeating("MovingRotate", 0, 3);
        player = LevelController.instance.PlayerTr;

    }

    void MovingRotate()
    {
        if (LevelController.instance.isPause)
        {
            return;
        }
        int angle = Random.Range(-45, 45);
        move = Random.Range(10, 20);

        transform.Rotate(-transform.forward * angle);
    }

    void FixedUpdate()
    {
        if (LevelController.instance.isPause)
        {
            rigid.velocity = Vector2.zero;
            return;
        }
        // In FixedUpdate deltaTime returns the fixed step, so with 0.02 s and move 15 the speed is
        // 0.3 units a second.
        rigid.velocity = transform.up * Time.deltaTime * move;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name.Contains("水滴") && other.transform.parent.name == transform.parent.name)
        {
            int angle = Random.Range(90, 180);
            transform.Rotate(-other.transform.forward * angle);
        }

        if (other.CompareTag("PlayerExit") && LevelController.instance.PlayerTr.parent.name == transform.parent.name)
        {
            if (LevelController.instance.fuhuoBuff)
            {
                return;
            }
            if (LevelController.instance.isAir)
            {
                return;
            }
            LevelController.instance.PlayerDead(3, 0f);
        }

    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Leaf")&&other.transform.parent==transform.parent)//出去的瞬间 反弹
        {
            transform.Rotate(-other.transform.forward * 180);
        }
    }
}
