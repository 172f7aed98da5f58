using UnityEngine;

/// <summary>
/// 第二个隐藏关的摄像头控制。
/// </summary>
public class HideLevel2Camera : MonoBehaviour
{
    // 摄像头需要跟随的目标
    public Transform followTarget;
    
    // 摄像头 x 坐标的范围限制。
    public float maxX = 5.81f;
    public float minX = -6.12f;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Same zoom-in as the first hidden level: 3 units per second, stopping once the size is at
        // or below 3.
        if (this.transform.GetComponent<Camera>().orthographicSize > 3f)
        {
            this.transform.GetComponent<Camera>().orthographicSize -= Time.deltaTime * 3f;
        }
        if (followTarget)
        {
            // The x position is clamped after the lerp, so the camera stays between minX and maxX
            // even when the target goes past them; y is not limited.
            this.transform.position = new Vector3(Mathf.Clamp(Mathf.Lerp(this.transform.position.x, followTarget.position.x, 0.05f), minX, maxX), Mathf.Lerp(this.transform.position.y, followTarget.position.y, 0.05f), this.transform.position.z);
        }
    }
}
