/*
 * Holds the state of one level scene and what happens to the player in it. Awake caches the
 * player, bubble and exit objects, reads the level numbers and config through GameTemp, and
 * publishes the singleton that other components read. Flags such as CanMove, isPause, isResult,
 * isLive and isAir are shared with those components. PlayerDead and PlayerWin each set isResult,
 * so only the first outcome reaches ResultController. ChangeForm and ChangeToWater swap the player
 * between droplet and bubble and hand the camera between them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡的控制器。
/// </summary>
public class LevelController : MonoBehaviour
{
    // 单例方便别的类访问。
    public static LevelController instance;

    // 当前关卡
    public int currentLevel;

    // 显示给玩家的第几关
    public int playingLevel;

    // 关卡配置
    public LevelConfig currentLevelConfig;

    // 玩家的 Transform。
    [HideInInspector]
    public Transform PlayerTr;
    // 玩家的游戏物体
    [HideInInspector]
    public GameObject PlayerGo;
    // 玩家变成大水珠之后的 Transform。
    [HideInInspector]
    public Transform PlayerBubbleTr;
    // 玩家脱离荷叶的控制
    [HideInInspector]
    public PlayerExit playerExit;

    // 玩家的光效
    private GameObject playerLight;

    // 玩家是否可以操作。
    public bool CanMove;
    // 游戏是否被暂停了。
    public bool isPause;
    /* 游戏的结果是不是出来了。 */
    public bool isResult;
    // 是不是处于变大的水珠的模式。
    public bool isAir;
    // 是不是限时关卡。
    public bool isTimeLevel;
    // 是不是缩小关。
    public bool isShrinkLevel;
    // 玩家死亡前的缩放，用于处理播放死亡动画。
    public Vector3 playerScale;
    // 是不是有复活 BUFF。
    public bool fuhuoBuff;

    // 玩家是否存活。
    public bool isLive = true;

    // 等待统一销毁的物体。
    public List<GameObject> WillDestroyList = new List<GameObject>();
    // 关卡到隐藏关入口游戏物体的映射。
    private Dictionary<int, GameObject> levelHideDic = new Dictionary<int, GameObject>();

    // 变成大水珠时的事件。
    public static event Action OnChangeToBubble;

    void Awake()
    {
        // 屏幕常亮。
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // 玩家的 Transform 缓存下来，方便后续访问。
        PlayerTr = GameObject.FindWithTag("Player").transform;

        // 玩家脱离荷叶的控制缓存下来。
        playerExit = this.transform.Find("PlayerExit").GetComponent<PlayerExit>();
        // 玩家的游戏物体
        PlayerGo = GameObject.FindWithTag("Player");
        // 玩家变成大水珠时的游戏物体。
        PlayerBubbleTr = this.transform.Find("PlayerAir");
        // The singleton is assigned in Awake, so components that read instance in their own Start
        // find PlayerTr and currentLevelConfig already set.
        instance = this;

        currentLevel = GameTemp.instance.CurrentLevel;
        playingLevel = GameTemp.instance.CurrentPlayingLevel;

        // The config is looked up by playingLevel, not by currentLevel.
        currentLevelConfig = LevelConfigController.GetLevelConfigById(playingLevel);
        GameObject.Find("Canvas").GetComponent<AudioSource>().volume = GameTemp.instance.Volume;
        // 把玩家的光效缓存下来。
        playerLight = this.transform.Find("PlayerLight").gameObject;

        // 关卡开始统计。
        TDGAMission.OnBegin("Level_" + playingLevel);
        Debug.Log("发送OnBeginLevel埋点：Level_" + playingLevel);
    }

    // Use this for initialization
    void Start()
    {
        // 隐藏关没有这些子物体，直接返回。
        if (Application.loadedLevelName == "HideLevel1"|| Application.loadedLevelName == "HideLevel2")
        {
            // Hidden-level scenes return here, so levelHideDic stays empty.
            return;
        }
        // 把关卡索引到隐藏关的游戏物体上。
        levelHideDic.Add(9, this.transform.Find("Hide1").gameObject);
        // The keys 9, 13, 20 and 7 match the levels that HideFinish reacts to.
        levelHideDic.Add(13, this.transform.Find("Hide2").gameObject);
        levelHideDic.Add(20, this.transform.Find("Hide3").gameObject);
        levelHideDic.Add(7, this.transform.Find("Hide4").gameObject);

        // 只显示当前关卡对应的隐藏关物体。
        foreach (KeyValuePair<int, GameObject> pair in levelHideDic)
        {
            pair.Value.SetActive(false);
            // Every entry is deactivated, then only the one whose key equals playingLevel is
            // turned back on; on other levels all entries stay hidden.
            if (playingLevel == pair.Key)
            {
                pair.Value.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    // 直接过关，加上该关卡的分数。
    public void PassButton()
    {
        // The level's full configured score is added before the win is declared.
        Score.instance.AddPrecent(instance.currentLevelConfig.score);
        instance.PlayerWin();
    }

    // 增加分数。
    public void AddPrecent(float precent)
    {
        Score.instance.AddPrecent(precent);
    }

    // 游戏暂停。
    public void GamePause()
    {
        this.CanMove = false;
        isPause = true;
        GameObject.Find("Canvas").GetComponent<AudioSource>().Pause();
        if (PlayerGo.activeInHierarchy)
        {
            PlayerGo.SendMessage("SetVelocityZero");
        }
    }

    // 游戏继续
    public void GameResume()
    {
        LeftTimeController.instance.StartTime();
        GameObject.Find("Canvas").GetComponent<AudioSource>().Play();
        CanMove = true;
        isPause = false;
    }

    // 把不需要的物体销毁掉。
    public void DestroyGo(GameObject go)
    {
        // Objects are hidden at once and destroyed in batches: the first eight wait in
        // WillDestroyList, and the ninth call destroys all nine and empties the list.
        go.SetActive(false);
        WillDestroyList.Add(go);
        // 等攒够了一次性销毁，而不是每个物体都销毁。
        if (WillDestroyList.Count >= 9)
        {
            for (int i = 0; i < WillDestroyList.Count; i++)
            {
                Destroy(WillDestroyList[i]);
                if (i == WillDestroyList.Count - 1)
                {
                    WillDestroyList.Clear();
                }
            }
        }
    }

    // 变成大水珠。
    public void ChangeForm()
    {
        // The change is allowed only for a living player with input enabled who is not already a
        // bubble.
        if (isLive == false)
        {
            return;
        }
        if (!CanMove)
        {
            return;
        }
        if (isAir)
        {
            return;
        }
        AudioControler.instance.PlaySound("UI点击3");
        isAir = true;
        PlayerBubbleTr.gameObject.SetActive(true);
        Camera.main.GetComponent<CameraFollow2>().FollowTarget = PlayerBubbleTr;
        // The bubble takes the droplet's world position and grows over 0.3 s to its world scale;
        // for example, local 0.5 on a leaf scaled 2 gives 1.
        PlayerBubbleTr.localPosition = PlayerTr.position;
        LeanTween.scale(PlayerBubbleTr.gameObject, Vector3.one * (PlayerTr.localScale.x * PlayerTr.parent.localScale.x), 0.3f);
        if (OnChangeToBubble != null)
        {
            // Subscribers run before the droplet object is deactivated.
            OnChangeToBubble();
        }
        PlayerGo.SetActive(false);
    }

    // 回到小水珠。
    public void ChangeToWater()
    {
        isAir = false;
        // The droplet reappears where the bubble is and the bubble's velocity is cleared; the
        // bubble shrinks by 0.1 and then deactivates.
        PlayerTr.position = PlayerBubbleTr.position;
        PlayerGo.SetActive(true);
        PlayerBubbleTr.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        LeanTween.scale(PlayerBubbleTr.gameObject, Vector3.one * (PlayerBubbleTr.localScale.x - 0.1f), 0.3f).setOnComplete(() =>
        {
            PlayerBubbleTr.gameObject.SetActive(false);
        });
        Camera.main.GetComponent<CameraFollow2>().FollowTarget = PlayerTr;

        // 从玩家位置发射射线，检测落点处的荷叶。
        RaycastHit2D hitInfo = Physics2D.Raycast(PlayerTr.transform.position, PlayerTr.transform.forward, 100f, LayerMask.GetMask("Leaf"));
        // A hit on the Leaf layer within 100 units lands the player: it is parented to the leaf's
        // parent, set to z -0.02 and passed to PlayerExit.JumpToNextLeaf. A miss counts as a fall.
        if (hitInfo.transform)
        {
            Debug.Log("成功着陆" + hitInfo.transform.name);
            PlayerTr.SetParent(hitInfo.transform.parent);
            if (PlayerExit.OnPlayerGoToNextLeaf != null)
            {
                PlayerExit.OnPlayerGoToNextLeaf(hitInfo.transform.parent, null);
            }
            PlayerTr.transform.position = new Vector3(PlayerTr.transform.position.x, PlayerTr.transform.position.y, -0.02f);
            AudioControler.instance.PlaySound("吃水珠");
            GameObject.Find("LevelController/PlayerExit").GetComponent<PlayerExit>().JumpToNextLeaf(hitInfo.transform.parent.gameObject);
        }
        else
        {
            // 没有落到荷叶上，玩家死亡。
            PlayerDead(0);
        }
    }

    // 玩家死亡，value 传给结果界面。
    // beforeDeadScale 为死亡前的缩放，为 0 时使用玩家当前的缩放。
    public void PlayerDead(int value, float beforeDeadScale = 0f)
    {
        // Once a result exists, later deaths are ignored, and so is a later PlayerWin.
        if (isResult)
        {
            return;
        }
        if (beforeDeadScale == 0f)
        {
            // When no scale is passed, the player's world scale is recorded from its own x scale
            // and its parent's.
            playerScale = Vector3.one * PlayerTr.localScale.x * PlayerTr.parent.localScale.x;
        }
        else
        {
            playerScale = Vector3.one * beforeDeadScale;
        }
        isResult = true;
        CanMove = false;
        isLive = false;
        PlayerTr.GetComponent<CircleCollider2D>().enabled = false;
        PlayerTr.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        PlayerTr.transform.Find("tuowei1").gameObject.SetActive(false);
        LeanTween.alpha(PlayerTr.gameObject, 0f, 0.3f).setOnComplete(() =>
        {
            PlayerTr.GetComponent<SpriteRenderer>().enabled = false;
        });

        // 缩小到世界缩放 0.1。
        float scaleNum = 0.1f / PlayerTr.parent.localScale.x;
        // scaleNum makes the world scale 0.1: under a parent scaled 2 the local target is 0.05.
        // The lose screen opens only after this 0.3 s shrink.
        LeanTween.scale(PlayerTr.gameObject, Vector3.one * scaleNum, 0.3f).setOnComplete(() =>
        {
            ResultController.instance.PlayerLose(value);
        });
    }

    // 玩家过关，该关卡的结果是成功。
    public void PlayerWin()
    {
        if (isResult)
        {
            return;
        }
        isResult = true;
        CanMove = false;
        // A win leaves isLive true, unlike PlayerDead.
        isLive = true;
        ResultController.instance.PlayerWin();
    }

    // 玩家的光效变大。
    public void OnPlayerLightUse()
    {
        LeanTween.scale(playerLight, Vector3.one * 3f, 2f);
    }

    // 玩家的光效变小。
    public void OnPlayerLightClose()
    {
        LeanTween.scale(playerLight, Vector3.one * 0.6f, 2f);
    }
}
