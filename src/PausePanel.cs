/*
 * Toggles an in-level pause panel. ShowPause plays a sound, fades Main in and pauses the level.
 * HidePause reverses this, resets Time.timeScale to 1 and clears isShow, which ShowOrHide uses to
 * pick the direction.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PausePanel : MonoBehaviour {

    private Button againBtn;
    private Button selectBtn;
    private GameObject bg;
    Button arrowBtn;        //收折按钮
    Button soundBtn;        //声音开关按钮
    private bool isShow;    //是否显示
    private void Start() {

    }
    //显示或隐藏场景中的界面
    public void ShowOrHide() {
        if (isShow) {
            HidePause();
        } else {
            ShowPause();
        }
    }
    //展示场景界面
    public void ShowPause()
    {
        Debug.Log("sdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsdsd");
        AudioControler.instance.PlaySound("Pause");
        isShow = true;
        MainAnimation(true);

        // isShow is already true here, so a fade-out that is still finishing leaves Main active.
        LevelController.instance.GamePause();
    }
    void MainAnimation(bool isOpen)
    {
        GameObject main = transform.Find("Main").gameObject;

        if (isOpen)
        {
            main.SetActive(true);
            LeanTween.alphaCanvas(main.GetComponent<CanvasGroup>(), 1.0f, 0.3f);
        }
        else
        {
            // Main stays active until the 0.3 s fade-out completes, so the panel is visible while
            // it fades; if the panel was shown again meanwhile, it stays.
            LeanTween.alphaCanvas(main.GetComponent<CanvasGroup>(), 0.0f, 0.3f).setOnComplete(() => {
                if (!isShow) main.SetActive(false);
            });
        }
    }
    //隐藏场景界面
    public void HidePause() {
        // While the skin reward is on screen, hiding is refused and the game stays paused.
        if (SkinBtnControl.instance.isShowReward) {
            return;
        }
        MainAnimation(false);
        LevelController.instance.GameResume();
        Time.timeScale = 1;
        AudioControler.instance.PlaySound("Fanhui");
        isShow = false;
    }

    public void OnHomeBtnClick()
    {
        AudioControler.instance.PlaySound("UI点击3");
    }
    private void Update()
    {
        // Escape only shows the panel, even when it is already open; it never hides it.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ShowPause();
        }
    }
}
