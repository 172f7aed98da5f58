/*
 * Supplies level settings that are loaded once from a JSON text asset in Resources and kept in a
 * static list, and looks them up by level id. SetLevelConfig builds that JSON from hard-coded
 * tables and writes it to Resources/LevelConfig.json under the project's data path.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Collections;

public class LevelConfigController : MonoBehaviour
{
    static private List<LevelConfig> _lisLevelConfig;
    static public List<LevelConfig> lisLevelConfig
    {
        get
        {
            // Reloads whenever the cache is null or empty. If the asset is missing, Resources.Load
            // returns null and reading ta.text throws.
            if(_lisLevelConfig == null || _lisLevelConfig.Count <= 0)
            {
                TextAsset ta = Resources.Load("LevelConfig") as TextAsset;

                AllLevelConfig ali = JsonUtility.FromJson<AllLevelConfig>(ta.text);

                _lisLevelConfig = ali.lisLevelConfig;
                Debug.Log("LevelConfig 读取完毕！");
            }          
            return _lisLevelConfig;
        }
    }

    static public LevelConfig GetLevelConfigById(int levelId)
    {
        // Indexes by position, so levelId must equal the entry's place in the list, as
        // SetLevelConfig writes it; an id past the end throws.
        return lisLevelConfig[levelId];
    }


    IEnumerator IETestPost()
    {
        string url = "http://203.0.113.10:9081/Login.asmx/HelloWorld";
        WWW www = new WWW(url);
        yield return www;
        Debug.Log(www.text);

    }

    void SetLevelConfig()
    {
        List<int> lisCloudLevel = new List<int>()
        {
            1,4,5,7,9,12,13,16,23,20
        };

        List<int> lisRainLevel = new List<int>() {
          2,6,10,17,18,21,22
        };

        List<int> lisSunLevel = new List<int>() {
            3,8,11,14,15,19,24,25
        };

        List<int> lisNightLevel = new List<int>() {
            26
        };


        List<float> lisScore = new List<float>()
        {
        0,29,24,15,50,38,84,43,50,70,85,40,60,62,75,65,73,90,110,100,40,155,60,40,115,20,30,80
        }; 
        
        List<LevelConfig> lisAllConfig = new List<LevelConfig>();
        // Writes 36 entries with ids 0 to 35. lisScore holds 28 values, so levels 28 to 35 get
        // score 0. The weather lists are checked as cloud, rain, sun, night, and any unlisted
        // level gets cloud; for example, level 27 gets cloud and score 80. rainTime and unLockType
        // stay 0.
        for (int i = 0; i <= 35; i++)
        {
            LevelConfig newConfig = new LevelConfig();
            newConfig.levelId = i;
            if (lisScore.Count - 1 >= i)
            {
                newConfig.score = lisScore[i];
            }
            else
            {
                newConfig.score = 0;
            }
            if (lisCloudLevel.Contains(i))
            {
                newConfig.weatherTypeStr = "cloud";
            }
            else if (lisRainLevel.Contains(i))
            {
                newConfig.weatherTypeStr = "rain";
            }
            else if (lisSunLevel.Contains(i))
            {
                newConfig.weatherTypeStr = "sun";
            }
            else if(lisNightLevel.Contains(i))
            {
                newConfig.weatherTypeStr = "night";
            }
            else
            {
                newConfig.weatherTypeStr = "cloud";
            }
            lisAllConfig.Add(newConfig);
        }
        AllLevelConfig all = new AllLevelConfig() { lisLevelConfig = lisAllConfig };
        string jsonStr = JsonUtility.ToJson(all);

        File.WriteAllText(Application.dataPath + "/Resources/LevelConfig.json", jsonStr);
    }
}
