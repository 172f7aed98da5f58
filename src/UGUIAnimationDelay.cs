/*
 * Enables this object's UGUISpriteAnimation once DelayTime seconds of scaled time have passed.
 */
using UnityEngine;

public class UGUIAnimationDelay : MonoBehaviour
{
    float timer;
    public float DelayTime=2f;
    void Update()
    {
        timer += Time.deltaTime;
        if (timer>= DelayTime)
        {
            transform.GetComponent<UGUISpriteAnimation>().enabled = true;
        }
    }
}
