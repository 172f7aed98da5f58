/*
 * Manages the skin button's reward hints, tied to a saved count of three-star levels. Milestones
 * are every third count up to 15, and the saved HintReward (default 3) holds the next milestone
 * still to announce. On Start a match blinks the button, moves HintReward on by 3 and raises a
 * saved unread count shown as a badge; Close and CloseMessage clear it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 皮肤按钮的总管理器
/// </summary>
public class SkinBtnControl : MonoBehaviour {
    public static SkinBtnControl instance;

    public GameObject skinBtn;

    int currentThreeStarCount;
    int[] needThreeStarList = { 3,6,9,12,15};

    public GameObject skinPanel;

    public bool isShowReward;

    int messageCount = 0;
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
       messageCount = PlayerPrefs.GetInt("MessageCount", 0);
        if (messageCount>0)
        {
            ShowMessage();

        }
        else
        {
            CloseMessage();
        }

            currentThreeStarCount = PlayerPrefs.GetInt("currentThreeStarCount", 0);
            for (int i = 0; i < needThreeStarList.Length; i++)
            {

                // Needs an exact match on both: with count 6 and HintReward 6 the hint fires and
                // HintReward becomes 9; a count of 7, or a HintReward left behind the count,
                // matches nothing.
                if (currentThreeStarCount == needThreeStarList[i] && PlayerPrefs.GetInt("HintReward",3) == needThreeStarList[i])
                {
                    // Blinks the skin button by fading out and back in, ten times; the last
                    // callback leaves alpha at 1.
                    LeanTween.alphaCanvas(skinBtn.GetComponent<CanvasGroup>(), 0, 0.6f).setOnComplete(() => {
                        LeanTween.alphaCanvas(skinBtn.GetComponent<CanvasGroup>(), 1, 0.6f);
                    }).setLoopPingPong(10).setOnComplete(() =>
                    {
                        skinBtn.GetComponent<CanvasGroup>().alpha = 1;
                    });
                    PlayerPrefs.SetInt("HintReward", needThreeStarList[i] + 3);
                    messageCount++;
                    PlayerPrefs.SetInt("MessageCount", messageCount);
                    ShowMessage();
                }
            }
        
       
    }

    void ShowMessage()
    {
        transform.Find("Message").gameObject.SetActive(true);
        transform.Find("Message/Count").GetComponent<Text>().text = messageCount+string.Empty;
    }
    /// <summary>
    /// 关闭
    /// </summary>
    void CloseMessage()
    {
        transform.Find("Message").gameObject.SetActive(false);
        transform.Find("Message/Count").GetComponent<Text>().text = 0+string.Empty;
        messageCount = 0;
        PlayerPrefs.SetInt("MessageCount", 0);
    }

    public void Close()
    {
        LevelController.instance.GameResume();
        if (transform.Find("Message").gameObject.activeInHierarchy)
        {
            CloseMessage();
        }
    }

    public void SkinBtnClick()
    {
		// Pauses the game while the panel is open; Close resumes it.
		LevelController.instance.GamePause ();
        AudioControler.instance.PlaySound("UI点击1");
        skinPanel.SetActive(true);
        LeanTween.alphaCanvas(skinPanel.GetComponent<CanvasGroup>(), 1, 0.3f);
    }


    public void JudgeThreeStar()
    {
        currentThreeStarCount = PlayerPrefs.GetInt("currentThreeStarCount", 0);
        for (int i = 0; i < needThreeStarList.Length; i++)
        {
           
            // Same test as Start, but it only spawns the hint prefab and leaves HintReward
            // unchanged, so each call with the same count spawns another one.
            if (currentThreeStarCount == needThreeStarList[i]&&PlayerPrefs.GetInt("HintReward",3)== needThreeStarList[i])
            {
                Instantiate(Resources.Load<GameObject>("PublicPrefabs/RewardHint"));
            }
        }
    }

    /// <summary>
    /// Only hides the badge; the saved count stays, so Start shows it again next time.
    /// </summary>
    public void OnClickCloseMessage()
    {
        transform.Find("Message").gameObject.SetActive(false);
    }




}
