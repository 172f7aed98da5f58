/*
 * Holds the player's save record in memory and stores it as JSON under a single CryptoPrefs key.
 * GetDbUser loads that record, or builds a default from filename when nothing is stored.
 * OnGetDbUserSucceed does the same from a WWW response body. Both then call GameTemp's
 * InitWebServiceData and fire the static OnGetDbUserSucceedAction. Changes to dbuser are only
 * saved when UpdateDbUSer is called. IEDeleteDbUSer clears all PlayerPrefs and reloads the Menu
 * scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text;
namespace Soko
{

	public class GameEasySave : MonoBehaviour
	{


		public static GameEasySave instance;
		/// <summary>
		/// 是否使用网络存储
		/// </summary>
		public bool isUseNetWorkData = false;
		string _filename;
		public string filename
		{
			get
			{
				return _filename;
			}
			set
			{
				_filename = value;
			}
		}

		public static Action OnGetDbUserSucceedAction;

		private DBUser _dbuser;

		void Awake()
		{
			instance = this;
		}

		public bool JudgeDownloadSucceed()
		{
			// GetDbUser sets dbuser to null before loading, so this returns true only once a
			// record has parsed.
			return dbuser != null;
		}

		public DBUser dbuser
		{
			get
			{
				return _dbuser;
			}
			set
			{
				_dbuser = value;
			}
		}

		public void GetDbUser()
		{
			// If parsing below throws, dbuser stays null and JudgeDownloadSucceed returns false.
			dbuser = null;
			// When nothing is stored, the default is a new DBUser whose stats hold GameTemp's
			// unset markers, so a first run still parses into a full record.
			string json = CryptoPrefs.GetString("Volume2", JsonUtility.ToJson(new DBUser(filename)));
			dbuser = JsonUtility.FromJson<DBUser>(json);
			// Runs before the listeners are notified, so they see GameTemp already prepared from
			// the new record.
			GameTemp.instance.InitWebServiceData();
			if (OnGetDbUserSucceedAction != null)
			{
				OnGetDbUserSucceedAction();
			}
		}

		void OnGetDbUserSucceed(WWW www)
		{
			dbuser = JsonUtility.FromJson<DBUser>(www.text);
			GameTemp.instance.InitWebServiceData();
			if (OnGetDbUserSucceedAction != null)
			{
				OnGetDbUserSucceedAction();
			}
		}

		void OnGetDbUserFailed()
		{
			ConfirmPanel confirmPanel = UIManager.Instance.ShowPanel(UIPanelType.ConfirmPanel) as ConfirmPanel;
			// The confirm action and the cancel action both retry GetDbUser, so this panel gives
			// no way to skip loading.
			confirmPanel.ShowConfirm("提示", "网络连接失败，请检查网络", GetDbUser, "确定", "取消", GetDbUser, string.Empty);
		}

		public void UpdateDbUSer()
		{
			// Writes the whole record at once, replacing the previously stored JSON.
			CryptoPrefs.SetString("Volume2", JsonUtility.ToJson(dbuser));
		}

		public IEnumerator IEDeleteDbUSer()
		{
			// Waits one frame before deleting anything.
			yield return null;
			Debug.Log("IEDeleteDbUSer------------");
			PlayerPrefs.DeleteAll();
			GameTemp.instance.CurrentPlayingLevel = 0;
			// The Menu logs in again, so the record in memory is replaced by a fresh one.
			MenuPanel.isRequestedLogin = false;
			SceneManager.LoadScene("Menu");
		}



		#region 静态类
		/// <summary>
		/// JsonUtility reads and writes the public fields of a [Serializable] class, so every field
		/// here round-trips through the stored JSON.
		/// </summary>
		[Serializable]
		public class DBUser
		{
			public int Id;
			public string openid;

			public int playerid;
			public int coin;
			public int life;
			public int currentLevel;
			public string levelStage;
			public string dailyRewardDataStr;
			public string everyDayLogin;
			public string achievementStage;
			public string giftData;
			//可调整的
			public int currentTuoWeiUse;
			public int currentSkinUse;
			public int reviveCoin;
			public int lightCoin;
			public int skillBuy;
			public int caiHongTuoWeiBuy;


			public long lastAddLifeTime;
			public string lastShareTime;
			public int shareRewardCount;

			public string skinStatusStage;
			public string freeCoinFrequencyContent;
			public string levelUnLockData;
			public string gamecenterid;
			public string rewardCoinFrequencyContent;

			public DBUser()
			{

			}
			public DBUser(string openid)
			{

				// Every stat starts at GameTemp's unset markers instead of zero.
				this.Id = 0;
				this.openid = openid;

				playerid = 0;
                coin = GameTemp.unsetInt;
                life = GameTemp.unsetInt;
                currentLevel = GameTemp.unsetInt;
                levelStage = GameTemp.unsetStr;
				dailyRewardDataStr = GameTemp.unsetStr;
				everyDayLogin = GameTemp.unsetStr;
				achievementStage = GameTemp.unsetStr;
				giftData = GameTemp.unsetStr;
                currentTuoWeiUse = GameTemp.unsetInt;
                currentSkinUse = GameTemp.unsetInt;
				skinStatusStage = GameTemp.unsetStr;
                reviveCoin = GameTemp.unsetInt;
                lightCoin = GameTemp.unsetInt;
                skillBuy = GameTemp.unsetInt;

                caiHongTuoWeiBuy = GameTemp.unsetInt;

                // This long field takes the int marker, widened.
                lastAddLifeTime = GameTemp.unsetInt;
				lastShareTime = GameTemp.unsetStr;
                shareRewardCount = GameTemp.unsetInt;

				freeCoinFrequencyContent = GameTemp.unsetStr;
				levelUnLockData = GameTemp.unsetStr;

				gamecenterid = "1000";

				rewardCoinFrequencyContent = GameTemp.unsetStr;
			}

		}
		#endregion const and enum

	}
}
