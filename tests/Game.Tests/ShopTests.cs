/*
 * Covers two purchase paths: the item shop opened from the second skill button, which marks the
 * light goods and spends coins, and the gem shop, whose coin pack is credited only after the
 * purchase answers this test feeds in.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void ShopOpenedForLightPointsAtItAndSellsItOnlyForEnoughCoins()
    {
        Play.NewGame();
        Play.Level1();
        Play.Panel<MainPanel>(UIPanelType.MainPanel).OnSkill2ButtonClick();
        var shop = Play.Panel<ShopPanel>(UIPanelType.ShopPanel);
        // Opening the shop from skill 2 shows the Hand marker on light and not on revive.
        Assert.True(shop.transform.Find("Main/Goods/light/Hand").gameObject.activeInHierarchy);
        Assert.False(shop.transform.Find("Main/Goods/revive/Hand").gameObject.activeInHierarchy);
        GameObject light = shop.transform.Find("Main/Goods/light").gameObject;
        GameTemp.instance.Coin = 9;
        shop.OnBuyButtonClick(light);
        Assert.Equal(0, GameTemp.instance.LightCoin);
        Assert.Equal(9, GameTemp.instance.Coin);
        // With 9 coins nothing is bought. With 15, one light is bought and 5 remain, so the price
        // is 10.
        GameTemp.instance.Coin = 15;
        shop.OnBuyButtonClick(light);
        Assert.Equal(1, GameTemp.instance.LightCoin);
        Assert.Equal(5, GameTemp.instance.Coin);
    }

    [Fact]
    public void CoinPackPaysOutOnlyWhenTheSdkAnswersPaid()
    {
        Play.NewGame();
        Play.LevelSelect().transform.Find("Coins").GetComponent<CoinPanel>().OnAddCoinButtonClick();
        Play.Wait(0.5f);
        var gems = Play.Panel<GemShopPanel>(UIPanelType.GemShopPanel);
        gems.OnPackButtonClick(gems.transform.Find("Main/Scroll View/Viewport/Content/Pack2").gameObject);
        Play.Wait(1);
        // These answers, 3 and then 1,1, credit nothing, and Coin stays 0.
        Play.Answer(3);
        Play.Answer(1, 1);
        Assert.Equal(0, GameTemp.instance.Coin);
        gems.OnPackButtonClick(gems.transform.Find("Main/Scroll View/Viewport/Content/Pack2").gameObject);
        // Block stays active while the second purchase waits. The answers 1 and 1 then credit 120
        // coins and hide it.
        Assert.True(gems.transform.Find("Block").gameObject.activeInHierarchy);
        Play.Answer(1);
        Play.Answer(1);
        Assert.Equal(120, GameTemp.instance.Coin);
        Assert.False(gems.transform.Find("Block").gameObject.activeInHierarchy);
    }
}
