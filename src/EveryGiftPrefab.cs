/*
 * Runs one gift-pack tile in a shop list. InitGiftConfig supplies the config and the parent panel.
 * The first Refersh builds the goods list and wires both the inner button and the tile itself to
 * start a purchase. Each Refersh reads the saved purchase data again and sets the price text and
 * whether the tile can be bought, based on the gift type. During a purchase, the panel's Block
 * overlay stays up until PayManager reports success or failure. On success the tile grants the
 * goods, saves today's date, repaints and opens the reward popup.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class EveryGiftPrefab : MonoBehaviour
{

	/// <summary>
	/// 初始化的数据，类内需要访问
	/// </summary>
	GiftConfig giftConfig;//配置表
	GiftData giftData;//本地数据


	bool isInit;

	/// <summary>
	/// The parent panel, whose Block child serves as an overlay while a purchase is running.
	/// </summary>
	Transform panel;


	Text title;

	Transform goodsList;

	Button button;

	/// <summary>
	/// 刷新方法，外部调用
	/// </summary>
	public void Refersh()
	{
		// InitGiftConfig must run before the first Refersh, because Init reads giftConfig.
		if (!isInit)
		{
			Init();
			isInit = true;
		}
		//每次更新，重现检查数据是否需要更改，然后修改
		giftData = GiftController.GetGiftDataByID(giftConfig.id);
		switch (giftConfig.giftType)
		{
			case GiftType.EveryDayRefersh:
				//如果是空的，代表可以购买
				if (giftData.lastBuyTime.Equals(string.Empty))
				{
					button.interactable = true;

					transform.GetComponent<Button>().interactable = true;
					// The price comes from the recharge list at position id + 5; for example, gift
					// id 1 reads entry 6. Buying uses the same offset.
					button.transform.Find("Text").GetComponent<Text>().text = PayManager.instance.lisRechargeCfg[giftConfig.id + 5].localizedPriceString;
				}
				else if (GameController.instance.currentDateStr != giftData.lastBuyTime)
				{
					//如果和今天时间不同，代表可以购买
					button.interactable = true;
					transform.GetComponent<Button>().interactable = true;
					button.transform.Find("Text").GetComponent<Text>().text = PayManager.instance.lisRechargeCfg[giftConfig.id + 5].localizedPriceString;
				}
				else
				{//否则，代表今天已经购买了
					button.interactable = false;
					transform.GetComponent<Button>().interactable = false;
					button.transform.Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("今日已购买");
				}

				break;
			// A one-time pack stays locked for good once any purchase date is stored.
			case GiftType.NoRefersh:
				if (giftData.lastBuyTime.Equals(string.Empty))
				{
					button.interactable = true;

					transform.GetComponent<Button>().interactable = true;
					button.transform.Find("Text").GetComponent<Text>().text = PayManager.instance.lisRechargeCfg[giftConfig.id + 5].localizedPriceString;
				}
				else
				{
					transform.GetComponent<Button>().interactable = false;
					button.interactable = false;
					button.transform.Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese("已购买");
				}
				break;
			// Unlimited packs ignore the saved date and are always buyable.
			case GiftType.Unlimited:
				button.interactable = true;

				transform.GetComponent<Button>().interactable = true;
				button.transform.Find("Text").GetComponent<Text>().text = PayManager.instance.lisRechargeCfg[giftConfig.id + 5].localizedPriceString;
				break;

			// Any other type leaves the button state and text as they were.
			default:
				break;
		}
	}


	private void OnBuyButtonClick()
	{
		AudioControler.instance.PlaySound("UI点击3");
		Debug.Log("购买" + giftConfig.name);

		//打开遮罩
		panel.Find("Block").gameObject.SetActive(true);

		// The overlay stays up until one of the two callbacks hides it.
		PayManager.instance.BuyProductByRechargeCfg(PayManager.instance.lisRechargeCfg[giftConfig.id + 5], OnBuySucceed, OnBuyFailed);

	}

	private void OnBuySucceed()
	{
		//给予奖励
		for (int i = 0; i < giftConfig.lisGoods.Count; i++)
		{
			GameGoodsController.AddGoodsByID(giftConfig.lisGoods[i].id, giftConfig.lisGoods[i].count);
		}
		//购买完成之后，记录时间并刷新一次存储
		giftData.lastBuyTime = GameController.instance.currentDateStr;
		GiftController.SetGiftDataByID(giftConfig.id, giftData);
		// Refersh reads the data again from GiftController, so SetGiftDataByID must run before it.
		Refersh();

		//关闭遮罩
		panel.Find("Block").gameObject.SetActive(false);

		Dictionary<int, int> dic = new Dictionary<int, int>();
		for (int i = 0; i < giftConfig.lisGoods.Count; i++)
		{


			// The dictionary is keyed by good id, so a pack listing the same id twice would throw
			// on Add.
			dic.Add(giftConfig.lisGoods[i].id, giftConfig.lisGoods[i].count);

		}
		RewardedPanel.ShowRewarded(dic, "", "");
	}
	private void OnBuyFailed()
	{
		//关闭遮罩
		panel.Find("Block").gameObject.SetActive(false);
	}






	/// <summary>
	/// 后续的添加效果，全部在此方法中设置
	/// </summary>
	public void InitGiftConfig(GiftConfig giftConfig1,Transform panel1)
	{
		giftConfig = giftConfig1;
		panel = panel1;
	}


	void Init()
	{

		//已经赋值的成功了
		title = transform.Find("Title").GetComponent<Text>();



		button = transform.Find("Button").GetComponent<Button>();
		goodsList = transform.Find("GoodsList");

		GameObject goPrefab = goodsList.Find("prefab").gameObject;
		goPrefab.SetActive(false);

		// The goods list moves up 40 for each extra item, starting from -80; for example, 3 goods
		// give y = 0.
		goodsList.transform.localPosition = new Vector3(goodsList.transform.localPosition.x, -80 + (40* (giftConfig.lisGoods.Count - 1)), goodsList.transform.localPosition.z);

		title.text =LanguageManager.GetWordByChinese(giftConfig.name);

		// Listeners are cleared before adding, so the purchase handler is attached only once.
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(() =>
		{
			OnBuyButtonClick();
		});
		transform.GetComponent<Button>().onClick.RemoveAllListeners();
		transform.GetComponent<Button>().onClick.AddListener(() =>
		{
			OnBuyButtonClick();
		});
		for (int i = 0; i < giftConfig.lisGoods.Count; i++)
		{
			GameObject go = Instantiate(goPrefab, goodsList);
			go.SetActive(true);

			//设置图标
			GameGoods gg = GameGoodsController.GetGameGoodsByID(giftConfig.lisGoods[i].id);

			go.transform.Find("Image").GetComponent<Image>().sprite = GameTools.GetResourcesImage(gg.imagePath);

			go.transform.Find("Image").GetComponent<RectTransform>().sizeDelta = GameGoodsController.GetImageSizedeltaByID(gg.id);

			// Uncountable goods show only their name; others add "X" and the count, for example
			// "name X 5".
			string count = gg.gameGoodsType == GameGoodsType.Uncountable ? string.Empty : "X " + giftConfig.lisGoods[i].count.ToString();

			go.transform.Find("Text").GetComponent<Text>().text = LanguageManager.GetWordByChinese(gg.name) + count;
		}
	}
}
