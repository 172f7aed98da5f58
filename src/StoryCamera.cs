/*
 * Drives the story camera: localizes the title and skip labels, shrinks the orthographic size by 3
 * per second while isShrink is set and the size is above 3, and eases toward followTarget.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryCamera : MonoBehaviour {
    public UnityEngine.Transform followTarget;
    public bool isShrink;
    public Text title;
    public Text skip;

    // Use this for initialization
    void Start () {
        title.text = LanguageManager.GetWordByChinese("荷露");
        skip.text = LanguageManager.GetWordByChinese("跳过");
    }

	// Update is called once per frame
	void Update () {
        //摄像机变小
        if (isShrink && GetComponent<Camera>().orthographicSize>3)
        {
            //摄像机缩放的值
            GetComponent<Camera>().orthographicSize -= Time.deltaTime * 3;
        }
        //将跟随目标变为引导所说的目标
        if (followTarget)
        {
            // Closes 5% of the remaining x and y gap each frame and keeps z. A 10-unit gap becomes
            // 9.5 after one frame, so the speed depends on frame rate.
            transform.position = new Vector3(Mathf.Lerp(transform.position.x, followTarget.position.x, 0.05f), Mathf.Lerp(transform.position.y, followTarget.position.y, 0.05f), transform.position.z);
        }

    }
}
