/*
 * Static settings stored in PlayerPrefs. Both getters read PlayerPrefs rather than the private
 * fields, so a set takes effect at once.
 */
using UnityEngine;

public class PP  {

    private static float _eatDew;
    private static int levelUnLock;
    public static float EatDew
    {
        set
        {
            _eatDew = value;
            PlayerPrefs.SetFloat("eatDew", value);
        }
        get
        {
            //不间断吞露珠道具   
           if(PlayerPrefs.GetFloat("eatDew", 1f)== 2f)
            { 
                LevelController.instance.PlayerTr.Find("AbsorbEffect").localPosition = new Vector3(0, -0.14f, 0f);
            }
            else
            {
                LevelController.instance.PlayerTr.Find("AbsorbEffect").localPosition = new Vector3(0,0.2f, 0f);
            }

            return PlayerPrefs.GetFloat("eatDew", 1f);
        }
    }
    public static int LevelUnLock
    {
        set
        {
            levelUnLock = value;
            PlayerPrefs.SetInt("LevelUnLock", value);
        }
        get
        {
            return PlayerPrefs.GetInt("LevelUnLock", 0);
        }
    }
}
