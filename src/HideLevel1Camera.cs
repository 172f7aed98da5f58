/*
 * Zooms the orthographic camera in and trails a target each frame. The size drops 3 units per
 * second until it is at most 3. Each frame x and y move 5% of the remaining gap, so a 10-unit gap
 * closes by 0.5, and z stays fixed.
 */
using UnityEngine;

/// <summary>
/// 第一个隐藏关的摄像头控制。
/// </summary>
public class HideLevel1Camera : MonoBehaviour
{
    // 摄像头需要跟随的目标
    public Transform followTarget;

    // Use this for initialization
    void Start()
    {
    }

    // 每帧逻辑。
    void Update()
    {
        // 摄像头逐渐拉近。
        if (this.transform.GetComponent<Camera>().orthographicSize > 3f)
        {
            this.transform.GetComponent<Camera>().orthographicSize -= Time.deltaTime * 3f;
        }
        // 跟随目标。
        if (followTarget)
        {
            this.transform.position = new Vector3(Mathf.Lerp(this.transform.position.x, followTarget.position.x, 0.05f), Mathf.Lerp(this.transform.position.y, followTarget.position.y, 0.05f), this.transform.position.z);
        }
    }
}
