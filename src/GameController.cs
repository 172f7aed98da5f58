/*
 * Keeps one persistent game-wide object that gives cached access to two manager components, screen
 * aspect data, and a current date and time. The date starts from the device clock.
 * GetCurrentDateStr asks a time server, stores the answer through the property setters and
 * restarts IETimer, which then advances the stored time in real seconds. Escape goes from the
 * AllLevel scene to Menu, and from Menu it exits the game. Scene changes go through a loading
 * panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    #region 单例模式
    public static GameController instance;
    #endregion

    #region 全局管理2017/4/29
    /// <summary>
    /// The component is looked up on first use and then cached, so it must sit on this same object.
    /// </summary>
    public UserManager userManager
    {
        get
        {
            if(_userManager==null)
            {
                _userManager = transform.GetComponent<UserManager>();
            }
            return _userManager;
        }
    }
    UserManager _userManager;
    #endregion

    #region Talking Data Manager
    public TalkingDataManager tdgaManager
    {
        get
        {
            if (_tdgaManager == null)
            {
                _tdgaManager = transform.GetComponent<TalkingDataManager>();
            }
            return _tdgaManager;
        }
    }
    TalkingDataManager _tdgaManager;
    #endregion

    #region 屏幕适配2017/4/25
    public float aspectRatio;           //屏幕宽高比
    public float preAspectRatio;        //预设宽高比
    public float bili;                  //当前宽高比/预设宽高比
    #endregion

    public string currentDateStr
    {
        get
        {
            // Until a server value is set, the first read caches the device date with slashes
            // turned into dashes, so later reads don't follow the clock past midnight.
            if (_currentDateStr == string.Empty)
            {
                _currentDateStr = System.DateTime.Now.ToShortDateString().Replace('/', '-');
            }
            return _currentDateStr;
        }
        set
        {
            _currentDateStr = value;
            Debug.Log("获取到网络时间_currentDateStr:" + _currentDateStr);
        }
    }
    private string _currentDateStr = string.Empty;

    /// <summary>
    /// 当前时间
    /// </summary>
    public DateTime currentDateTime
    {
        get
        {
            // Until the setter has run once, each read returns the device's current time. After
            // that it returns the stored value, which moves forward only through IETimer or
            // another set.
            if (!isInitCurrentDateTime)
            {
                _currentDateTime = System.DateTime.Now;
            }
            return _currentDateTime;
        }
        set
        {
            isInitCurrentDateTime = true;
            _currentDateTime = value;
        }
    }
    private bool isInitCurrentDateTime = false;
    private DateTime _currentDateTime;    //当前时间
    void Awake()
    {
        // Any later copy is deactivated, so its other singletons never wake, then destroyed.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
        //保证游戏周期内打开一次游戏
        DontDestroyOnLoad(gameObject);

        aspectRatio = (float)Screen.width / (float)Screen.height;

        preAspectRatio = 16f / 9f;
        // This is the ratio against 16:9: a 1920x1080 screen gives 1.0, and a 2160x1080 screen
        // gives 2.0 / 1.778 ≈ 1.125.
        bili = aspectRatio / preAspectRatio;
    }
    void Start()
    {
        //当前音量设置
        GetComponent<AudioSource>().volume = GameTemp.instance.Volume;
    }

    void Update()
    {
        //退出游戏
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Application.loadedLevelName == "AllLevel")
            {
                Application.LoadLevel("Menu");
            }
            if (Application.loadedLevelName == "Menu")
            {
                // On Android the game exits through the SDK's ExitGame instead of
                // Application.Quit.
                if(Application.platform==RuntimePlatform.Android)
                {
                    ObtaLor.JalreRiaSdk.instance.ExitGame();
                }
                else
                {
                    Application.Quit();
                }
              
                
            }

        }
    }
    public void LoadingScene(string name)
    {
        // The named scene is not loaded here; the name is handed to the loading panel's
        // StartLoading.
        LoadingPanel mLoadingPanel =  (LoadingPanel)UIManager.Instance.ShowPanel(UIPanelType.LoadingPanel);
        mLoadingPanel.StartLoading(name);
    }
    public void GetCurrentDateStr()
    {
        string url = "http://" + GameTools.timeServerHost + "/WebService1.asmx/GetDateTime";
        //http请求获取当前时间字符串
        StartCoroutine(GameTools.HttpGet(url, (WWW www) => {
            Debug.Log(www.text);
            try
            {
                // The server's text is parsed the same way on every device culture. Any failure,
                // whether parsing or the request, calls GetCurrentDateStr again.
                currentDateStr = DateTime.Parse(www.text, System.Globalization.CultureInfo.InvariantCulture).ToString("MM-dd-yyyy").Replace('/', '-');
                currentDateTime = DateTime.Parse(www.text, System.Globalization.CultureInfo.InvariantCulture);
                // Stopping by name first keeps a single timer running; two timers would each add
                // the elapsed time and move the clock forward twice as fast.
                StopCoroutine("IETimer");
                StartCoroutine("IETimer");
            }
            catch (Exception)
            {
                Debug.Log("重新获取时间！");
                GetCurrentDateStr();
            }          
        }, () =>
        {
            Debug.Log("重新获取时间！");
            GetCurrentDateStr();
        }));
    }
    IEnumerator IETimer()
    {
        // Realtime waits keep the clock running while time scale is 0. Each wake adds the real
        // time since the last, so a wait that overshoots by a frame doesn't lose it.
        WaitForSecondsRealtime wait = new WaitForSecondsRealtime(0.1f);
        float last = Time.realtimeSinceStartup;
        while (true)
        {
            yield return wait;
            currentDateTime = currentDateTime.AddSeconds(Time.realtimeSinceStartup - last);
            last = Time.realtimeSinceStartup;
        }
    }
    /// <summary>
    /// Serializable holder for an openid request parameter.
    /// </summary>
    [System.Serializable]
    public class WWWRequestPara
    {
        //请求参数openid
        public string openid;
    }
}
