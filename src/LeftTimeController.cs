/*
 * Runs the rain-level countdown shown on the Main bar. Start shows the bar and loads rainTime only
 * when the level's weather is rain, and it also sets LevelController.isTimeLevel. The count itself
 * waits for StartTime, which HintBg and GameResume call. Update does nothing while paused or after
 * a result. At zero it kills the player with value 1, spawns rain and stops; OnPlayerRevive adds
 * time and restarts the count.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 限时显示相关。
/// </summary>
public class LeftTimeController : MonoBehaviour
{
    // 单例，方便其他组件访问。
    public static LeftTimeController instance;

    // 倒计时显示的游戏物体。
    private GameObject main;

    // Text 组件缓存。
    private Text leftTimeText;

    // 进度条的 Image 组件缓存。
    private Image filled;

    // 该关卡允许的限制时间。
    private float allTime;

    // 剩余的时间。
    public float leftTime;

    // 是否开始计时。
    private bool isStartTime;

    // 小于等于 10 秒时显示的图片资源
    public Sprite leftTenImage;
    // 大于 10 秒时显示的正常图片资源
    public Sprite normalImage;

    // 用来计算播放警报声音的计时器。
    private float alarmSoundTime;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // 把 Main 游戏物体和 filled 缓存下来。
        main = this.transform.Find("Main").gameObject;
        filled = main.transform.Find("Filled").GetComponent<Image>();
        
        // 默认隐藏掉 Main 游戏物体
        main.SetActive(false);

        // This is read in Start, so it relies on LevelController's Awake having already filled
        // currentLevelConfig.
        LevelConfig levelConfig = LevelController.instance.currentLevelConfig;
        // 下雨天显示和启动计时器。
        if (levelConfig.weatherType == WeatherType.rain)
        {
            main.SetActive(true);
            leftTime = levelConfig.rainTime;
            allTime = levelConfig.rainTime;
            LevelController.instance.isTimeLevel = true;
        }
        // 设置倒计时的文字。
        main.transform.Find("Text2").GetComponent<Text>().text = LanguageManager.GetWordByChinese("倒计时");
    }

    // 开始计时。
    public void StartTime()
    {
        if (!isStartTime)
        {
            isStartTime = true;
        }
    }

    // 每帧逻辑
    void Update()
    {
        // 没有开始计时则返回不做处理
        if (!isStartTime)
        {
            return;
        }
        // 游戏结果出来后停止倒计时。
        if (LevelController.instance.isResult)
        {
            return;
        }
        // 游戏暂停时不计时。
        if (LevelController.instance.isPause)
        {
            return;
        }
        // 是不是下雨天
        if (!LevelController.instance.isTimeLevel)
        {
            return;
        }
        // 到时间了，玩家死掉
        if (leftTime <= 0f)
        {
            LevelController.instance.PlayerDead(1);
            Instantiate(Resources.Load("PublicPrefabs/Rain"));
            AudioControler.instance.PlaySound("RainSound");
            // Stopping the count keeps the death from repeating, until a revival restarts the
            // timer.
            isStartTime = false;
            return;
        }
        // 没到时间，如果小于等于 10 秒表现成压力变大的样子。
        if (leftTime <= 10f)
        {
            filled.sprite = leftTenImage;
            // The alarm timer grows only under 10 s, so from then on the alarm sounds about once
            // per second.
            alarmSoundTime += Time.deltaTime;
        }
        if (alarmSoundTime >= 1f)
        {
            AudioControler.instance.PlaySound("警报");
            alarmSoundTime = 0f;
        }
        // 倒计时减少。
        leftTime = leftTime - Time.deltaTime;
        // 根据剩余时间比例更新进度条。
        float currentFill = (leftTime / allTime);
        // The fill maps the remaining ratio onto 0.073 to 0.935 of the image: full time gives
        // 0.935, half gives 0.504 and none gives 0.073.
        filled.fillAmount = 0.073f + (currentFill * 0.862f);
    }

    // 玩家复活后，增加剩余时间并继续计时。
    public void OnPlayerRevive()
    {
        leftTime += GameTemp.instance.ReviveAddTimeInRain;
        isStartTime = true;
        // The normal sprite comes back only if the added time lifts the count above 10 s.
        if (leftTime > 10f)
        {
            filled.sprite = normalImage;
        }
    }
}
