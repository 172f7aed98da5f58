/*
 * Flags SkinPanel as guiding when the introduction first starts; a click clears the flag, plays a
 * sound and hides it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class CloseIntroduction : MonoBehaviour, IPointerClickHandler {
    void Start()
    {
        SkinPanel.instance.isGuiding = true;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioControler.instance.PlaySound("UI点击1");
        SkinPanel.instance.isGuiding = false;
        gameObject.SetActive(false);
    }
}
