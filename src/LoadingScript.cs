/*
 * Loading bar that starts an async scene load with activation held, then lets the scene switch
 * once a timed fill reaches full.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScript : MonoBehaviour
{
    private Text loadingText;
    private Image loadingImage;

    AsyncOperation ao;
    float timer;
    private Vector3 previousArrow;
    private void Start()
    {
        transform.SetParent(GameObject.Find("Canvas").transform);
        transform.localScale = Vector3.one;
        transform.localPosition = new Vector3(0, -300, 0);
        loadingText = transform.Find("LoadingText").GetComponent<Text>();
        loadingImage = transform.Find("LoadingImage").GetComponent<Image>();
        loadingImage.fillAmount = 0;
    }
    public void LoadingScene(string name)
    {
        //根据场景名字的尾数判断加载的关卡和Level场景
        int num = 0;
        // Drops the first five characters and tests whether the rest is a number. "Level12" leaves
        // "12", so every numbered level loads the Level1 scene. A name shorter than five
        // characters makes Remove throw.
        if (int.TryParse(name.Remove(0, 5), out num))
        {
            ao = SceneManager.LoadSceneAsync("Level1");
        }
        else
        {
            Debug.Log("LoadingScene-------name====" + name);
            ao = SceneManager.LoadSceneAsync(name);
        }
        //让场景加载完毕但不跳转
        ao.allowSceneActivation = false;
    }
    private void Update()
    {
        // The fill is timed, not tied to ao.progress: it rises at 2 per second up to 0.7, then at
        // 0.5 per second, so it is full after about 0.95 s, with 0.25 s more before activation.
        // LoadingScene must set ao before then.
        loadingImage.fillAmount += Time.deltaTime / 2f;
        if (loadingImage.fillAmount <= 0.7f)
        {
            loadingImage.fillAmount += Time.deltaTime * 1.5f;
        }
        loadingText.text = (int)(loadingImage.fillAmount * 100) + "%";
        //判断填充图片是否完毕，通知场景可以跳转
        if (loadingImage.fillAmount >= 1)
        {
            timer += Time.deltaTime;
            if (timer >= 0.25f)
            {
                ao.allowSceneActivation = true;
            }
        }
    }
}
