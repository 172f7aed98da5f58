/*
 * Shows one-time, in-level tutorial hints on the main panel and remembers through PlayerPrefs
 * which of them have been shown. Each ShowHintInLevel method first checks its flag and returns if
 * it is 1. Otherwise it pauses the level, fills the hint's text and font size for the current
 * language, and fades the hint in. It then wires the step buttons, where the final button hides
 * the hint and resumes the level, and sets the flag. The controller registers itself with
 * UIController in Awake and unregisters in OnDestroy, and exposes itself through the static
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintInLevelController : BaseController
{

    /// <summary>
    /// 面板
    /// </summary>
    GameObject panel;

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened controller.
    /// </summary>
    public static HintInLevelController instance;

    /// <summary>
    /// The type tag used when the controller registers with UIController.
    /// </summary>
    public override UIControllerType ThisControllerType
    {

        get
        {
            return UIControllerType.HintInLevelController;
        }
    }

    /// <summary>
    /// 在关卡中已显示过第一种提示
    /// </summary>
    private int _HintInLevel_Hint1;
    /// <summary>
    /// Holds 1 once the first hint has been shown and 0 otherwise; the getter reads only the cached
    /// field.
    /// </summary>
    public int HintInLevel_Hint1
    {
        get
        {
            return _HintInLevel_Hint1;
        }
        set
        {
            // The setter saves to PlayerPrefs immediately, so the flag is stored before the cached
            // field changes.
            PlayerPrefs.SetInt("HintInLevel_Hint1", value);
            PlayerPrefs.Save();
            _HintInLevel_Hint1 = value;
        }
    }

    /// <summary>
    /// 在关卡中已显示过第二种提示
    /// </summary>
    private int _HintInLevel_Hint2;
    public int HintInLevel_Hint2
    {
        get
        {
            return _HintInLevel_Hint2;
        }
        set
        {
            PlayerPrefs.SetInt("HintInLevel_Hint2", value);
            PlayerPrefs.Save();
            _HintInLevel_Hint2 = value;
        }
    }
    /// <summary>
    /// 在关卡中已显示过第五种提示
    /// </summary>
    private int _HintInLevel_Hint5;
    public int HintInLevel_Hint5
    {
        get
        {
            return _HintInLevel_Hint5;
        }
        set
        {
            PlayerPrefs.SetInt("HintInLevel_Hint5", value);
            PlayerPrefs.Save();
            _HintInLevel_Hint5 = value;
        }
    }

    public override void Awake()
    {
        instance = this;
        UIController.instance.RegisterController(this);
        // The loaded values go through the setters, so every Awake also writes the same values
        // back and calls PlayerPrefs.Save three times.
        HintInLevel_Hint1 = PlayerPrefs.GetInt("HintInLevel_Hint1", 0);
        HintInLevel_Hint2 = PlayerPrefs.GetInt("HintInLevel_Hint2", 0);
        HintInLevel_Hint5 = PlayerPrefs.GetInt("HintInLevel_Hint5", 0);
    }



    public override void OnDestroy()
    {
        UIController.instance.UnRegisterController(this);
    }

    /// <summary>
    /// <para>判断该种提示是否已经使用</para>
    /// </summary>
    public bool JudgeShowHintByID(int id)
    {
        // Returns false only when the hint's flag is 1. Id 1 maps to Hint1, id 2 maps to Hint2,
        // and id 3 maps to the Hint5 flag. Any other id, such as 5, returns true.
        if (id == 1 && HintInLevel_Hint1 == 1)
        {
            return false;
        }
        else if (id == 2 && HintInLevel_Hint2 == 1)
        {
            return false;
        }
        else if (id == 3 && HintInLevel_Hint5 == 1)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// <para>显示关卡中的提示1</para>
    /// </summary>
    public void ShowHintInLevel1()
    {
        // A flag of 1 means the hint was already shown, so the level is not paused.
        if (HintInLevel_Hint1 == 1)
        {
            return;
        }
        // The level is paused here but is resumed only by the final step's button, so it stays
        // paused until that button is clicked.
        LevelController.instance.GamePause();
        // Find throws if the MainPanel has no child named HintInLevel1, or if any of the step
        // paths below are missing.
        GameObject hint = UIManager.Instance.GetPanelGameObject(UIPanelType.MainPanel).transform.Find("HintInLevel1").gameObject;
        hint.transform.Find("diyibu/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("右上角花朵代表所收集的露珠数量，直接代表通关星级。");
        hint.transform.Find("diyibu/Button/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("下一步");
        // English and Russian text uses size 21, and every other language uses 35.
        if (LanguageManager.currentSystemLanguage == SystemLanguage.English || LanguageManager.currentSystemLanguage == SystemLanguage.Russian)
        {
            hint.transform.Find("diyibu/Text").GetComponent<Text>().fontSize = 21;
        }
        else
        {
            hint.transform.Find("diyibu/Text").GetComponent<Text>().fontSize = 35;
        }
        hint.transform.Find("dierbu/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("不同的天气，露珠会有不同的状态，每天都要注意天气。");
        hint.transform.Find("dierbu/Button/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("下一步");
        if (LanguageManager.currentSystemLanguage == SystemLanguage.English || LanguageManager.currentSystemLanguage == SystemLanguage.Russian)
        {
            hint.transform.Find("dierbu/Text").GetComponent<Text>().fontSize = 21;
        }
        else
        {
            hint.transform.Find("dierbu/Text").GetComponent<Text>().fontSize = 35;
        }
        hint.SetActive(true);
        // Alpha is reset to 0 so the 0.3 second tween always fades from fully transparent to 1.
        hint.GetComponent<CanvasGroup>().alpha = 0;
        LeanTween.alphaCanvas(hint.GetComponent<CanvasGroup>(), 1, 0.3f);
        hint.transform.Find("diyibu").gameObject.SetActive(true);
        // The first step's button only swaps to the second step; the hint stays open and the level
        // stays paused.
        hint.transform.Find("diyibu/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            hint.transform.Find("diyibu").gameObject.SetActive(false);
            hint.transform.Find("dierbu").gameObject.SetActive(true);
        });
        hint.transform.Find("dierbu/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            hint.SetActive(false);
            LevelController.instance.GameResume();
        });
        // The flag is set and saved when the hint opens, not when it is dismissed, so closing the
        // app mid-hint still counts it as shown.
        HintInLevel_Hint1 = 1;
    }

    /// <summary>
    /// <para>显示关卡中的提示2</para>
    /// </summary>
    public void ShowHintInLevel2()
    {
        // The hint is a single step, so its first button both closes it and resumes the level.
        if (HintInLevel_Hint2 == 1)
        {
            return;
        }
        LevelController.instance.GamePause();
        GameObject hint = UIManager.Instance.GetPanelGameObject(UIPanelType.MainPanel).transform.Find("HintInLevel2").gameObject;
        hint.transform.Find("diyibu/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("释放技能可以变成空气形态，可以用来飞到上片或下片荷叶。");
        hint.transform.Find("diyibu/Button/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("下一步");
        if (LanguageManager.currentSystemLanguage == SystemLanguage.English || LanguageManager.currentSystemLanguage == SystemLanguage.Russian)
        {
            hint.transform.Find("diyibu/Text").GetComponent<Text>().fontSize = 21;
        }
        else
        {
            hint.transform.Find("diyibu/Text").GetComponent<Text>().fontSize = 35;
        }
        hint.SetActive(true);
        hint.GetComponent<CanvasGroup>().alpha = 0;
        LeanTween.alphaCanvas(hint.GetComponent<CanvasGroup>(), 1, 0.3f);
        hint.transform.Find("diyibu").gameObject.SetActive(true);
        hint.transform.Find("diyibu/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            hint.SetActive(false);
            LevelController.instance.GameResume();
        });
        HintInLevel_Hint2 = 1;
    }

    /// <summary>
    /// <para>显示关卡中的提示5</para>
    /// </summary>
    public void ShowHintInLevel5()
    {
        if (HintInLevel_Hint5 == 1)
        {
            return;
        }
        LevelController.instance.GamePause();
        // Uses the same HintInLevel2 object and text as ShowHintInLevel2, but gates on and sets
        // the separate Hint5 flag.
        GameObject hint = UIManager.Instance.GetPanelGameObject(UIPanelType.MainPanel).transform.Find("HintInLevel2").gameObject;
        hint.transform.Find("diyibu/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("释放技能可以变成空气形态，可以用来飞到上片或下片荷叶。");
        hint.transform.Find("diyibu/Button/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("下一步");
        if (LanguageManager.currentSystemLanguage == SystemLanguage.English || LanguageManager.currentSystemLanguage == SystemLanguage.Russian)
        {
            hint.transform.Find("diyibu/Text").GetComponent<Text>().fontSize = 21;
        }
        else
        {
            hint.transform.Find("diyibu/Text").GetComponent<Text>().fontSize = 35;
        }
        hint.SetActive(true);
        hint.GetComponent<CanvasGroup>().alpha = 0;
        LeanTween.alphaCanvas(hint.GetComponent<CanvasGroup>(), 1, 0.3f);
        hint.transform.Find("diyibu").gameObject.SetActive(true);
        hint.transform.Find("diyibu/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            hint.SetActive(false);
            LevelController.instance.GameResume();
        });
        HintInLevel_Hint5 = 1;
    }


    /// <summary>
    /// Has an empty body.
    /// </summary>
    public override void RegisterPanel(GameObject go)
    {

    }


}
