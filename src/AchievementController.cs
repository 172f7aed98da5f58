/*
 * Keeps the achievement tables and the player's per-achievement progress in static state. The
 * config list is read once from the "AchievementConfig" resource and indexed two ways: by
 * achievementType for the tabbed panel and by achievementCompletedId for gameplay events. Progress
 * is a JSON string held in _AchievementStage and mirrored into the save through GameEasySave. It
 * is parsed lazily into lisAllAchievementData, where each entry's list position is its achievement
 * id. InitWebServiceData must run before any progress read, and every progress write reserializes
 * the whole allData object back into the save.
 */
using System.Collections.Generic;
using UnityEngine;
using Soko;

[System.Serializable]
public class AchievementConfig
{
    /// <summary>
    /// Used directly as an index into the progress list, so it must equal the position of its data
    /// entry there.
    /// </summary>
    public int achievementId;
    /// <summary>
    /// Event key. Several configs may share one value, and one AddProgressByCompletedID call
    /// advances all of them.
    /// </summary>
    public int achievementCompletedId;
    public string achievementDescribe;

    public List<RewardGoods> lisReward;
    /// <summary>
    /// Target value; progress that reaches or passes it moves the data entry to status 1.
    /// </summary>
    public int allProgress;

    /// <summary>
    /// Grouping key for dicConfig. RefershHongDian looks groups up by AchievementType enum names,
    /// so these strings must match those names.
    /// </summary>
    public string achievementType = string.Empty;
}

[System.Serializable]
public class AllAchievementConfig
{
    public List<AchievementConfig> lisAchievementConfig;
}

[System.Serializable]
public class RewardGoods
{
    public int goodsId;
    public int count;
}


[System.Serializable]
public class AchievementData
{
    public int id;
    /// <summary>
    /// 0 in freshly built data and 1 once progress reaches allProgress, which GetHintCount counts.
    /// 2 is never written in this class; the progress methods skip entries that have it.
    /// </summary>
    public int status;
    public int progress;
}

[System.Serializable]
public class AllAchievementData
{
    public List<AchievementData> lisAllAchievementData;
}

public class AchievementController : MonoBehaviour
{
    private static List<AchievementConfig> _lisAchievementConfig;
    private static string _AchievementStage;
    private static AllAchievementData allData;
    private static List<AchievementData> _lisAllAchievementData;

    /// <summary>
    /// Loads on first read and fills dicConfig and dicCompleteConfig in the same pass, so both
    /// dictionaries stay empty until something reads this property.
    /// </summary>
    private static List<AchievementConfig> lisAchievementConfig
    {
        get
        {
            if (_lisAchievementConfig == null)
            {
                var textConfig = Resources.Load("AchievementConfig") as TextAsset;
                var data = JsonUtility.FromJson<AllAchievementConfig>(textConfig.text);
                _lisAchievementConfig = data.lisAchievementConfig;
                Debug.Log("AchievementConfig 读取完毕!  num:" + GetConfigCount());

                // Each config is appended to the existing bucket for its key or starts a new one,
                // so order within a bucket follows the file order.
                for (var i = 0; i < _lisAchievementConfig.Count; i++)
                {
                    if (dicConfig.ContainsKey(_lisAchievementConfig[i].achievementType))
                    {
                        dicConfig[_lisAchievementConfig[i].achievementType].Add(_lisAchievementConfig[i]);
                    }
                    else
                    {
                        dicConfig.Add(_lisAchievementConfig[i].achievementType, new List<AchievementConfig>() { _lisAchievementConfig[i] });
                    }

                    if (dicCompleteConfig.ContainsKey(_lisAchievementConfig[i].achievementCompletedId))
                    {
                        dicCompleteConfig[_lisAchievementConfig[i].achievementCompletedId].Add(_lisAchievementConfig[i]);
                    }
                    else
                    {
                        dicCompleteConfig.Add(_lisAchievementConfig[i].achievementCompletedId, new List<AchievementConfig>() { _lisAchievementConfig[i] });
                    }
                }
            }

            return _lisAchievementConfig;
        }
    }
    /// <summary>
    /// Looks up by list position, not by matching achievementId.
    /// </summary>
    public AchievementConfig GetConfigById(int id)
    {
        return lisAchievementConfig[id];
    }
    private static Dictionary<string, List<AchievementConfig>> dicConfig = new Dictionary<string, List<AchievementConfig>>();

    #region 修改成就配置表的接口

    public static int GetConfigCount()
    {
        return lisAchievementConfig.Count;
    }

    /// <summary>
    /// Reads dicConfig without touching lisAchievementConfig, so it only sees configs after an
    /// earlier call has loaded the list.
    /// </summary>
    public static List<AchievementConfig> GetConfigByType(string achievementType)
    {
        return dicConfig.TryGet(achievementType);
    }
    #endregion

