using System;
using System.Collections.Generic;
using UnityEngine;
using Soko;

/// <summary>
/// 一关的成绩：星级与是否首次通关
/// </summary>
[Serializable]
public class LevelData
{
    public int level;
    public int star;
    public int firstPass;
}

/// <summary>
/// Root wrapper for DBUser.levelStage, since JsonUtility cannot read a bare JSON array.
/// </summary>
[Serializable]
public class AllLevelData
{
    public List<LevelData> lisLevelData = new List<LevelData>();
}

/// <summary>
/// 玩家数据缓存. Members backed by a DBUser field read GameEasySave.instance.dbuser and save the
/// whole record on every change; the others live in memory or in PlayerPrefs.
/// </summary>
public class GameTemp : MonoBehaviour
{
    public static GameTemp instance;

    // Markers of a fresh DBUser (GameEasySave.DBUser(string openid)).
    public const int unsetInt = -19961203;
    public const string unsetStr = "hkq";

    void Awake()
    {
        instance = this;
    }

    GameEasySave.DBUser dbuser
    {
        get { return GameEasySave.instance.dbuser; }
    }

    void Save()
    {
        GameEasySave.instance.UpdateDbUSer();
    }

    #region 存在DBUser中的数据
    public int Coin
    {
        get { return dbuser.coin; }
        set { dbuser.coin = value; Save(); }
    }
    public int Life
    {
        get { return dbuser.life; }
        set { dbuser.life = value; Save(); }
    }
    public int CurrentLevel
    {
        get { return dbuser.currentLevel; }
        set { dbuser.currentLevel = value; Save(); }
    }
    public int ReviveCoin
    {
        get { return dbuser.reviveCoin; }
        set { dbuser.reviveCoin = value; Save(); }
    }
    public int LightCoin
    {
        get { return dbuser.lightCoin; }
        set { dbuser.lightCoin = value; Save(); }
    }
    public int SkillBuy
    {
        get { return dbuser.skillBuy; }
        set { dbuser.skillBuy = value; Save(); }
    }
    public int CaiHongTuoWeiBuy
    {
        get { return dbuser.caiHongTuoWeiBuy; }
        set { dbuser.caiHongTuoWeiBuy = value; Save(); }
    }
    /// <summary>
    /// 1-based: skin n is goods 10002 + n and skin status slot n - 1.
    /// </summary>
    public int CurrentSkinUse
    {
        get { return dbuser.currentSkinUse; }
        set { dbuser.currentSkinUse = value; Save(); }
    }
    /// <summary>
    /// 1 = normal trail, 2 = rainbow trail (PlayerController.SetTuoWei).
    /// </summary>
    public int CurrentTuoWeiUse
    {
        get { return dbuser.currentTuoWeiUse; }
        set { dbuser.currentTuoWeiUse = value; Save(); }
    }
    /// <summary>
    /// Timestamp (seconds) of the next life refill, see LifeController.
    /// </summary>
    public long LastAddLifeTime
    {
        get { return dbuser.lastAddLifeTime; }
        set { dbuser.lastAddLifeTime = value; Save(); }
    }
    public string freeCoinFrequencyContent
    {
        get { return dbuser.freeCoinFrequencyContent; }
        set { dbuser.freeCoinFrequencyContent = value; Save(); }
    }
    public string rewardCoinFrequencyContent
    {
        get { return dbuser.rewardCoinFrequencyContent; }
        set { dbuser.rewardCoinFrequencyContent = value; Save(); }
    }

    // A negative count spends.
    public void AddCoin(int count)
    {
        Coin += count;
    }
    public void AddReviveCoin(int count)
    {
        ReviveCoin += count;
    }
    public void AddLightCoin(int count)
    {
        LightCoin += count;
    }
    #endregion

    #region 关卡成绩 levelStage = JSON of AllLevelData
    /// <summary>
    /// A level never played gives a new record with 0 stars.
    /// </summary>
    public LevelData GetLevelDataByLevelID(int levelId)
    {
        AllLevelData all = JsonUtility.FromJson<AllLevelData>(dbuser.levelStage);
        LevelData data = all.lisLevelData.Find(d => d.level == levelId);
        return data != null ? data : new LevelData() { level = levelId };
    }

    public void SetLevelDataByLevelID(int levelId, LevelData data)
    {
        AllLevelData all = JsonUtility.FromJson<AllLevelData>(dbuser.levelStage);
        all.lisLevelData.RemoveAll(d => d.level == levelId);
        data.level = levelId;
        all.lisLevelData.Add(data);
        dbuser.levelStage = JsonUtility.ToJson(all);
        Save();
    }
    #endregion

    #region 皮肤 skinStatusStage = "1,0,0,0,0,0" (slot = goods id - 10003, 1 = owned)
    public int GetSkinStatus(int index)
    {
        string[] arr = dbuser.skinStatusStage.Split(',');
        return index >= 0 && index < arr.Length ? int.Parse(arr[index]) : 0;
    }

