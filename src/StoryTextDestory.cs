using UnityEngine;

/// <summary>
/// 剧情文字显示一段时间后销毁。LevelStory shows the next caption 3-5 s later, so one stays 5 s.
/// </summary>
public class StoryTextDestory : MonoBehaviour
{
    public float destoryTime = 5f;

    void Start()
    {
        Invoke("DestoryText", destoryTime);
    }

    void DestoryText()
    {
        Destroy(gameObject);
    }
}
