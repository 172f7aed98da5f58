// The host's part of the start: what Unity would do from the scenes that are not written.
// It sets the build list, starts the date service, and on each scene load creates that scene's
// root objects with the game's own components. Everything else is the game's code.
using System;
using System.Linq;
using ObtaLor;
using Soko;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameHost
{
    public const float FrameTime = 1f / 30f;
    /// <summary>When set, frames keep to the wall clock, as on a device (the typed run).</summary>
    public static bool RealTime;

    /// <summary>Starts the game at the splash scene, as Unity does on launch.</summary>
    public static void Start()
    {
        Engine.Reset();
        Prefabs();
        SceneManager.SetBuildList("Splash", "Menu", "AllLevel", "Level1", "StoryIntroduction");
        DateService.Start(GameTools.timeServerHost);
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
        SceneManager.LoadScene(0);
        Engine.RunFrame(FrameTime);
    }

    /// <summary>Runs frames of simulated time.</summary>
    public static void Wait(float seconds)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / FrameTime)) && !Engine.quitting; i++)
        {
            Engine.RunFrame(FrameTime);
            int ahead = (int)((i + 1) * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (RealTime && ahead > 0) System.Threading.Thread.Sleep(ahead);
        }
    }

    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Debug.Log("Scene " + scene.buildIndex + " " + scene.name);
        switch (scene.name)
        {
            case "Splash":
                if (GameController.instance == null)
                {
                    Make("GameController", typeof(GameController), typeof(GameEasySave), typeof(GameTemp), typeof(UserManager),
                        typeof(TalkingDataManager), typeof(ADManager), typeof(AdCSJManager), typeof(AudioSource), typeof(UIManager),
                        typeof(PayManager), typeof(WatchViedoLimit), typeof(LevelUnLockDataController));
                    Make("JalreRiaSdk", typeof(JalreRiaSdk));
                    Make("ES2Init", typeof(ES2Init));
                }
                Audio();
                Make("SplashImage", typeof(SplashImage));
                break;
            case "Menu":
                UIScene();
                Make("Main Camera", typeof(Camera), typeof(cn.sharesdk.unity3d.ShareSDK)).tag = "MainCamera";
                break;
            case "AllLevel":
                UIScene();
                Make("AllLevel", typeof(AllLevel));
                Make("Canvas/LifePanel", typeof(LifeController), typeof(LifePanel));
                break;
            case "Level1":
                UIScene();
                Make("2DGame");
                Make("Player", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(PlayerMove)).tag = "Player";
                Make("LevelController/PlayerExit", typeof(CircleCollider2D), typeof(PlayerExit)).tag = "PlayerExit";
                Make("LevelController", typeof(LevelController), typeof(LevelMaker));
                Make("Controllers", typeof(PlayerController), typeof(HintInLevelController), typeof(IntroductionController));
                Make("ResultController", typeof(ResultController));
                Make("CameraArray/Main Camera", typeof(Camera), typeof(CameraFollow2)).tag = "MainCamera";
                Make("AllHintLevel", typeof(AllHintLevel));
                Make("AllFish", typeof(AllFish));
                Make("Canvas/Talk", typeof(Talk));
                Make("Canvas/LevelStory", typeof(LevelStory));
                Make("Canvas/Ready", typeof(Ready));
                Make("Canvas/PausePanel", typeof(PausePanel));
                Make("Canvas/SkinBtnControl", typeof(SkinBtnControl));
                Make("Canvas/UserFace", typeof(UserFace));
                Make("Canvas/AddScore", typeof(AddScore));
                break;
            case "StoryIntroduction":
                UIScene();
                Make("Main Camera", typeof(Camera), typeof(StoryCamera)).tag = "MainCamera";
                Make("SkillCanvas", typeof(StoryBubble));
                Make("Story", typeof(Story));
                break;
        }
    }

    /// <summary>A player's tap: a button that is not active or not interactable takes none.</summary>
    public static bool Tap(Button button)
    {
        if (!button.interactable || !button.gameObject.activeInHierarchy) return false;
        button.onClick.Invoke();
        return true;
    }

    // What the panel prefabs set in the inspector: the achievement tabs and their areas (in
    // AchievementType order), the HUD's star images, and skill 1's button.
    static void Prefabs()
    {
        AchievementPanel achievement = Resources.Load<GameObject>("UIPanel/AchievementPanel").GetComponent<AchievementPanel>();
        foreach (AchievementType type in Enum.GetValues(typeof(AchievementType)))
        {
            achievement.lisBiaoQian.Add(achievement.transform.Find("Main/Tabs/" + type).GetComponent<Button>());
            achievement.lisArea.Add(achievement.transform.Find("Main/Areas/" + type).gameObject);
            achievement.lisArea[^1].GetComponent<EveryAchievementScrollView>().achievementType = type.ToString();
        }
        MainPanel main = Resources.Load<GameObject>("UIPanel/MainPanel").GetComponent<MainPanel>();
        main.score.OneStarImage = Stars(main.score, "OneStar", 1);
        main.score.TwoStarImage = Stars(main.score, "TwoStar", 2);
        main.score.ThreeStarImage = Stars(main.score, "ThreeStar", 2);
        main.Skill1Button.AddComponent<SkillImage>();
    }

    // The star flowers start empty; Score fills them as the stars are reached.
    static Image[] Stars(Score score, string name, int count)
    {
        Image[] images = Enumerable.Range(0, count).Select(i => score.transform.Find(name + "/" + i).GetComponent<Image>()).ToArray();
        foreach (Image image in images) image.fillAmount = 0;
        return images;
    }

    // Every UI scene has a Canvas with its music and an AudioControler.
    static void UIScene()
    {
        Make("Canvas", typeof(AudioSource));
        Audio();
    }

    // The clips the scenes give AudioControler in the inspector, as blank assets.
    static readonly string[] clipNames = { "ExitButton", "Fanhui", "HintSound1", "HintSound2", "Pause", "RainSound", "SkillFinish",
        "Song_02", "UI点击1", "UI点击3", "到达指定位置音效", "功能触发音效", "功能触发音效3", "吃水珠", "吃水珠1", "打字机",
        "游戏主界面LOGO音效", "游戏失败露珠掉落", "游戏通关", "警报", "通关失败" };

    static void Audio()
    {
        Make("AudioControler", typeof(AudioControler), typeof(AudioSource)).GetComponent<AudioControler>().audioClipArray =
            Array.ConvertAll(clipNames, n => new AudioClip() { name = n });
    }

    /// <summary>Creates the object at PATH (parents made as needed) and adds the components in order.</summary>
    static GameObject Make(string path, params Type[] components)
    {
        GameObject go = GameObject.Find(path);
        foreach (Type t in components)
        {
            go.AddComponent(t);
        }
        return go;
    }
}
