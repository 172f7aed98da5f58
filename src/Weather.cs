/*
 * Shows the current level's weather when the scene starts. Start gathers child objects and
 * sprites, reads the playing level's configuration, and plays a looping-ambience clip named after
 * its weather type on the root AudioSource. It then switches on that type to one display routine.
 * Each routine sets the icon and caption, plays its own effect, and turns the night lighting and
 * the second skill button on or off. Afterwards, a coroutine slides the icon into place and
 * reveals the caption.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Weather : MonoBehaviour {

    Sprite qing;
    Sprite yu;
    Sprite yin;
    Sprite night;

    GameObject weatherBg;
    GameObject cloud1;
    GameObject cloud2;
    GameObject weatherImage;
    Text weatherText;
    /// <summary>
    /// Set in the inspector; it is shown only for night levels.
    /// </summary>
    public GameObject Skill2Button;

	// Use this for initialization
	void Start () {
        weatherImage = transform.Find("WeatherImage").gameObject;
        weatherText = transform.Find("WeatherText").GetComponent<Text>();
        weatherBg = transform.Find("WeatherBg").gameObject;
        cloud1 = transform.Find("Cloud1").gameObject;
        cloud2 = transform.Find("Cloud2").gameObject;
        qing = GameTools.GetResourcesImage("Image/qing");
        yin = GameTools.GetResourcesImage("Image/yin");
        yu = GameTools.GetResourcesImage("Image/yu");
        night = GameTools.GetResourcesImage("Image/night");
        LevelConfig config = LevelConfigController.lisLevelConfig[LevelController.instance.playingLevel];

        // The clip path comes from the enum name, so WeatherType.rain loads "Sound/rain". The root
        // object must carry an AudioSource.
        transform.root.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sound/" + config.weatherType.ToString());
        transform.root.GetComponent<AudioSource>().Play();

        switch (config.weatherType)
        {
            case WeatherType.cloud:
                ShowYinTian();
                break;
            case WeatherType.sun:
                ShowQingTian();
                break;
            case WeatherType.rain:
                ShowYuTian();
                break;
            case WeatherType.night:
                ShowNight();
                break;
            // An unlisted weather type changes no icon, skill button or lighting, so those keep
            // their scene state.
            default:
                break;
        }

        StartCoroutine(WeatherImageMoveToUp());
	}

    IEnumerator WeatherImageMoveToUp()
    {
        // Waits one second so that the weather display is visible before the icon moves.
        yield return new WaitForSeconds(1f);

        // The y target is divided by the screen factor; with bili 2 the icon goes to (429, 150).
        // The caption becomes active only when the tween completes.
        LeanTween.moveLocal(weatherImage, new Vector3(429, 300 / GameController.instance.bili), 1f).setEaseOutQuad().setOnComplete(()=>{
            weatherText.gameObject.SetActive(true);
        });
    }

    //下雨天气
    void ShowYuTian()
    {
        weatherImage.GetComponent<Image>().sprite = yu;
        weatherImage.GetComponent<Image>().SetNativeSize();
        weatherText.text = LanguageManager.GetWordByChinese("天气:") + LanguageManager.GetWordByChinese("雨天");

        // The rain prefab is spawned unparented, at its own stored position.
        GameObject.Instantiate(Resources.Load("PublicPrefabs/Rain"));
        AudioControler.instance.PlaySound("RainSound");

        Skill2Button.SetActive(false);
        SetCameraBlack(false);
    }

    //阴天天气
    void ShowYinTian()
    {
        weatherImage.GetComponent<Image>().sprite = yin;
        weatherImage.GetComponent<Image>().SetNativeSize();
        weatherText.text = LanguageManager.GetWordByChinese("天气:") + LanguageManager.GetWordByChinese("多云");

        cloud1.SetActive(true);
        cloud2.SetActive(true);
        
        // Both clouds fade to transparent over five seconds; each needs a CanvasGroup.
        LeanTween.alphaCanvas(cloud1.GetComponent<CanvasGroup>(), 0f, 5f);
        LeanTween.alphaCanvas(cloud2.GetComponent<CanvasGroup>(), 0f, 5f);

        Skill2Button.SetActive(false);
        SetCameraBlack(false);
    }

    //晴天天气
    void ShowQingTian()
    {
        weatherImage.GetComponent<Image>().sprite = qing;
        weatherImage.GetComponent<Image>().SetNativeSize();
        weatherText.text = LanguageManager.GetWordByChinese("天气:") + LanguageManager.GetWordByChinese("晴天");
       
        cloud1.SetActive(true);
        cloud2.SetActive(true);

        // The clouds slide apart to opposite sides over 1.5 seconds, while the background fades
        // out over 1.25 seconds.
        LeanTween.moveLocalX(cloud1, -918, 1.5f);
        LeanTween.moveLocalX(cloud2, 918, 1.5f);

        weatherBg.SetActive(true);
        LeanTween.alpha(weatherBg.GetComponent<RectTransform>(), 0f, 1.25f);

        Skill2Button.SetActive(false);
        SetCameraBlack(false);
    }

    void ShowNight()
    {

        weatherImage.GetComponent<Image>().sprite = night;
        weatherImage.GetComponent<Image>().SetNativeSize();
        // The night caption has no "天气:" prefix, unlike the other weather types.
        weatherText.text = LanguageManager.GetWordByChinese("夜晚");
        SetCameraBlack(true);
        Skill2Button.SetActive(true);
    }

    /// <summary>
    /// Switches the camera image effect and the LevelController's PlayerLight child together. Both
    /// must exist, or the lookups fail.
    /// </summary>
    void SetCameraBlack(bool isNight)
    {
        Camera.main.GetComponent<Prime31.SpriteLightKitImageEffect>().enabled = isNight;

        LevelController.instance.transform.Find("PlayerLight").gameObject.SetActive(isNight);
    }
}
