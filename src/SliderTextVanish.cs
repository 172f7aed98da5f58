/*
 * After a drag on this slider ends, waits three seconds and fades the child Text to transparent
 * over 0.3 s; each drag schedules its own fade.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SliderTextVanish : MonoBehaviour,IEndDragHandler {
    //拖动滑动条结束后延时隐藏文本
    public void OnEndDrag(PointerEventData eventData)
    {
        Invoke("Vanish", 3);
    }
    //文本渐隐的方法
    void Vanish()
    {
        LeanTween.alpha(transform.Find("Text").GetComponent<RectTransform>(), 0f, 0.3f);
    }
}
