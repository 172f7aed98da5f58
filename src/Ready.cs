/*
 * Shows a one-time intro panel when a level starts and pauses the level until the panel is closed.
 * isShow starts true and turns false once the intro is skipped or closed.
 */
using UnityEngine;
using DG.Tweening;

public class Ready : MonoBehaviour {

    public static Ready instance;
    GameObject main;
    public bool isShow = true;

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        // Show needs main, so it must run after this Start.
        main = transform.Find("Main").gameObject;

	}
	public void Show()
    {
        //如果不包含滴露水指引 让游戏等待 介绍
        if (!PlayerPrefs.HasKey("hintzhongli"))
        {
            // The key is saved before the intro shows, so it appears at most once, even if the
            // game quits while it is open.
            PlayerPrefs.SetString("hintzhongli", "hasValue");
            MainAnimation(true);
            LevelController.instance.GamePause();
        }
        else//已经包含的情况下不展示
        {
            isShow = false;
        }
    }

    public void OnCloseClick()
    {
        LevelController.instance.GameResume();
        isShow = false;
        MainAnimation(false);
    }
    void MainAnimation(bool value)
    {
        if(value)
        {
            main.SetActive(true);
            LeanTween.alphaCanvas(main.GetComponent<CanvasGroup>(), 1.0f, 0.3f);
        }
        else
        {
            LeanTween.alphaCanvas(main.GetComponent<CanvasGroup>(), 0.0f, 0.3f).setOnComplete(() => {
                main.SetActive(false);
            });
        }
    }
}
