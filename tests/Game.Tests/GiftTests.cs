/*
 * Buys gifts from GiftPanel under a Chinese locale, and a gift pays only after an op code 1
 * answer. Prefab 1 (gift id 2) grants 100 coins, 2 revive coins and skin 3 once only, then stays
 * closed. Prefab 0 grants 5 revive coins and 1 light coin once per day.
 */
using System;
using UnityEngine.UI;
using Xunit;

public class GiftTests
{
    [Fact]
    public void GiftsPaidGrantTheirGoodsOnceOnlyOrOncePerDay()
    {
        string lang = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");   // the daily gift is offered in Chinese only
        try
        {
            Play.NewGame();
            Assert.Equal(3, GiftController.GetGiftConfigByID(3).id);
            var select = Play.LevelSelect();
            select.OnGiftButtonClick();
            var gifts = Play.Panel<GiftPanel>(UIPanelType.GiftPanel);
            Button Buy(int i) => gifts.lisGiftPrefab[i].transform.Find("Button").GetComponent<Button>();
            Play.Tap(Buy(1));
            // Time alone grants nothing; payment waits for the answer.
            Play.Wait(1);
            Assert.Equal(0, GameTemp.instance.Coin);
            Play.Answer(1);
            Assert.Equal(100, GameTemp.instance.Coin);
            Assert.Equal(2, GameTemp.instance.ReviveCoin);
            Assert.Equal(1, GameTemp.instance.GetSkinStatus(3));
            // Prefab 1 holds gift id 2, whose last purchase date becomes the game's date string.
            Assert.Equal(GameController.instance.currentDateStr, GiftController.GetGiftDataByID(2).lastBuyTime);
            Play.Tap(Buy(1));
            Play.Answer(1);
            // A second purchase of this gift grants nothing.
            Assert.Equal(100, GameTemp.instance.Coin);

            Play.Tap(Buy(0));
            Play.Answer(1);
            Play.Tap(Buy(0));
            Play.Answer(1);
            // Two purchases of prefab 0 on one day pay only once: 2 + 5 = 7 revive coins and one
            // light coin.
            Assert.Equal(7, GameTemp.instance.ReviveCoin);
            Assert.Equal(1, GameTemp.instance.LightCoin);

            gifts.HidePanel();
            GameController.instance.currentDateStr = DateTime.Now.AddDays(1).ToString("MM-dd-yyyy");
            select.OnGiftButtonClick();
            Play.Tap(Buy(0));
            Play.Answer(1);
            // The next day prefab 0 pays again (7 + 5 = 12), while prefab 1 stays closed.
            Assert.Equal(12, GameTemp.instance.ReviveCoin);
            Assert.False(Buy(1).interactable);
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", lang);
        }
    }
}