    public void SetSkinStatus(int index, int status)
    {
        string[] arr = dbuser.skinStatusStage.Split(',');
        arr[index] = status.ToString();
        dbuser.skinStatusStage = string.Join(",", arr);
        Save();
    }
    #endregion

    #region 分享奖励：每天前两次分享可以领取复活道具
    public bool JudgeIsInShareRewardCount()
    {
        string today = GameController.instance.currentDateStr;
        if (dbuser.lastShareTime != today)
        {
            dbuser.lastShareTime = today;
            dbuser.shareRewardCount = 2;
            Save();
        }
        return dbuser.shareRewardCount > 0;
    }

    public void ReduceShareCount()
    {
        dbuser.shareRewardCount--;
        Save();
    }
    #endregion

    #region 不在DBUser中的数据
    /// <summary>
    /// The level being played (0 = none); not saved.
    /// </summary>
    public int CurrentPlayingLevel { get; set; }

    /// <summary>
    /// Same key AllLevel reads.
    /// </summary>
    public float Volume
    {
        get { return PlayerPrefs.GetFloat("Volume", 1f); }
        set { PlayerPrefs.SetFloat("Volume", value); }
    }
    /// <summary>
    /// Slider 0-1; move speed = 100 + 100 * Sensitivity.
    /// </summary>
    public float Sensitivity
    {
        get { return PlayerPrefs.GetFloat("Sensitivity", 0.5f); }
        set { PlayerPrefs.SetFloat("Sensitivity", value); }
    }
    /// <summary>
    /// 0 until the first-run control hint has been shown.
    /// </summary>
    public int LevelHintShouShi
    {
        get { return PlayerPrefs.GetInt("LevelHintShouShi", 0); }
        set { PlayerPrefs.SetInt("LevelHintShouShi", value); }
    }
    /// <summary>
    /// Config entry 0 is a dummy, so levels are 1 to Count - 1.
    /// </summary>
    public int allLevel
    {
        get { return LevelConfigController.lisLevelConfig.Count - 1; }
    }
    public int openLevel
    {
        get { return LevelConfigController.lisLevelConfig.Count - 1; }
    }
    /// <summary>
    /// Seconds of the air form; goods 10012 技能延长 makes it longer.
    /// </summary>
    public float SkillAirTime
    {
        get { return SkillBuy == 1 ? 5f : 3f; }
    }
    /// <summary>
    /// Seconds added to the rain timer on revive ("延长20秒").
    /// </summary>
    public float ReviveAddTimeInRain
    {
        get { return 20f; }
    }
    #endregion

    /// <summary>
    /// Runs after every load of the user record (GameEasySave.GetDbUser): unset fields get their
    /// starting values, the record is saved once, then the other controllers read it.
    /// </summary>
    public void InitWebServiceData()
    {
        GameEasySave.DBUser u = dbuser;
        if (u.coin == unsetInt) u.coin = 0;
        if (u.life == unsetInt) u.life = LifeController.CapOfLife;
        if (u.currentLevel == unsetInt) u.currentLevel = 1;
        if (u.reviveCoin == unsetInt) u.reviveCoin = 0;
        if (u.lightCoin == unsetInt) u.lightCoin = 0;
        if (u.skillBuy == unsetInt) u.skillBuy = 0;
        if (u.caiHongTuoWeiBuy == unsetInt) u.caiHongTuoWeiBuy = 0;
        if (u.currentSkinUse == unsetInt) u.currentSkinUse = 1;
        if (u.currentTuoWeiUse == unsetInt) u.currentTuoWeiUse = 1;
        if (u.lastAddLifeTime == unsetInt) u.lastAddLifeTime = 0;
        if (u.levelStage == unsetStr) u.levelStage = JsonUtility.ToJson(new AllLevelData());
        // Skin 1 (slot 0) is the one worn from the start, so it is owned.
        if (u.skinStatusStage == unsetStr) u.skinStatusStage = "1,0,0,0,0,0";
        if (u.lastShareTime == unsetStr) u.lastShareTime = string.Empty;
        if (u.shareRewardCount == unsetInt) u.shareRewardCount = 2;
        if (u.freeCoinFrequencyContent == unsetStr) u.freeCoinFrequencyContent = string.Empty;
        if (u.rewardCoinFrequencyContent == unsetStr) u.rewardCoinFrequencyContent = string.Empty;
        LevelUnLockDataController.instance.InitWebServiceData();
        Save();

        // Each also clears its cache, so the Init…Data ("every load") methods add nothing here.
        AchievementController.InitWebServiceData();
        DailyRewardController.InitWebServiceData();
        GiftController.InitWebServiceData();
    }
}
