/*
 * Shows one-time tutorial captions for some levels. Start picks a coroutine by LevelController's
 * playingLevel and writes a PlayerPrefs key, so the sequence is skipped on later plays once that
 * key exists. Each coroutine waits on time, on the Ready panel closing, or on the name of the leaf
 * the player is parented to. It then calls SetText, which hides the previous caption and builds a
 * new one from the StoryText prefab under this object. SkillHint and hideLevel1Text follow the
 * same path; hideLevel1Text is started through the public HideLevel1Text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelStory : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so a LevelStory that wakes later replaces this reference.
    /// </summary>
    public static LevelStory instance;

    /// <summary>
    /// Template loaded in Start and cloned by SetText, so no caption can be shown before Start has
    /// run.
    /// </summary>
    GameObject storyText;
    /// <summary>
    /// The caption now shown; SetText deactivates it before making the next, so only the newest
    /// caption stays active.
    /// </summary>
    GameObject currentCaption;

    void Awake() {
        instance = this;
    }

    // Start is called before the first frame update
    void Start() {
        storyText = Resources.Load("PublicPrefabs/StoryText") as GameObject;
        // Every level with a story uses the same check: the key is the fixed prefix plus the level
        // number, e.g. level 3 appends 3. The key is written in the same frame the coroutine
        // starts, so leaving mid-story still marks it as seen. StartCoroutine by string finds the
        // method by name, so renaming a Story method stops its sequence from starting.
        if (LevelController.instance.playingLevel == 1 && !PlayerPrefs.HasKey("guanqashuoming" + LevelController.instance.playingLevel)) {
            StartCoroutine("Story1");
            PlayerPrefs.SetString("guanqashuoming" + LevelController.instance.playingLevel, "hasValue");
        }

        if (LevelController.instance.playingLevel == 2 && !PlayerPrefs.HasKey("guanqashuoming" + LevelController.instance.playingLevel)) {
            StartCoroutine("Story2");
            PlayerPrefs.SetString("guanqashuoming" + LevelController.instance.playingLevel, "hasValue");
        }

        if (LevelController.instance.playingLevel == 3 && !PlayerPrefs.HasKey("guanqashuoming" + LevelController.instance.playingLevel)) {
            StartCoroutine("Story3");
            PlayerPrefs.SetString("guanqashuoming" + LevelController.instance.playingLevel, "hasValue");
        }

        if (LevelController.instance.playingLevel == 4 && !PlayerPrefs.HasKey("guanqashuoming" + LevelController.instance.playingLevel)) {
            StartCoroutine("Story4");
            PlayerPrefs.SetString("guanqashuoming" + LevelController.instance.playingLevel, "hasValue");
        }

        if (LevelController.instance.playingLevel == 5 && !PlayerPrefs.HasKey("guanqashuoming" + LevelController.instance.playingLevel)) {
            StartCoroutine("Story5");
            PlayerPrefs.SetString("guanqashuoming" + LevelController.instance.playingLevel, "hasValue");
        }

        if (LevelController.instance.playingLevel == 6 && !PlayerPrefs.HasKey("guanqashuoming" + LevelController.instance.playingLevel)) {
            StartCoroutine("Story6");
            PlayerPrefs.SetString("guanqashuoming" + LevelController.instance.playingLevel, "hasValue");
        }

        // Levels 7 to 9 and 11 to 13 have no entry here and show no story.
        if (LevelController.instance.playingLevel == 10 && !PlayerPrefs.HasKey("guanqashuoming" + LevelController.instance.playingLevel)) {
            StartCoroutine("Story10");
            PlayerPrefs.SetString("guanqashuoming" + LevelController.instance.playingLevel, "hasValue");
        }

        if (LevelController.instance.playingLevel == 14 && !PlayerPrefs.HasKey("guanqashuoming" + LevelController.instance.playingLevel)) {
            StartCoroutine("Story14");
            PlayerPrefs.SetString("guanqashuoming" + LevelController.instance.playingLevel, "hasValue");
        }

    }

    /// <summary>
    /// Overload for captions whose typing sound must be switched; apart from setting
    /// TypeWrite2.isPlayWriteSound it matches the one-argument version.
    /// </summary>
    void SetText(string value, bool isPlayWriteSound) {
        if (currentCaption) {
            currentCaption.SetActive(false);
        }

        currentCaption = Instantiate(storyText, storyText.transform.position, Quaternion.identity);
        currentCaption.name = storyText.name;
        currentCaption.GetComponent<Text>().text = value;
        currentCaption.transform.SetParent(transform);
        // After reparenting, the prefab's world position is reused as the local position, so the
        // caption sits at the prefab's layout offset under this object.
        currentCaption.transform.localPosition = storyText.transform.position;
        // SetParent keeps world scale by default, so the local scale is reset to one to avoid
        // distortion under a scaled parent.
        currentCaption.transform.localScale = Vector3.one;
        currentCaption.GetComponent<TypeWrite2>().SetContent();
        currentCaption.GetComponent<TypeWrite2>().isPlayWriteSound = isPlayWriteSound;
        currentCaption.AddComponent<StoryTextDestory>();
    }

    void SetText(string value) {
        if (currentCaption) {
            currentCaption.SetActive(false);
        }

        currentCaption = Instantiate(storyText, storyText.transform.position, Quaternion.identity);
        currentCaption.name = storyText.name;
        currentCaption.GetComponent<Text>().text = value;
        currentCaption.transform.SetParent(transform);
        currentCaption.transform.localPosition = storyText.transform.position;
        currentCaption.transform.localScale = Vector3.one;
        currentCaption.GetComponent<TypeWrite2>().SetContent();
        currentCaption.AddComponent<StoryTextDestory>();
    }

    IEnumerator Story1() {
        yield return new WaitForSeconds(2);
        // The Ready panel must be hidden before the first caption appears; the two-second wait
        // comes first.
        yield return new WaitUntil(() => !Ready.instance.isShow);
        SetText("多云是最好的天气了！");
        yield return new WaitForSeconds(5);
        SetText("我需要收集更多的露珠");
        // PlayerExit reparents the player onto each leaf it lands on, so this is checked every
        // frame until the player reaches the leaf with this exact name.
        yield return new WaitUntil(() => LevelController.instance.PlayerTr.parent.name == "荷叶6");
        SetText("汇入终点");

    }

    IEnumerator Story2() {
        // Instantiate appends (Clone) to object names, so these strings must match the runtime
        // leaf names exactly.
        yield return new WaitUntil(() => LevelController.instance.PlayerTr.parent.name == "荷叶2(Clone)");
        SetText("雨天会有时间限制");
        yield return new WaitForSeconds(3);
        SetText("收集足够的露珠再去下一片荷叶");
        yield return new WaitUntil(() => LevelController.instance.PlayerTr.parent.name == "荷叶2(Clone)4");
        // SkillHint runs as its own coroutine, so Story2 ends here while the hint continues.
        StartCoroutine("SkillHint", "技能可以飞行一段时间，回到上一片荷叶");
    }

    IEnumerator Story3() {
        yield return new WaitUntil(() => LevelController.instance.PlayerTr.parent.name == "荷叶4");
        SetText("注意，晴天时露珠会慢慢蒸发缩小直至死亡！");
    }

    IEnumerator Story4() {
        yield return new WaitUntil(() => LevelController.instance.PlayerTr.parent.name == "荷叶5(Clone)");
        SetText("感觉操作太灵敏或者迟钝？");
        yield return new WaitForSeconds(3);
        SetText("可以在暂停界面调节灵敏度");
        // The PauseHand fades in and out eight times.
        LeanTween.alpha(GameObject.Find("Canvas/PauseHand").GetComponent<RectTransform>(), 1, 0.75f).setOnComplete(() => {
            LeanTween.alpha(GameObject.Find("Canvas/PauseHand").GetComponent<RectTransform>(), 0, 0.75f);
        }).setLoopPingPong(8);
    }

    IEnumerator Story5() {
        yield return new WaitUntil(() => LevelController.instance.PlayerTr.parent.name == "荷叶2");
        StartCoroutine("SkillHint", "点击切换为空气形态\n空气形态可以飞过湖面");
    }

    IEnumerator Story6() {
        yield return new WaitForSeconds(7);
        StartCoroutine("SkillHint", "点击切换为空气形态\n空气形态可以飞过湖面");
    }

    IEnumerator Story10() {
        yield return new WaitForSeconds(3);
        SetText("隐藏关过后，湖中的鱼儿渐渐变多了！");
    }

    /// <summary>
    /// Pulses the Hand child until the player object goes inactive, then hides the hand and, three
    /// seconds later, shows a follow-up caption.
    /// </summary>
    IEnumerator SkillHint(string value) {
        SetText(value);
        RectTransform handRect = transform.Find("Hand").GetComponent<RectTransform>();
        LeanTween.alpha(handRect, 1, 0.75f).setOnComplete(() => {
            LeanTween.alpha(handRect, 0, 0.75f);
        }).setLoopPingPong();
        yield return new WaitUntil(() => !LevelController.instance.PlayerGo.activeInHierarchy);
        handRect.gameObject.SetActive(false);
        yield return new WaitForSeconds(3);
        SetText("合理利用空气形态会达到意想不到的效果");
    }

    IEnumerator Story14() {
        yield return new WaitForSeconds(1);
    }

    public void HideLevel1Text() {
        StartCoroutine("hideLevel1Text");
    }

    IEnumerator hideLevel1Text() {
        SetText("有鱼儿受困了，尝试拯救它并将其送回池塘");
        yield return new WaitForSeconds(3);
        SetText("去鱼儿那里解救它！");
        // Checked each frame; the Unity object converts to false while no FishInPlayer is
        // attached.
        yield return new WaitUntil(() => LevelController.instance.PlayerTr.GetComponent<FishInPlayer>());
        SetText("把鱼儿送到荷叶边缘");
        yield return new WaitForSeconds(10);
        // After ten seconds, the caption is repeated only if the player still carries the fish.
        if (LevelController.instance.PlayerTr.GetComponent<FishInPlayer>()) {
            SetText("把鱼儿送到荷叶边缘");
        }

    }
}
