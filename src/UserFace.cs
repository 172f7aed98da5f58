/*
 * Runs the fade transitions into and out of the hidden level under level 13. Each public method
 * starts a coroutine that fades a black cover in, swaps the active camera and reparents the player
 * to a leaf once the cover is opaque, then fades it out and restores control. Entering disables
 * the skill button and leaving re-enables it.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class UserFace : MonoBehaviour
{
    public static UserFace instance;

    #region Awake

    void Awake()
    {
        instance = this;
    }
    #endregion

    public void JumpToHideLevel2()
    {
        StartCoroutine("jumpToHideLevel2");
    }

    IEnumerator jumpToHideLevel2()
    {
        // Reached through its level because GameObject.Find only returns active objects and the
        // hidden level is inactive until entered.
        GameObject hideLevel2 = GameObject.Find("2DGame/LevelPrefabs13").transform.Find("HideLevel2").gameObject;
        hideLevel2.SetActive(true);
        Transform player = LevelController.instance.PlayerTr;
        GameObject hideLevelCamera = hideLevel2.transform.Find("HideLevel2Camera").gameObject;
        GameObject black = GameObject.Find("Canvas").transform.Find("Black").gameObject;

        black.transform.Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("隐藏关");
        black.SetActive(true);
        // The camera swap and player move happen in the fade-in callback, after 1 s, so the cover
        // hides them.
        LeanTween.alphaCanvas(black.GetComponent<CanvasGroup>(), 1, 1).setOnComplete(() => {

            hideLevelCamera.SetActive(true);

            Camera.main.gameObject.SetActive(false);
            player.SetParent(hideLevel2.transform.Find("荷叶8"));
            player.localPosition = new Vector3(0, 0, -1);
        });
        // Two seconds covers the 1 s fade-in plus a second held black before fading out.
        yield return new WaitForSeconds(2);
        LeanTween.alphaCanvas(black.GetComponent<CanvasGroup>(), 0, 1).setOnComplete(() => {
            black.SetActive(false);
        });

        // Waits for the 1 s fade-out to finish before the hidden-level camera follows and the
        // player can move.
        yield return new WaitForSeconds(1);
        hideLevelCamera.GetComponent<HideLevel2Camera>().enabled = true;

        hideLevelCamera.GetComponent<HideLevel2Camera>().followTarget = player;
        LevelController.instance.CanMove = true;
        GameObject mainPanel = UIManager.Instance.GetPanelGameObject(UIPanelType.MainPanel);
        mainPanel.transform.Find("IconPanel/SkillButton").GetComponent<Button>().interactable = false;

        yield return new WaitForSeconds(5);
    }

    public void HideLevel2JumpTo()
    {
        StartCoroutine("hideLevel2JumpTo");
    }
    IEnumerator hideLevel2JumpTo()
    {
        // A path search works here because the hidden level is active while the player is inside
        // it.
        GameObject hideLevel2 = GameObject.Find("2DGame/LevelPrefabs13/HideLevel2");
        Transform player = LevelController.instance.PlayerTr;
        GameObject hideLevelCamera = hideLevel2.transform.Find("HideLevel2Camera").gameObject;
        GameObject black = GameObject.Find("Canvas").transform.Find("Black").gameObject;
        black.transform.GetChild(0).gameObject.SetActive(false);
        black.SetActive(true);
        LeanTween.alphaCanvas(black.GetComponent<CanvasGroup>(), 1, 1).setOnComplete(() => {

            GameObject.Find("CameraArray").transform.Find("Main Camera").gameObject.SetActive(true);
            hideLevelCamera.SetActive(false);

            player.SetParent(GameObject.Find("2DGame/LevelPrefabs13/LotusLeaf/荷叶8 (1)").transform);
            player.localPosition = new Vector3(0, -0.83f, -1);
        });
        // The cover is also made opaque at once; its label child was hidden above.
        black.GetComponent<CanvasGroup>().alpha = 1;
        yield return new WaitForSeconds(2f);
        LeanTween.alphaCanvas(black.GetComponent<CanvasGroup>(), 0, 1).setOnComplete(() => {
            black.SetActive(false);
        });
        LevelController.instance.CanMove = true;
        GameObject mainPanel = UIManager.Instance.GetPanelGameObject(UIPanelType.MainPanel);
        mainPanel.transform.Find("IconPanel/SkillButton").GetComponent<Button>().interactable = true;
        // Deactivated after 2 s, once the fade-in callback has moved the player out; done earlier,
        // the player would still be its child and go inactive with it.
        hideLevel2.SetActive(false);
    }

}
