using UnityEngine;

/// <summary>
/// 玩家带着的鱼：AllFish adds it to the player when the fish is caught, LevelStory waits for it.
/// </summary>
public class FishInPlayer : MonoBehaviour
{
}
