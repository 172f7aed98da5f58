using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商品种类，商店里手指提示指向的条目
/// </summary>
public enum GoodType
{
    life,
    light,
    revive
}

/// <summary>
/// 道具商店：用露珠币按 GameGoods.price 购买体力、光亮道具和复活道具。Entries are the children
/// Main/Goods/life, Main/Goods/light and Main/Goods/revive, each with Buy/Text and a Hand.
/// </summary>
public class ShopPanel : BasePanel
{
    public UIPanelType ThisUIPanelType = UIPanelType.ShopPanel;

    private CanvasGroup myCanvasGroup;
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

    private Text coinText;

    public override void OnStart()
    {
        coinText = transform.Find("Main/Coin/CoinText").GetComponent<Text>();
        transform.Find("Main/Title").GetComponent<Text>().text = LanguageManager.GetWordByChinese("商店");
        foreach (GoodType type in Enum.GetValues(typeof(GoodType)))
        {
            transform.Find("Main/Goods/" + type + "/Buy/Text").GetComponent<Text>().text = string.Empty + GameGoodsController.GetGameGoodsByID(GetGoodsID(type)).price;
        }
    }

    void RefershText()
    {
        coinText.text = string.Empty + GameTemp.instance.Coin;
    }

    /// <summary>
    /// 商品id：体力 10002，光亮道具 10011，复活道具 10010
    /// </summary>
    int GetGoodsID(GoodType type)
    {
        switch (type)
        {
            case GoodType.life:
                return 10002;
            case GoodType.light:
                return 10011;
            default:
                return 10010;
        }
    }

    /// <summary>
    /// The entry's GameObject name chooses the good (life, light or revive). Coins are checked
    /// before the price is taken; when they are short nothing is granted.
    /// </summary>
    public void OnBuyButtonClick(GameObject go)
    {
        AudioControler.instance.PlaySound("UI点击3");
        int id = GetGoodsID(GameTools.GetEnumByStr<GoodType>(go.name));
        int price = (int)GameGoodsController.GetGameGoodsByID(id).price;
        if (GameTemp.instance.Coin >= price)
        {
            GameTemp.instance.AddCoin(-price);
            GameGoodsController.AddGoodsByID(id, 1);
            RefershText();
            Dictionary<int, int> dic = new Dictionary<int, int>();
            dic.Add(id, 1);
            RewardedPanel.ShowRewarded(dic, string.Empty, string.Empty);
        }
        else
        {
            MobilePlugin.getInstance().ShowToast("金币不足！", false);
        }
    }

    /// <summary>
    /// Shows the hand over the entry of that type and hides the others.
    /// </summary>
    public void ShowHandsByGoodType(GoodType goodType)
    {
        ShowHand(goodType);
    }

    // null hides every hand
    void ShowHand(GoodType? goodType)
    {
        foreach (GoodType type in Enum.GetValues(typeof(GoodType)))
        {
            transform.Find("Main/Goods/" + type + "/Hand").gameObject.SetActive(type == goodType);
        }
    }

    public void OnCloseButtonClick()
    {
        AudioControler.instance.PlaySound("ExitButton");
        HidePanel();
    }

    /// <summary>
    /// Hands are hidden on every enter; a caller that wants one calls ShowHandsByGoodType after
    /// ShowPanel.
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
        ThisUIPanelType = UIPanelType.ShopPanel;
        transform.SetAsLastSibling();
        RefershText();
        ShowHand(null);
    }

    /// <summary>
    /// Coins can change in the coin shop opened above this panel.
    /// </summary>
    public override void OnResume()
    {
        base.OnResume();
        RefershText();
    }

    public override void HidePanel()
    {
        UIManager.Instance.HidePanel(ThisUIPanelType, null);
    }
}
