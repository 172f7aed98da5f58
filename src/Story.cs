/*
 * Plays the opening cutscene, then moves to Level1. LevelStory1 sequences the title and
 * black-screen fades, three narration lines, scaled-in water drops and StoryCamera moves, then
 * hands off to Move. Move swaps the player for a bubble object, carries it to the goal leaf,
 * shrinks the player away and calls TiaoZhuan. Narration lines come from statement in order via
 * currentNum, and each new line pushes the previous one up, so at most two are on screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Story : MonoBehaviour {
    public static Story instance;
    /// <summary>
    /// UI image whose alpha is tweened: faded out at the start and faded in again before the next
    /// scene activates.
    /// </summary>
    public GameObject Black;
    //主角的transform
    private Transform PlayerTr;
    //露珠玩家
    private Transform PlayerBubbleTr;
    private GameObject UpTextGo;//最上面的字体go
    private GameObject DownTextGo;//下面的字体go
    GameObject NewTextGo;//新生成的字体go

    List<string> statement = new List<string>();//说话内容
    private float timer;
    private bool startTalk;
    public bool isWrite;
    //水精灵图片
    public Transform Stone;
    void Awake()
    {
        instance = this;
        statement.Add(LanguageManager.GetWordByChinese("清晨，池塘的荷叶上"));
        statement.Add(LanguageManager.GetWordByChinese("凝聚出一颗颗晶莹的露珠"));
        statement.Add(LanguageManager.GetWordByChinese("一颗苏醒过来的露珠在努力的收集并且走向终点"));
        statement.Add("发现了旁边荷叶上受伤的水精灵");
        statement.Add("露珠汇集到了水精灵周围");
        statement.Add("水精灵在露水的滋润下获得生机");
    }

    int currentNum;

    // Use this for initialization
    void Start () {
        PlayerTr = GameObject.Find("BJ/Water").transform.Find("玩家");
        // Hidden until Move swaps it in for the player.
        PlayerBubbleTr = GameObject.FindWithTag("PlayerBubble").transform;
        PlayerBubbleTr.gameObject.SetActive(false);
        storyText = Resources.Load("PublicPrefabs/StoryText") as GameObject;
        StartCoroutine("LevelStory1");
    }
    GameObject storyText;

    IEnumerator LevelStory1()
    {
        //显示题目
        LeanTween.alphaText(GameObject.Find("Canvas/Title").GetComponent<RectTransform>(), 1, 1f);
        yield return new WaitForSeconds(1.5f);
        LeanTween.alphaText(GameObject.Find("Canvas/Title").GetComponent<RectTransform>(), 0, 1.5f);
        yield return new WaitForSeconds(1.5f);
        //Fade in Black Scene
        LeanTween.alpha(Black.GetComponent<RectTransform>(), 0, 1f);
        yield return new WaitForSeconds(1.0f);
        //开始说话
        GenerateStoryText(statement[currentNum]);
        yield return new WaitForSeconds(3.0f);
        // The previous call advanced currentNum, so this shows the second statement.
        GenerateStoryText(statement[currentNum]);
        //生成水滴动画
        Transform water = GameObject.Find("BJ/Water").transform;
        // Every direct child of BJ/Water, the player included, is shrunk to zero and grown back
        // after a random delay.
        for (int i = 0; i < water.childCount; i++)
        {
            // The string overload of StartCoroutine is used here because it takes one argument to
            // pass to the coroutine.
            StartCoroutine("DelayGenerate", water.GetChild(i).gameObject);
        }
        yield return new WaitForSeconds(3.0f);
        //开始镜头跟随动画
        LeanTween.alpha(PlayerTr.Find("起点动态").gameObject, 1, 1.5f);
        PlayerTr.Find("起点动态").GetComponentInChildren<AutoRotate>().enabled = true;
        // From here the camera shrinks its orthographic size, pans to the finish leaf for about a
        // second, then returns to the player.
        Camera.main.GetComponent<StoryCamera>().isShrink = true;
        yield return new WaitForSeconds(2.0f);
        Camera.main.GetComponent<StoryCamera>().followTarget = GameObject.Find("BJ/Bg/荷叶Finish").transform;
        yield return new WaitForSeconds(1.0f);
        Camera.main.GetComponent<StoryCamera>().followTarget = PlayerTr;
        yield return new WaitForSeconds(0.8f);
        GenerateStoryText(statement[currentNum]);
        // Three 1.3 s hops over named drops. Move starts during the last one and runs on its own,
        // and the waits that follow here trigger nothing else.
        LeanTween.move(PlayerTr.gameObject, GameObject.Find("BJ/Water/水滴3").transform.position, 1.3f);
        yield return new WaitForSeconds(1.3f);
        LeanTween.move(PlayerTr.gameObject, GameObject.Find("BJ/Water/水滴4").transform.position, 1.3f);
        yield return new WaitForSeconds(1.3f);
        LeanTween.move(PlayerTr.gameObject, GameObject.Find("BJ/Water/水滴3 (1)").transform.position, 1.3f);
        StartCoroutine(Move());
        yield return new WaitForSeconds(7.0f);
        yield return new WaitForSeconds(2f);
    }
    //水滴动画
    IEnumerator DelayGenerate(GameObject go)
    {
        // The original scale is saved before zeroing so the tween can restore it.
        Vector3 temp = go.transform.localScale;
        go.transform.localScale = Vector3.zero;
        go.SetActive(true);
        // A uniform float delay between 0 and 1.5 s staggers the drops.
        float timer = Random.Range(0, 1.5f);
        yield return new WaitForSeconds(timer);
        LeanTween.scale(go, temp, 1.5f);
    }
    //生成说话文本
    //传入要生成的文本
    void GenerateStoryText(string value)
    {
        AudioControler.instance.PlaySound("Pause");
        NewTextGo = Instantiate(storyText, storyText.transform.position, Quaternion.identity);
        NewTextGo.GetComponent<Text>().text = value;
        NewTextGo.GetComponent<Text>().lineSpacing = 0.8f;
        NewTextGo.transform.SetParent(transform);
        // The prefab's position value is reused as a local position under this object.
        NewTextGo.transform.localPosition = storyText.transform.position;
        NewTextGo.transform.localScale = Vector3.one;
        // Called after the text is assigned because SetContent captures the current text and then
        // types it out.
        NewTextGo.GetComponent<TypeWrite2>().SetContent();
        // The first line only fills the lower slot. Each later line raises the current lower text
        // by 50 units, hides the upper one and shifts both slots.
        if (currentNum == 0)
        {
            DownTextGo = NewTextGo;//文本产生的位置
        }
        else
        {
            LeanTween.moveLocalY(DownTextGo, storyText.transform.position.y + 50f, 0.5f);
            if (UpTextGo)
            {
                UpTextGo.SetActive(false);
            }
            UpTextGo = DownTextGo;
            DownTextGo = NewTextGo;
        }
        currentNum++;
    }

    // Update is called once per frame
    void Update () {
     
    }
    //跳转方法
    public void TiaoZhuan()
    {
        // Loads Level1 with activation held, so the scene switches only once the black overlay has
        // fully faded in.
        AsyncOperation ao = SceneManager.LoadSceneAsync("Level1");
        GameTemp.instance.CurrentPlayingLevel = 1;
        //让场景加载完毕但不跳转
        ao.allowSceneActivation = false;
        LeanTween.alpha(Black.GetComponent<RectTransform>(), 1f, 1f).setOnComplete(delegate ()
        {
            ao.allowSceneActivation = true;
        });
    }
    IEnumerator Move()
    {
        yield return new WaitForSeconds(2.0f);
        // The bubble takes the player's place and scale, the player is hidden and the camera
        // follows the bubble.
        PlayerBubbleTr.position = PlayerTr.position;
        PlayerBubbleTr.localScale = PlayerTr.localScale;
        PlayerTr.gameObject.SetActive(false);
        PlayerBubbleTr.gameObject.SetActive(true);
        Camera.main.GetComponent<StoryCamera>().followTarget = PlayerBubbleTr;
        LeanTween.scale(PlayerBubbleTr.gameObject, PlayerTr.localScale, 0.3f);//气泡变大
        GameObject.Find("SkillCanvas").GetComponent<StoryBubble>().StartBubble();
        yield return new WaitForSeconds(0.3f);
        // Fixed local destination; the 3 s wait that follows matches the tween's length.
        LeanTween.moveLocal(PlayerBubbleTr.gameObject, new Vector3(2.765f, 0.817f, 0), 3);
        yield return new WaitForSeconds(3f);
        // The player reappears at the bubble's end point, and the bubble shrinks by 0.1 before
        // being hidden.
        PlayerTr.position = PlayerBubbleTr.position;
        PlayerTr.gameObject.SetActive(true);
        LeanTween.scale(PlayerBubbleTr.gameObject, Vector3.one * (PlayerBubbleTr.localScale.x - 0.1f), 0.3f)
            .setOnComplete(delegate ()
            {
                PlayerBubbleTr.gameObject.SetActive(false);
            });
        yield return new WaitForSeconds(0.3f);
        // The player slides to local x 3 while shrinking to 0.2, then fades, and the goal water
        // shrinks at the same time. The scene change starts once these 0.8 s tweens finish.
        LeanTween.moveLocalX(PlayerTr.gameObject, 3, 0.8f);
        LeanTween.scale(PlayerTr.gameObject, Vector3.one * 0.2f, 0.8f).setOnComplete(delegate ()
        {
            LeanTween.alpha(PlayerTr.gameObject, 0, 0.3f);
        });
        LeanTween.scale(GameObject.Find("BJ/Bg/荷叶Finish/水"), Vector3.one * 0.7f, 0.8f);
        yield return new WaitForSeconds(0.8f);
        TiaoZhuan();
    }
}
