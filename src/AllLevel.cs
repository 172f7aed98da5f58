/*
 * Sets up a level-select screen. Each button in ButtonArray gets a click handler, and the button
 * named after the saved "Level" number starts highlighted. HaveLightButton holds the one
 * highlighted button, so each click highlights the clicked button and clears the previous one.
 * Clicks on level 1 or on level 7 and above can also record a first-visit key or open the
 * UnLockLevel panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AllLevel : MonoBehaviour {

    public Button[] ButtonArray = new Button[0];        //所有股关卡的数组
    private GameObject HaveLightButton;            //最高等级的
    public Sprite jiesuoImage;                      //解锁关卡的图片
	// Use this for initialization
	void Start () {
        // The Canvas music volume comes from the saved "Volume" value, or 1.0 when none is stored.
        GameObject.Find("Canvas").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Volume", 1.0f);
        foreach (Button item in ButtonArray)
        {
            // Button names must be "Level" plus a number: Remove(0, 5) drops those five letters,
            // so "Level7" parses to 7.
            string levelName = item.name;
            GameObject go = item.gameObject;
            //得到最高等级的按钮 进行放大
            if (item.name == "Level"+PlayerPrefs.GetInt("Level", 1))
            {
                //进入场景就开始放大
                item.GetComponent<LevelBroad>().SetBgBroad();
                HaveLightButton = item.gameObject;
            }
            //添加点击事件
            item.onClick.AddListener(() => {
                //点击到谁谁放大
                go.GetComponent<LevelBroad>().SetBgBroad();
                //如果不是同一个按钮 还原上一个按钮
                if(HaveLightButton != null && HaveLightButton.name!=item.name)
                {
                    //上一关按钮不再发光(变回正常)
                    HaveLightButton.GetComponent<LevelBroad>().HideBgBroad();
                }
                HaveLightButton = go;
                AudioControler.instance.PlaySound("游戏主界面LOGO音效");
                // 第一关的情况下看是否需要指引
                if(int.Parse(levelName.Remove(0,5))==1)
                {
                    //如果没有GuanQaNoobKey级别1的时候要跳转到指引
                    if(!PlayerPrefs.HasKey("guanqa1zhiyin"))
                    {
                        PlayerPrefs.SetString("guanqa1zhiyin", "hasValue");
                        return;
                    }
                }
                //如果是第二页点击 解锁第二页               
               else if (int.Parse(levelName.Remove(0, 5)) >= 7 && PP.LevelUnLock != 3)
                {
                    //解锁第二页
                    GameObject.Find("Canvas").transform.Find("UnLockLevel").gameObject.SetActive(true);
                    return;
                }
            });
        }
    }
}
