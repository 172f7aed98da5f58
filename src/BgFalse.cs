/*
 * Handles clicks on a backdrop according to the object's own name. "UnLock" reloads the AllLevel
 * scene and "UnLockLevel" just hides itself. Otherwise, when the root holds Btn/PlayBtn, that
 * button fades in while the parent CanvasGroup fades out over 0.3 s, and the parent is then
 * deactivated.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class BgFalse : MonoBehaviour, IPointerClickHandler {

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioControler.instance.PlaySound("UI点击1");
        //显示菜单时 让菜单UI隐藏
        if (transform.name == "UnLock")
        {
            SceneManager.LoadScene("AllLevel");
        }
        //显示返回选择关卡时 让这一层隐藏
        if (transform.name == "UnLockLevel")
        {
            gameObject.SetActive(false);
            return;
        }

        if (transform.root.Find("Btn/PlayBtn"))
        {
            LeanTween.alpha(transform.root.Find("Btn/PlayBtn").GetComponent<RectTransform>(), 1, 0.3f);
            LeanTween.alphaCanvas(transform.parent.GetComponent<CanvasGroup>(), 0.0f, 0.3f).setOnComplete(() => {
                transform.parent.gameObject.SetActive(false);
            });
        }
    }

}
