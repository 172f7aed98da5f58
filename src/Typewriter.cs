/*
 * Same typing effect as TypeWrite2, but it starts by itself in OnEnable, always plays the typing
 * sound and leaves the text color alone. Each re-enable types again from whatever the Text
 * currently shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class Typewriter : MonoBehaviour {
    private string sContent; // 文本内容
    private int curPos; // 当前打印的字符数
    public float fSpeed = 0.1f; // 速度
    private Text Showtext; // 显示内容
    // Use this for initialization
    void OnEnable () {
        Showtext = GetComponent<Text>();
        AudioControler.instance.PlaySound("打字机");
        SetContent();
    }

    // 初始化内容，数据
    private void SetContent()
    {
        curPos = 0;
        sContent = Showtext.text; // 保存文本内容
        Showtext.text = string.Empty;
        // Starts at time zero, so the first character appears at once.
        InvokeRepeating("Typing", 0f, fSpeed);
    }
	// Update is called once per frame
	void Update () {
        // Text that is changed elsewhere into something not contained in sContent becomes the new
        // line to type.
        if (!sContent.Contains(Showtext.text) ) // 重置对话内容
        {
            Debug.Log("typing");
            CancelInvoke("Typing");
            SetContent();
        }
    }

    // 逐个打印文本
    void Typing()
    {
        if ((sContent.Length - 1) == curPos) // 判断是否打印完毕
        {
            CancelInvoke("Typing");
            AudioControler.instance.StopOneClip();
        }
        Showtext.text += sContent.Substring(curPos, 1); // 拼接新的字符串
        curPos++; // 更新下标索引，方便拼接下一个新的字符串
    }
}