    #region 已完成的成就Data操作
    /// <summary>
    /// 初始化 每次读取游戏
    /// </summary>
    public static void InitAchievementData()
    {
        // Dropping the cached list makes the next lisAllAchievementData read re-parse the current
        // AchievementStage string.
        _lisAllAchievementData = null;
    }
    /// <summary>
    /// 初始化成就系统中的云端数据 只执行 1 次
    /// </summary>
    public static void InitWebServiceData()
    {
        var str = GetInitDataStr();
        _lisAllAchievementData = null;
        // A saved stage string wins. Only when the save still holds GameTemp.unsetStr does the
        // freshly built all-zero data become the starting state, and the field is set directly, so
        // nothing is written to the save until the first progress change.
        _AchievementStage = GameEasySave.instance.dbuser.achievementStage != GameTemp.unsetStr ? GameEasySave.instance.dbuser.achievementStage : str;
    }
    static string GetInitDataStr()
    {//拿到初始化数据的json
        var data = new AllAchievementData();
        data.lisAllAchievementData = new List<AchievementData>();
        // Runs from 0 through the config count inclusive, so 10 configs give 11 entries with ids 0
        // to 10.
        for (var i = 0; i <= GetConfigCount(); i++)
        {
            var temp = new AchievementData();
            temp.id = i;
            temp.progress = 0;
            temp.status = 0;
            data.lisAllAchievementData.Add(temp);
        }
        return JsonUtility.ToJson(data);
    }

    static string AchievementStage
    {
        get
        {
            return _AchievementStage;
        }

        // Writes and pushes the save before caching, so the cached and stored strings stay equal
        // after each assignment.
        set
        {
            GameEasySave.instance.dbuser.achievementStage = value;
            GameEasySave.instance.UpdateDbUSer();
            _AchievementStage = value;
        }
    }
    public static List<AchievementData> lisAllAchievementData
    {
        get
        {
            
            if (_lisAllAchievementData == null)
            {
                // allData is kept because the writers serialize it. The list is the same object as
                // allData.lisAllAchievementData, so edits made through either are saved.
                allData = JsonUtility.FromJson<AllAchievementData>(AchievementStage);
                _lisAllAchievementData = allData.lisAllAchievementData;

                Debug.Log("AchievementData 读取完毕!");
            }
            return _lisAllAchievementData;
        }
    }

    public static AchievementData GetDataByID(int id)
    {
        return lisAllAchievementData[id];
    }

    public static void SetDataByID(AchievementData ad)
    {
        // Replaces the entry at position ad.id, which must already be inside the list.
        lisAllAchievementData[ad.id] = ad;

        AchievementStage = JsonUtility.ToJson(allData);
    }

    public static void AddProgressByCompletedID(int completedID, int count = 1)
    {//通过CompletedID 添加对应成就的进度
        // The log line reads lis.Count and lis[0], so at least one config must carry this
        // completedID.
        var lis = dicCompleteConfig.TryGet(completedID);
        Debug.Log("添加成就进度,completedID:" + completedID + "该completedID的个数为:" + lis.Count + "  第0个索引的achievementId：" + lis[0].achievementId);
        
        for (var i = 0; i < lis.Count; i++)
        {
            // AchievementData is a class, so the returned entry is the stored object and the edits
            // below land in allData before it is serialized after the loop.
            var temp = GetDataByID(lis[i].achievementId);
            if (temp.status == 2)//已领取的成就不收此行为影响
            {
                continue;
            }
            temp.progress += count;
            // Example: allProgress 5, progress 4, count 1 gives 5, so status becomes 1; later
            // calls keep adding past 5 while status stays 1.
            if (temp.progress >= lis[i].allProgress)
            {
                temp.status = 1;
            }
        }

        AchievementStage = JsonUtility.ToJson(allData);
    }
    public static void SetProgressByCompletedID(int completedID, int progress)
    {
        var lis = dicCompleteConfig.TryGet(completedID);
        for (var i = 0; i < lis.Count; i++)
        {
            var temp = GetDataByID(lis[i].achievementId);
            if (temp.status == 2)
            {
                continue;
            }
            // Overwrites rather than adds. Lowering progress below allProgress does not reset a
            // status already set to 1.
            temp.progress = progress;
            if (temp.progress >= lis[i].allProgress)
            {
                temp.status = 1;
            }
        }
        AchievementStage = JsonUtility.ToJson(allData);
    }

    public static void ShowAchievementPanel()
    {
        // Init builds the tabs on the panel's first show and only refreshes them on later shows.
        var achievementPanel = (AchievementPanel)UIManager.Instance.ShowPanel(UIPanelType.AchievementPanel);
        achievementPanel.Init();
    }

    private static Dictionary<int, List<AchievementConfig>> dicCompleteConfig = new Dictionary<int, List<AchievementConfig>>();
    #endregion

    #region 显示小红点相关
    public static int GetHintCount()
    {
        var hintCount = 0;
        // Counts every entry whose status is 1, regardless of type.
        for (var i = 0; i < lisAllAchievementData.Count; i++)
        {
            if (lisAllAchievementData[i].status == 1)
            {
                hintCount++;
            }
        }
        return hintCount;
    }
    public static bool JudgeShowHongDian(string achievementType)
    {
        // The dictionary indexer throws KeyNotFoundException for a type with no configs, and
        // dicConfig must already be filled by a lisAchievementConfig read.
        for (var i = 0; i < dicConfig[achievementType].Count; i++)
        {
            if (GetDataByID(dicConfig[achievementType][i].achievementId).status == 1)
            {
                return true;
            }
        }

        return false;
    }
    #endregion
}
