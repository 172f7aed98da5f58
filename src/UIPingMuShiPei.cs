/*
 * Scales main down on screens wider than 16:9. On a 2:1 screen the ratio is 1.125, so the scale
 * becomes about 0.89.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPingMuShiPei : MonoBehaviour {

    public GameObject main;
	// Use this for initialization
	void Start () {
        float designScale = (16f / 9f);
        float scale = (float)Screen.width / (float)Screen.height;
        if (scale > designScale)
        {
            main.transform.localScale = Vector3.one / (scale / designScale);
        }
    }
}
