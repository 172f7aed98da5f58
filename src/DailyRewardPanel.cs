/*
 * Shows the daily sign-in window. The first Init builds one cell per reward-table day from a
 * hidden template, and every Init repaints the cells from the status list held by
 * DailyRewardController. A cell at status 1 gets an enabled button. Its click grants the goods,
 * marks the cell as claimed, has the controller on the same GameObject save status 2, and opens
 * the reward popup.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class DailyRewardPanel : BasePanel
{
	CanvasGroup myCanvasGroup;
	public override CanvasGroup MyCanvasGroup
	{
		get
		{
			if (myCanvasGroup == null)
			{
				myCanvasGroup = transform.GetComponent<CanvasGroup>();
			}
			return myCanvasGroup;
		}
	}

	/// <summary>
	/// Keeps its default value until OnEnter sets it to ParentPause.
	/// </summary>
	WindowsType _thisWindowsType;

	public override WindowsType thisWindowsType
	{
		get { return _thisWindowsType; }
	}


	DailyRewardController controller;

	/// <summary>
	/// Cells are stored in table order. Index i matches position i in both controller lists, and
	/// the click handler expects day n at index n-1.
	/// </summary>
	List<GameObject> lisDailyGrid = new List<GameObject>();

	public Transform content;


	bool isInit;
	public UIPanelType ThisUIPanelType = UIPanelType.DailyRewardPanel;




	private void Start()
	{
		//fit the ratio width
		float standAspectRat = 16.0f / 9.0f;
		var simpleRat = ((float)Screen.width / (float)Screen.height);
		// On screens wider than 16:9, Main is shrunk so its width fits. For example, a 2:1 screen
		// gives 2/1.778 ≈ 1.125, so the scale is about 0.889. Narrower screens keep their scale.
		if (simpleRat > standAspectRat)
		{
			transform.Find("Main").localScale = Vector3.one * 1.0f / (simpleRat / standAspectRat);
		}


	}

	public void Init()
	{
		if (!isInit)
		{
			// The controller is taken from this same GameObject, so DailyRewardController must be
			// attached beside the panel. Cells are built only on the first call, so they are never
			// duplicated.
			controller = GetComponent<DailyRewardController>();
			GenerateDailyGrid();
			OnRefershGrid();
			isInit = true;
		}
		else
		{
			OnRefershGrid();
		}
	}


	/// <summary>
	/// 生成每天奖励的格子
	/// </summary>
	public void GenerateDailyGrid()
	{
		GameObject prefab = content.Find("prefab").gameObject;
		// The template stays hidden and is only used as the source for Instantiate.
		prefab.SetActive(false);
		transform.Find("Main/Title").GetComponent<Text>().text = LanguageManager.GetWordByChinese("每日签到");
		List<DailyRewardConfig> lis = DailyRewardController.lisDailyRewardConfig;
		for (int i = 0; i < lis.Count; i++)
		{
			GameObject gird = Instantiate(prefab, content, false);
			gird.SetActive(true);
			gird.transform.Find("Title").GetComponent<Text>().text = LanguageManager.GetWordByChinese("第" + lis[i].dayNumber + "天");

			GameObject prefabGood = gird.transform.Find("prefab").gameObject;
			prefabGood.SetActive(false);
			for (int j = 0; j < lis[i].goodsList.lisGoods.Count; j++)
			{
				GameObject good = Instantiate(prefabGood, gird.transform, false);
				good.SetActive(true);
				good.transform.Find("Image").GetComponent<Image>().sprite = GameTools.GetResourcesImage(GameGoodsController.GetGameGoodsByID(lis[i].goodsList.lisGoods[j].id).imagePath);
				good.transform.Find("Image").GetComponent<Image>().SetNativeSize();
				// Each icon is set to its sprite's native size and then scaled to two thirds; for
				// example, 120×90 becomes about 79×59.
				good.transform.Find("Image").GetComponent<RectTransform>().sizeDelta = good.transform.Find("Image").GetComponent<RectTransform>().sizeDelta * 0.66f;
				//特殊处理钻石
				if (lis[i].goodsList.lisGoods[j].id == 2)
				{
					good.transform.Find("Count").GetComponent<Text>().text = lis[i].goodsList.lisGoods[j].describe;
				}
				else
				{
					good.transform.Find("Count").GetComponent<Text>().text = "X" + lis[i].goodsList.lisGoods[j].count;
				}
			}
			lisDailyGrid.Add(gird);
		}

	}

	/// <summary>
	/// 刷新每天奖励的格子
	/// </summary>
	public void OnRefershGrid()
	{
		List<DailyRewardData> lis = DailyRewardController.lisDailyRewardData;

		//检查本地的数据，然后一次改变格子的状态
		for (int i = 0; i < lisDailyGrid.Count; i++)
		{
			if (lis[i].isLingqu == 0)
			{
				lisDailyGrid[i].transform.Find("Button").GetComponent<Image>().sprite = GameTools.GetResourcesImage("Image/DailyReward/weilingqu");
				lisDailyGrid[i].transform.Find("Button").GetComponent<Button>().interactable = false;
				lisDailyGrid[i].transform.Find("Button/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("未领取");
			}
			if (lis[i].isLingqu == 1)
			{
				lisDailyGrid[i].transform.Find("Button").GetComponent<Image>().sprite = GameTools.GetResourcesImage("Image/DailyReward/lingqu");
				lisDailyGrid[i].transform.Find("Button/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("领取");
				// The day number is copied into a local so that each listener captures its own day
				// and not the loop variable.
				int dayNumber = lis[i].dayNumber;

				lisDailyGrid[i].transform.Find("Button").GetComponent<Button>().interactable = true;
				// This runs on every Init, so the old listeners are cleared first. Otherwise,
				// repeated refreshes would stack handlers and grant the day more than once per
				// click.
				lisDailyGrid[i].transform.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
				lisDailyGrid[i].transform.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
				{
					OnLingquButtonClick(dayNumber);
				});
			}
			if (lis[i].isLingqu == 2)
			{
				lisDailyGrid[i].transform.Find("Button").GetComponent<Image>().sprite = GameTools.GetResourcesImage("Image/DailyReward/yilingqu");
				lisDailyGrid[i].transform.Find("Button").GetComponent<Button>().interactable = false;
				lisDailyGrid[i].transform.Find("Button/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("已领取");
			}
		}
	}

	/// <summary>
	/// 按钮回调
	/// 领取奖励之后：1：更改按钮的表现   2：通知controller更新服务器数据
	/// </summary>
	public void OnLingquButtonClick(int dayNumber)
	{
		AudioControler.instance.PlaySound("HintSound2");
		//1：更改按钮的表现
		DailyRewardConfig rc = DailyRewardController.lisDailyRewardConfig[dayNumber - 1];
		for (int i = 0; i < rc.goodsList.lisGoods.Count; i++)
		{
			GameGoodsController.AddGoodsByID(rc.goodsList.lisGoods[i].id, rc.goodsList.lisGoods[i].count);
			//发送TD金额埋点
			float price = GameGoodsController.GetGameGoodsByID(rc.goodsList.lisGoods[i].id).price;
			TDGAVirtualCurrency.OnReward(price * rc.goodsList.lisGoods[i].count, "日常签到");
			Debug.Log("发送OnReward埋点：" + price + "日常前六天签到");
		}
		lisDailyGrid[dayNumber - 1].transform.Find("Button").GetComponent<Image>().sprite = GameTools.GetResourcesImage("Image/DailyReward/yilingqu");
		lisDailyGrid[dayNumber - 1].transform.Find("Button/Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("已领取");
		lisDailyGrid[dayNumber - 1].transform.Find("Button").GetComponent<Button>().interactable = false;
		//2：通知controller更新服务器数据
		controller.OnLingquFinish(dayNumber);
		Dictionary<int, int> dic = new Dictionary<int, int>();
		for (int j = 0; j < rc.goodsList.lisGoods.Count; j++)
		{


			// The dictionary is keyed by good id, so two entries with the same id in one day would
			// throw on Add.
			dic.Add(rc.goodsList.lisGoods[j].id, rc.goodsList.lisGoods[j].count);

		}
		RewardedPanel.ShowRewarded(dic, "", "");

	}



	public override void OnStart()
	{

	}

	public override void OnEnter()
	{
		base.OnEnter();
		ThisUIPanelType = UIPanelType.DailyRewardPanel;
		// The window type is set here, so it reads its default value until the panel is first
		// entered.
		_thisWindowsType = WindowsType.ParentPause;
	}


	public override void OnPause()
	{
		base.OnPause();
	}

	public override void OnResume()
	{
		base.OnResume();
	}

	public override void OnExit(System.Action onCompleted = null)
	{
		// The exit sound plays before the base exit runs, so it plays even if onCompleted closes
		// other things.
		AudioControler.instance.PlaySound("ExitButton");
		base.OnExit(onCompleted);
	}

	public override void HidePanel()
	{
		// The panel hides itself through UIManager using its own panel type, not by deactivating
		// its GameObject directly.
		UIManager.Instance.HidePanel(ThisUIPanelType, null);
	}
}
