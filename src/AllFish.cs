using UnityEngine;

/// <summary>
/// 隐藏关里的鱼。Its children are the fish (FishMoveSingle), hidden until the player reaches the
/// hidden finish (HideFinish): then they swim and the player carries one fish (FishInPlayer) to
/// the pass, where Pass sets isFinish.
/// </summary>
public class AllFish : MonoBehaviour
{
    public static AllFish instance;
    public bool isFinish;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 鱼儿游动，玩家救到一条鱼
    /// </summary>
    public void FishAnimation()
    {
        // Activating a fish runs FishMoveSingle.Start, which tweens it to its destination.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
        LevelController.instance.PlayerTr.gameObject.AddComponent<FishInPlayer>();
    }
}
