using System;
using UnityEngine;
using Soko;

/// <summary>
/// 关卡时间解锁. One LevelUnLockData per level, kept as JSON of AllLevelUnLockData in
/// DBUser.levelUnLockData. unLockType is the wait in minutes after the previous level is cleared
/// (0 = no wait).
/// </summary>
public class LevelUnLockDataController : MonoBehaviour
{
    public static LevelUnLockDataController instance;

    private AllLevelUnLockData allData;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Called by GameTemp.InitWebServiceData, which saves the record afterwards. "hkq" = nothing
    /// saved: one entry per configured level, already unlocked.
    /// </summary>
    public void InitWebServiceData()
    {
        string str = GameEasySave.instance.dbuser.levelUnLockData;
        if (str != GameTemp.unsetStr)
        {
            allData = JsonUtility.FromJson<AllLevelUnLockData>(str);
            return;
        }
        allData = new AllLevelUnLockData();
        for (int i = 0; i < LevelConfigController.lisLevelConfig.Count; i++)
        {
            allData.lisLevelUnLockData.Add(NewData(i));
        }
        GameEasySave.instance.dbuser.levelUnLockData = JsonUtility.ToJson(allData);
    }

    LevelUnLockData NewData(int level)
    {
        int unLockType = level < LevelConfigController.lisLevelConfig.Count ? LevelConfigController.GetLevelConfigById(level).unLockType : 0;
        return new LevelUnLockData(level, unLockType, new DateTime(1996, 12, 3));
    }

    public LevelUnLockData GetDataByLevel(int level)
    {
        LevelUnLockData data = allData.lisLevelUnLockData.Find(d => d.levelId == level);
        if (data == null)
        {
            data = NewData(level);
            allData.lisLevelUnLockData.Add(data);
        }
        return data;
    }

    /// <summary>
    /// 看视频或金币解锁
    /// </summary>
    public void SetLevelUnLock(int level)
    {
        GetDataByLevel(level).SetLevelUnLock();
        Save();
    }

    /// <summary>
    /// 解锁全部关卡. unLockType 0 also keeps SetLevelTuiYi from locking a level again.
    /// </summary>
    public void SetAllLevelUnLock()
    {
        for (int i = 0; i < allData.lisLevelUnLockData.Count; i++)
        {
            allData.lisLevelUnLockData[i].unLockType = 0;
            allData.lisLevelUnLockData[i].SetLevelUnLock();
        }
        Save();
    }

    /// <summary>
    /// 推移: once `level` is cleared, the next level opens unLockType minutes from now.
    /// </summary>
    public void SetLevelTuiYi(int level)
    {
        LevelUnLockData data = GetDataByLevel(level + 1);
        if (data.unLockType == 0)
        {
            return;
        }
        data.unLockTime = GameController.instance.currentDateTime.AddMinutes(data.unLockType);
        data.unLockTimeStr = string.Format("{0:yyyy-MM-dd HH:mm:ss}", data.unLockTime);
        Save();
    }

    void Save()
    {
        GameEasySave.instance.dbuser.levelUnLockData = JsonUtility.ToJson(allData);
        GameEasySave.instance.UpdateDbUSer();
    }
}
