/*
 * Runs one row of the achievement list. SetAchievementConfig hands it a config, and the first
 * UpdateAchievement then fetches the saved progress, wires the claim button and fills in the
 * reward icons. Each update repaints the title and button from the saved status (0 in progress, 1
 * claimable, anything else claimed). Claimable rows move to the top and claimed rows to the
 * bottom. Claiming grants the rewards, sends analytics, stores status 2 and refreshes the
 * achievement panel's badge.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class EveryAchievementPrefab : MonoBehaviour {

	/// <summary>
	/// 这儿只是成就的一行对应的多个档的具体配置
	/// </summary>
	private AchievementConfig ac;

	/// <summary>
	/// Fetched once in Init and not read again by later updates.
	/// </summary>
	AchievementData achievementData;

	bool isInit = false;


	Text title;

	Button button;


	/// <summary>
	/// 设置基本的信息
	/// </summary>
	public void SetAchievementConfig(AchievementConfig ac)
	{

		this.ac = ac;
	}

	/// <summary>
	/// 初始化一次
	/// </summary>
	void Init()
	{
		// SetAchievementConfig must be called before the first UpdateAchievement, because Init
		// reads ac here.
		achievementData = AchievementController.GetDataByID(ac.achievementId);

		title = transform.Find("Title").GetComponent<Text>();

		button = transform.Find("Button").GetComponent<Button>();
		button.onClick.AddListener(() =>
		{
			LingQuReward();
		});

		//设置图标
		for (int i = 0; i < ac.lisReward.Count; i++)
		{
			// Reward slots are found by the names Reward1, Reward2 and so on, so the row needs one
			// such child per reward. Slots past the reward count keep their template state.
			Transform t = transform.Find("Reward" + (i + 1));
			t.gameObject.SetActive(true);
			//设置数值
			t.Find("Text").GetComponent<Text>().text = "X " + ac.lisReward[i].count;
			//设置奖励
			t.Find("Image").GetComponent<Image>().sprite = GameTools.GetResourcesImage(GameGoodsController.GetGameGoodsByID(ac.lisReward[i].goodsId).imagePath);
			t.Find("Image").GetComponent<Image>().SetNativeSize();
			// Icons taller than 70 after native sizing are set to 70×70; for example, 90×120
			// becomes 70×70. Shorter icons keep their native size even when they are wider.
			if (t.Find("Image").GetComponent<RectTransform>().sizeDelta.y > 70)
			{
				t.Find("Image").GetComponent<RectTransform>().sizeDelta = new Vector2(70, 70);
			}
		}
		isInit = true;
	}

	/// <summary>
	/// 由外部直接访问
	/// </summary>
	public void UpdateAchievement()
	{
		if (!isInit)
		{
			Init();
		}

		//如果此时没有达到要求
		if (achievementData.status == 0)
		{
			// Shows progress against the target, for example "(3/10)".
			title.text = LanguageManager.GetWordByChinese(ac.achievementDescribe) + "(" + achievementData.progress + "/" + ac.allProgress + ")";

			button.GetComponent<Image>().sprite = GameTools.GetResourcesImage("Image/Achievement/cj_weiwancheng");
			button.transform.Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("未完成");
			button.interactable = false;
		}
		else if (achievementData.status == 1)
		{
			// A claimable row shows the full target on both sides, such as "(10/10)", whatever the
			// stored progress is.
			title.text = LanguageManager.GetWordByChinese(ac.achievementDescribe) + "(" + ac.allProgress + "/" + ac.allProgress + ")";

			button.GetComponent<Image>().sprite = GameTools.GetResourcesImage("Image/Achievement/cj_kelingquanniu");
			button.transform.Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("领取");
			button.interactable = true;
			transform.SetAsFirstSibling();
		}
		else
		{
			title.text = LanguageManager.GetWordByChinese(ac.achievementDescribe);

			button.GetComponent<Image>().sprite = GameTools.GetResourcesImage("Image/Achievement/cj_yilingqu");
			button.transform.Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("已领取");
			button.interactable = false;
			transform.SetAsLastSibling();
		}

	}


	/// <summary>
	/// 点击领取按钮的方法
	/// </summary>
	private void LingQuReward()
	{
		AudioControler.instance.PlaySound("HintSound2");

		Dictionary<string, object> tdProps = new Dictionary<string, object>();
		//给予玩家奖励:遍历这个奖励队列，给Goods
		foreach (var item in ac.lisReward)
		{
			GameGoodsController.AddGoodsByID(item.goodsId, item.count);
			//发送TD的埋点
			if (item.goodsId == 10001 || item.goodsId == 10013)
			{
				TDGAVirtualCurrency.OnReward(item.count, "成就赠予金币");
				Debug.Log("发送OnReward埋点,成就赠予金币"+ item.count);
				continue;
			}
			else
			{
				tdProps.Add(GameGoodsController.GetGameGoodsByID(item.goodsId).name, item.count);
			}
		}

		//发送TD的埋点
		TalkingDataGA.OnEvent("成就赠予道具", tdProps);

		// Status 2 makes the row claimed, and its button takes no second claim.
		achievementData.status = 2;//2：已领取
		button.interactable = false;

		button.GetComponent<Image>().sprite = GameTools.GetResourcesImage("Image/Achievement/cj_yilingqu");
		button.transform.Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("已领取");

		// Saves the changed status so the row stays claimed after a reload.
		AchievementController.SetDataByID(achievementData);
		//刷新一次成就面板（主要是对角标的刷新）
		UIManager.Instance.GetPanelScript<AchievementPanel>(UIPanelType.AchievementPanel).RefershHongDian();

		Dictionary<int, int> dic = new Dictionary<int, int>();
		for (int i = 0; i < ac.lisReward.Count; i++)
		{
			dic.Add(ac.lisReward[i].goodsId, ac.lisReward[i].count);

		}
		RewardedPanel.ShowRewarded(dic, "", "");
	}

}
