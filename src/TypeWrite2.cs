/*
 * Typewriter text effect that must be started explicitly. SetContent takes the Text's current
 * string, clears it and re-adds one character every fSpeed seconds. Update restarts the effect if
 * something else sets text that is not part of the stored string.
 */
using UnityEngine;
using UnityEngine.UI;

public class TypeWrite2 : MonoBehaviour
{
    /// <summary>
    /// 每句对话的总内容
    /// </summary>
    private string sContent;
    /// <summary>
    /// 当前对话的字数
    /// </summary>
    private int curPos;
    /// <summary>
    /// 文字间隔时间
    /// </summary>
    public float fSpeed = 0.1f;
    /// <summary>
    /// 显示对话内容
    /// </summary>
    private Text Showtext;
    /// <summary>
    /// When true, Start plays the typing sound unless AudioControler's source is already playing.
    /// </summary>
    public bool isPlayWriteSound = true;

    void OnEnable()
    {
        Showtext = GetComponent<Text>();
    }

    void Start()
    {
        if (isPlayWriteSound&&!AudioControler.instance.GetComponent<AudioSource>().isPlaying)
        {
            AudioControler.instance.PlaySound("打字机");
        }
    }
    //初始化的方法
    public void SetContent()
    {
        curPos = 0;

        sContent = Showtext.text; // 保存文本内容
        Showtext.text = string.Empty;

        GetComponent<Text>().color = new Color(1, 1, 1, 1);
        // fSpeed is read only here, so changing it mid-line has no effect until the next
        // SetContent.
        InvokeRepeating("Typing", 0f, fSpeed);
    }

    // Update is called once per frame
    void Update()
    {
        // sContent is null until SetContent runs, so SetContent must be called before this
        // component's first Update, as Story does right after instantiating.
        if (!sContent.Contains(Showtext.text)) // 重置对话内容
        {
            Debug.Log("typing");
            CancelInvoke("Typing");
            SetContent();
        }
    }

    void Typing()
    {
        // The last character is still appended after cancelling: for "abc", curPos 0, 1 and 2 add
        // a, b and c, and the third call stops the repeat. An empty string never meets this check,
        // and Substring throws.
        if ((sContent.Length - 1) == curPos) // 判断是否打印完毕
        {
            CancelInvoke("Typing");
            AudioControler.instance.StopOneClip();
        }
        Showtext.text += sContent.Substring(curPos, 1); // 拼接新的字符串
        curPos++; // 更新下标索引，方便拼接下一个新的字符串
    }
}
