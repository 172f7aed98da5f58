/*
 * Steps this object's Image through frames at FPS frames a second: OnEnable puts frame 0 back, and
 * Update advances one frame each time the summed deltaTime reaches 1/FPS, wrapping to frame 0 or,
 * without loop, holding the last frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UGUI 序列帧动画：plays frames on this object's Image while enabled (UGUIAnimationDelay
/// enables it).
/// </summary>
public class UGUISpriteAnimation : MonoBehaviour
{
    public Sprite[] frames;
    public float FPS = 10f;
    public bool loop = true;

    Image image;
    int currentFrame;
    float timer;

    void Awake()
    {
        image = GetComponent<Image>();
    }

    // 每次启用从第一帧开始
    void OnEnable()
    {
        currentFrame = 0;
        timer = 0;
        if (frames.Length > 0)
        {
            image.sprite = frames[0];
        }
    }

    void Update()
    {
        if (frames.Length == 0)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer < 1f / FPS)
        {
            return;
        }
        // Resetting to 0 drops the overshoot: at 10 FPS, a tick reached at 0.13 s starts the next
        // 0.1 s wait from zero, not from 0.03.
        timer = 0;
        currentFrame++;
        if (currentFrame >= frames.Length)
        {
            // Without loop the last frame stays.
            if (!loop)
            {
                currentFrame = frames.Length - 1;
                return;
            }
            currentFrame = 0;
        }
        image.sprite = frames[currentFrame];
    }
}
