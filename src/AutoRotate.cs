/*
 * Spins the object about Z in 15-degree tweens every 0.3 s, about 50 degrees per second, and hides
 * it after 5 seconds unless it is named 汽化气泡1.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour {
    float timer;
    // Use this for initialization
    void Start () {
        InvokeRepeating("XuanZhuan", 0f, 0.3f);
    }
    void XuanZhuan()
    {
        LeanTween.rotateZ(gameObject, this.transform.localEulerAngles.z + 15, 0.3f);
    }
    private void Update()
    {
        if (transform.name == "汽化气泡1")
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer >= 5)
        {
            this.gameObject.SetActive(false);
        }
    }
}
