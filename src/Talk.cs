/*
 * Shows tutorial dialogue one sentence at a time and freezes player movement while it is on
 * screen. Start fills TalkList with pages of sentences for the current level; other code opens a
 * page with SetText(id), and each accepted tap advances through its sentences via NextTalk.
 * Leaving a page's last sentence hides the box, points the camera back at the player and, unless
 * paused, restarts the level timer and movement.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Talk : MonoBehaviour
{

    /// <summary>
    /// Each entry is one page; currentNum indexes the page and currentArrayNum the sentence within
    /// it.
    /// </summary>
    public List<string[]> TalkList = new List<string[]>();

    public static Talk instance;
    GameObject main;
    Text talkText;
    int currentNum;
    int currentArrayNum;
    public bool startTalk;
    public bool endTalk;
    float timer;
    float tapTimer;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Level 1 gets six pages at indexes 0 to 5; each later matching check adds one page.
        if (LevelController.instance.playingLevel == 1)
        {
            string[] LevelOneSentence1 = { "欢迎来到荷露的指引关卡，在这里您将学习到荷露的基础操作玩法！", "现在我们利用手机重力感应控制露珠移动到下一片荷叶！" };

            string[] LevelOneSentence2 = { "做的好，我们继续控制露珠上下左右移动吧！" };

            string[] LevelOneSentence3 = { "很好，但是如果我们不慎落入水中就得重新开始游戏了！" };

            string[] LevelOneSentence4 = { "这里是关卡的终点，控制露珠走到这里任务就完成了！", "下面我们来控制露珠吃水珠吧,吃水珠会增加自己的体积和分数！" };

            string[] LevelOneSentence5 = { "每关结束后，都会有我们本关的星级判定，花朵数用来开启下一关并且累积成就！" };
            string[] LevelOneSentence6 = { "如果本关成绩判定小于两朵花，将开启下一关失败!" };

            TalkList.Add(LevelOneSentence1);
            TalkList.Add(LevelOneSentence2);
            TalkList.Add(LevelOneSentence3);
            TalkList.Add(LevelOneSentence4);
            TalkList.Add(LevelOneSentence5);
            TalkList.Add(LevelOneSentence6);
        }

        if (Application.loadedLevelName == "HideLevel1")
        {
            string[] HideLevel1Sentence1 = { "快看，鱼儿被困到露珠里了。", "我们去解救它吧，那样会增加鱼儿对我们的好感度，对我们以后的旅行有帮助！"};
            TalkList.Add(HideLevel1Sentence1);
        }
        if (LevelController.instance.playingLevel == 10)
        {


        }
        if (LevelController.instance.playingLevel == 21)
        {
            string[] LevelSecSentence1 = { "在倒计时关卡中，露珠会不断生成，走到传送点可以返回初始位置！", "我们要在规定时间内达到三星，终点会随机出现在一片荷叶上，快去发现它吧！" };
        
            TalkList.Add(LevelSecSentence1);
        }
        if (LevelController.instance.playingLevel == 23)
        {
            string[] LevelBubbleSentence1 = { "在这类关卡中，你开始将获得最大体积，随着时间的推移，体积会慢慢减小直至死亡！", "但是，吃掉水珠会维持我们的体积!所以快速通关的同时也要注意吃水珠哦！" };

            TalkList.Add(LevelBubbleSentence1);
        }

        main = transform.Find("Main").gameObject;
        talkText = main.transform.Find("Text").GetComponent<Text>();
    }


    public void SetText()
    {
        if (!main.activeInHierarchy)
        {
            main.SetActive(true);
        }

        // Moved to last sibling so the dialogue draws above the other UI under the same parent.
        transform.SetAsLastSibling();
        LevelController.instance.CanMove = false;
        // Needs currentNum to name an existing page; after the last page ends it points one past
        // the end.
        talkText.text = TalkList[currentNum][currentArrayNum];

        startTalk = true;

        // Disabling then enabling the Typewriter makes Unity run its OnDisable and OnEnable again,
        // restarting it on the new text.
        talkText.GetComponent<Typewriter>().enabled = false;
        talkText.GetComponent<Typewriter>().enabled = true;
    }


    public void SetText(int id)
    {
      
        // Starts page id from its first sentence; the no-argument overload continues from the
        // stored indexes.
        currentNum = id;
        currentArrayNum = 0;

        if (!main.activeInHierarchy)
        {
            main.SetActive(true);
        }

        transform.SetAsLastSibling();
        LevelController.instance.CanMove = false;
        talkText.text = TalkList[currentNum][currentArrayNum];

        startTalk = true;

        talkText.GetComponent<Typewriter>().enabled = false;
        talkText.GetComponent<Typewriter>().enabled = true;
    }

    void Update()
    {
        if (startTalk)
        {
            tapTimer += Time.deltaTime;
            timer += Time.deltaTime;

            if (timer >= 5)
            {
            }
            if (Input.GetMouseButtonDown(0))
            {
                // Taps less than 0.5 seconds apart are ignored so pages are not skipped; tapTimer
                // only resets on an accepted tap.
                if (tapTimer >= 0.5f)
                {
                    NextTalk();
                    tapTimer = 0;
                }
            }
        }
    }

    void NextTalk()
    {
        currentArrayNum++;
        // On level 1, moving to the second sentence of page 3 places the player on the first leaf
        // under LotusLeaf and enables the finish trigger's collider.
        if (LevelController.instance.playingLevel == 1 && currentNum == 3 && currentArrayNum == 1)
        {
			LevelController.instance.PlayerTr.SetParent (GameObject.Find ("2DGame/LevelPrefabs" + LevelController.instance.playingLevel + "/LotusLeaf").transform.GetChild (0));
			LevelController.instance.PlayerTr.localPosition = new Vector3 (0, 0, -1);

			GameObject.FindWithTag ("Finish").GetComponent<CircleCollider2D> ().enabled = true;
        }

        // Example: page 3 has two sentences, so the tap at index 1 makes it 2, ends the page and
        // leaves currentNum at 4 for the next SetText.
        if (currentArrayNum > TalkList[currentNum].Length - 1)
        {
            currentNum++;
            currentArrayNum = 0;


            startTalk = false;
            endTalk = true;
            timer = 0;

            main.SetActive(false);

            Camera.main.GetComponent<CameraFollow2>().FollowTarget = LevelController.instance.PlayerTr;
            // If paused here, neither the timer nor movement is restarted by this method.
            if (!LevelController.instance.isPause)
            {
                LeftTimeController.instance.StartTime();
                LevelController.instance.CanMove = true;
            }

        }
        else
        {
            timer = 0;
            SetText();
        }

    }

    public void ShowRightSlider(string value)
    {
        transform.SetAsLastSibling();
        transform.Find("RightSlider").gameObject.SetActive(true);
        transform.Find("RightSlider/Text").GetComponent<Text>().text = value;
    }

    public void HideRightSlider()
    {
		if (transform.Find ("RightSlider")) {
			transform.Find ("RightSlider").gameObject.SetActive (false);
		}
    }
}
