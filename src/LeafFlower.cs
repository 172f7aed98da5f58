/*
 * Turns a flower the player touches into score, but only in hidden level 2 or once the HideLevel2
 * preference is 1. A light effect is spawned on the Canvas and flown to the main panel's score.
 * When it arrives, it is handed to DestroyGo and 5 percent is added.
 */
using UnityEngine;

/// <summary>
/// 荷叶上的花，碰触后光效会飞到右上角的分数处并加分。
/// </summary>
public class LeafFlower : MonoBehaviour
{
    // 是否在第二个隐藏关中。
    public bool isHideLevel2;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (isHideLevel2 || PlayerPrefs.GetInt("HideLevel2", 0) == 1)
        {
            if (other.CompareTag("Player") || other.CompareTag("PlayerExit"))
            {
                AudioControler.instance.PlaySound("功能触发音效3");
                PlayerController playerController = (PlayerController)UIController.instance.GetControllerByUIPanelType(UIControllerType.PlayerController);
                GameObject lightGo = Instantiate(Resources.Load("PublicPrefabs/" + playerController.eatDewEffectPath) as GameObject);
                lightGo.transform.SetParent(GameObject.Find("Canvas").transform);
                // As the first sibling, the effect is drawn behind the other Canvas children.
                lightGo.transform.SetAsFirstSibling();
                // The world position is turned into screen pixels, then shifted by about half the
                // screen size (width and height divided by 1.9) to get a canvas-local position.
                lightGo.transform.localPosition = Camera.main.WorldToScreenPoint(this.transform.position) - new Vector3(Screen.width / 1.9f, Screen.height / 1.9f, 0f);
                GameObject mainPanel = UIManager.Instance.GetPanelGameObject(UIPanelType.MainPanel);
                LeanTween.move(lightGo, mainPanel.transform.Find("Main/Score").position + new Vector3(12f, 7f, 0f), 1.5f).setOnComplete(() =>
                {
                    LevelController.instance.DestroyGo(lightGo);
                    LevelController.instance.AddPrecent(5f);
                });
                this.transform.GetComponent<Animator>().SetTrigger(this.transform.name);
                // Disabling the collider makes each flower pay out only once; the Animator trigger
                // is named after the object itself.
                this.transform.GetComponent<CircleCollider2D>().enabled = false;
            }
        }
    }
}
