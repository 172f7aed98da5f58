/*
 * Runs the daily sign-in reward state. The reward table is loaded once from a JSON asset in
 * Resources, and the per-day status list is parsed from a JSON string kept in the user save
 * record. InitWebServiceData has to run first, because it loads that saved string, or a seven-day
 * default with every status at 0. Each new date seen by UpdateDaily unlocks one day to status 1,
 * OnLingquFinish sets a claimed day to 2, and both write the JSON back to the save. The panel
 * reads both lists to draw cells and to claim them.
 */
using System.Collections.Generic;

using UnityEngine;
using Soko;

[System.Serializable]

public class AllDailyRewardConfig
{
	/// <summary>
	/// The field name matches the top-level key of the JSON asset, because JsonUtility cannot parse
	/// a bare array.
	/// </summary>
	public List<DailyRewardConfig> lisDailyRewardConfig;

}

[System.Serializable]
public class DailyRewardConfig
{
	public int dayNumber;
	public GoodsList goodsList;
}

[System.Serializable]
public class GoodsList
{
	public List<Goods> lisGoods;
}

[System.Serializable]
public class Goods
{
	public int id;
	public int count;
	public string describe;
	public string imagePath;
}

[System.Serializable]
public class AllDailyRewardData
{
	public List<DailyRewardData> lisDailyRewardData;
}

/// <summary>
/// 每日奖励：0未达成  ----1已达成未领取  ----2已领取（一天只更新一次，等第二日的时候，再把值置为0）
/// </summary>
[System.Serializable]
public class DailyRewardData
{
	public int dayNumber;
	public int isLingqu;
}

public class DailyRewardController : MonoBehaviour
{
	//每日签到配置表
	static List<DailyRewardConfig> _lisDailyRewardConfig;

	public static List<DailyRewardConfig> lisDailyRewardConfig
	{
		get
		{
			// The table is loaded lazily and cached. An empty list counts as not loaded, so a
			// table with no days is read again on every access.
			if (_lisDailyRewardConfig == null || _lisDailyRewardConfig.Count <= 0)
			{
				TextAsset textAsset = Resources.Load("DailyRewardConfig") as TextAsset;
				AllDailyRewardConfig allDailyRewardConfig = JsonUtility.FromJson<AllDailyRewardConfig>(textAsset.text);
				_lisDailyRewardConfig = allDailyRewardConfig.lisDailyRewardConfig;
				Debug.Log("DailyRewardConfig Haven Ready!");
			}
			return _lisDailyRewardConfig;
		}
	}

	/// <summary>
	/// 清空奖励缓存
	/// </summary>
	public static void InitDailyRewardData()
	{
		// Dropping the cached list makes the next read of lisDailyRewardData parse
		// DailyRewardDataStr again.
		_lisDailyRewardData = null;
	}
	//每日签到的状态,只要不重新安装， 都会有值的
	static string _DailyRewardDataStr;

	public static void InitWebServiceData()
	{
		_lisDailyRewardData = null;
		// With nothing saved, all seven days start at status 0, so the first UpdateDaily turns day
		// 1 into status 1.
		_DailyRewardDataStr = GameEasySave.instance.dbuser.dailyRewardDataStr == GameTemp.unsetStr ? "{\"lisDailyRewardData\":[{\"dayNumber\":1,\"isLingqu\":0},{\"dayNumber\":2,\"isLingqu\":0},{\"dayNumber\":3,\"isLingqu\":0},{\"dayNumber\":4,\"isLingqu\":0},{\"dayNumber\":5,\"isLingqu\":0},{\"dayNumber\":6,\"isLingqu\":0},{\"dayNumber\":7,\"isLingqu\":0}]}" : GameEasySave.instance.dbuser.dailyRewardDataStr;
		// An unset login date becomes an empty string, which UpdateDaily treats as the first
		// launch.
		_EveryDayLogin = GameEasySave.instance.dbuser.everyDayLogin == GameTemp.unsetStr ? string.Empty : GameEasySave.instance.dbuser.everyDayLogin;
	}

	public static string DailyRewardDataStr
	{
		get
		{
			return _DailyRewardDataStr;
		}
		set
		{
			// Each assignment writes to the user record and saves it before the cached copy is
			// updated, so the saved string and the in-memory string stay the same.
			GameEasySave.instance.dbuser.dailyRewardDataStr = value;
			GameEasySave.instance.UpdateDbUSer();
			_DailyRewardDataStr = value;
		}
	}

	static List<DailyRewardData> _lisDailyRewardData;

