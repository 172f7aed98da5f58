/*
 * Serializable records read from JSON and written to it by JsonUtility: per-level settings, and
 * per-level unlock entries that keep their time as text. After deserialization, each record parses
 * its text field into a typed field marked NonSerialized, which the JSON never holds.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelConfig :ISerializationCallbackReceiver
{
    public int levelId;
    public string weatherTypeStr;
    public float score;
    public int rainTime;
    public int unLockType;
    [System.NonSerialized]
    public WeatherType weatherType;
    
    public void OnAfterDeserialize()
    {
        if(weatherTypeStr == string.Empty)
        {
            return;
        }
        // The name must match a WeatherType member exactly, case included, or Enum.Parse throws;
        // an empty string leaves the default value.
        weatherType = (WeatherType)System.Enum.Parse(typeof(WeatherType), weatherTypeStr);
    }

    public void OnBeforeSerialize()
    {
        
    }
}

[System.Serializable]
public class AllLevelConfig
{
    public List<LevelConfig> lisLevelConfig;
}

[System.Serializable]
public class AllLevelUnLockData
{
    public List<LevelUnLockData> lisLevelUnLockData = new List<LevelUnLockData>();
}

[System.Serializable]
public class LevelUnLockData:ISerializationCallbackReceiver
{
    public int levelId;
    public int unLockType;
    public string unLockTimeStr;
    [System.NonSerialized]
    public System.DateTime unLockTime;

    public LevelUnLockData()
    {

    }

    public LevelUnLockData(int levelId, int unLockType,System.DateTime unLockTime)
    {
        this.levelId = levelId;
        this.unLockType = unLockType;
        // Keeps the text in the form that OnAfterDeserialize parses back, so fractions of a second
        // are lost after a reload.
        this.unLockTimeStr = (string.Format("{0:yyyy-MM-dd HH:mm:ss}", unLockTime));
        this.unLockTime = unLockTime;
    }

    public bool isUnLock
    {
        get
        {
            // An entry whose text was empty keeps DateTime.MinValue, so it counts as unlocked.
            return GameController.instance.currentDateTime >= unLockTime;
        }
    }

    public string mToString()
    {
        return "unLockTimeStr:" + unLockTimeStr + " levelId:" + levelId + " unLockType:" + unLockType;
    }

    public void SetLevelUnLock()
    {
        // Sets a fixed early date so that isUnLock holds, and updates the text too so the unlock
        // survives serialization.
        unLockTime = new System.DateTime(1996, 12, 3);
        unLockTimeStr = (string.Format("{0:yyyy-MM-dd HH:mm:ss}", unLockTime));
    }

    public void OnAfterDeserialize()
    {
        if (unLockTimeStr == string.Empty)
        {
            return;
        }
        unLockTime = System.DateTime.Parse(unLockTimeStr);
    }

    public void OnBeforeSerialize()
    {

    }
}