	public static List<DailyRewardData> lisDailyRewardData
	{
		get
		{
			if (_lisDailyRewardData == null || _lisDailyRewardData.Count <= 0)
			{
				// The parse also fills the static allDailyRewardData. AddEveryDayLogin and
				// OnLingquFinish serialise that wrapper, so the list they change must be the one
				// held inside it.
				allDailyRewardData = JsonUtility.FromJson<AllDailyRewardData>(DailyRewardDataStr);
				_lisDailyRewardData = allDailyRewardData.lisDailyRewardData;
				Debug.Log("DailyRewardData Haven Ready!");
			}
			return _lisDailyRewardData;
		}
	}

	public static void ShowPanel()
	{
		DailyRewardPanel panel = (DailyRewardPanel)UIManager.Instance.ShowPanel(UIPanelType.DailyRewardPanel);
		panel.Init();
	}

	static AllDailyRewardData allDailyRewardData;

	/// <summary>
	/// 获取角标
	/// </summary>
	/// <returns></returns>
	public int GetJiaoBiao()
	{
		// Counts the days at status 1. For example, statuses 2,1,0,0,0,0,0 give 1.
		int jiaobiao = 0;
		for (int i = 0; i < lisDailyRewardData.Count; i++)
		{
			if (lisDailyRewardData[i].isLingqu == 1)
			{
				jiaobiao += 1;
			}
		}
		return jiaobiao;
	}

	/// <summary>
	/// 一天的登陆信息
	/// </summary>
	static string _EveryDayLogin;

	public static string EveryDayLogin
	{
		get
		{
			return _EveryDayLogin;
		}
		set
		{
			GameEasySave.instance.dbuser.everyDayLogin = value;
			GameEasySave.instance.UpdateDbUSer();
			_EveryDayLogin = value;
		}
	}

	public void UpdateDaily()
	{
		// The unlock runs at most once per date string. When the saved date equals the current
		// date nothing happens; otherwise the new date is saved first and one day is unlocked.
		if (EveryDayLogin == string.Empty)
		{
			Debug.Log("EveryDayLogin为空");
			EveryDayLogin = GameController.instance.currentDateStr;
			AddEveryDayLogin();
		}
		else
		{
			string currentTime = GameController.instance.currentDateStr;
			if (EveryDayLogin != currentTime)
			{
				EveryDayLogin = currentTime;
				AddEveryDayLogin();
			}
		}
	}

	public void AddEveryDayLogin()
	{
		// Only the first day still at status 0 is unlocked, so days open in list order, one per
		// new date. Once no day is at 0, nothing changes but the string is still saved again.
		for (int i = 0; i < lisDailyRewardData.Count; i++)
		{
			if (lisDailyRewardData[i].isLingqu == 0)
			{
				lisDailyRewardData[i].isLingqu = 1;
				break;
			}
		}
		// The wrapper is serialised rather than the list, so the saved JSON keeps the top-level
		// key that the parser expects.
		DailyRewardDataStr = JsonUtility.ToJson(allDailyRewardData);
		Debug.Log(JsonUtility.ToJson(allDailyRewardData));
	}

	/// <summary>
	/// /领取完成了，更新第几天
	/// </summary>
	/// <param name="dayNumber"></param>
	public void OnLingquFinish(int dayNumber)
	{
		// The loop finds the table entry with a matching dayNumber and then uses the same position
		// i in the status list, so both lists must be in the same order.
		for (int i = 0; i < lisDailyRewardConfig.Count; i++)
		{
			//找到天数
			if (lisDailyRewardConfig[i].dayNumber == dayNumber)
			{
				// Status 2 is set and saved before any analytics event is sent.
				lisDailyRewardData[i].isLingqu = 2;
				Debug.Log(JsonUtility.ToJson(allDailyRewardData));
				//更新到本地
				DailyRewardDataStr = JsonUtility.ToJson(allDailyRewardData);
				Dictionary<string, object> dic = new Dictionary<string, object>();
				for (int j = 0; j < lisDailyRewardConfig[i].goodsList.lisGoods.Count; j++)
				{
					// Goods with these two ids are reported as a currency reward by their count.
					// Every other good goes into the event properties, keyed by its describe text,
					// so two goods in one day with the same describe would throw on Add.
					if (lisDailyRewardConfig[i].goodsList.lisGoods[j].id == 10001 || lisDailyRewardConfig[i].goodsList.lisGoods[j].id == 10013)
					{
						TDGAVirtualCurrency.OnReward(lisDailyRewardConfig[i].goodsList.lisGoods[j].count, "签到赠予金币");
					}
					else
					{
						dic.Add(lisDailyRewardConfig[i].goodsList.lisGoods[j].describe, lisDailyRewardConfig[i].goodsList.lisGoods[j].count);
					}
				}
				// One event is sent per claim, even when the property dictionary is empty.
				TalkingDataGA.OnEvent("签到赠予道具", dic);
				break;
			}
		}
	}



}
