/*
 * Keeps the price list of paid products and passes buy and restore requests to the SDK's pay
 * controllers. Awake fills the list, so purchases need it to have run; each request hands its
 * callbacks to the controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ObtaLor;

/// <summary>
/// 充值配置：商品id，价格（元），显示的价格
/// </summary>
[Serializable]
public class RechargeCfg
{
    public string productId;
    public float price;
    public string localizedPriceString;

    public RechargeCfg(string productId, float price)
    {
        this.productId = productId;
        this.price = price;
        // The shown price uses the float's default text, so price 6 gives "¥6", while Pay sends
        // the same price as "6.00".
        localizedPriceString = "¥" + price;
    }
}

/// <summary>
/// 支付管理。Every purchase goes through the SDK's pay controller; only the SDK's answer calls
/// onSucceed, nothing here grants a purchase by itself.
/// </summary>
public class PayManager : MonoBehaviour
{
    public static PayManager instance;

    /// <summary>
    /// Entries are reached by position, so inserting or reordering them shifts every index listed
    /// in Awake.
    /// </summary>
    public List<RechargeCfg> lisRechargeCfg;

    void Awake()
    {
        instance = this;
        // 0-5 金币包 Pack1-Pack6，6-8 礼包 1-3（giftConfig.id + 5），9 未用，10 解锁全部关卡
        lisRechargeCfg = new List<RechargeCfg>()
        {
            new RechargeCfg("coin20", 1),
            new RechargeCfg("coin120", 6),
            new RechargeCfg("coin250", 12),
            new RechargeCfg("coin650", 30),
            new RechargeCfg("coin1400", 68),
            new RechargeCfg("coin4500", 198),
            new RechargeCfg("gift1", 1),
            new RechargeCfg("gift2", 6),
            new RechargeCfg("gift3", 12),
            new RechargeCfg("unused", 0),
            new RechargeCfg("unlockalllevel", 6),
        };
    }

    /// <summary>
    /// 购买商品
    /// </summary>
    public void BuyProductByRechargeCfg(RechargeCfg cfg, Action onSucceed, Action onFailed = null)
    {
        Debug.Log("购买商品:" + cfg.productId);
        JalreRiaSdk.instance.GetControllerById((int)OpCode.RequestPay).ToController<JalreRiaSdkPayController>().Pay(cfg, onSucceed, onFailed);
    }

    /// <summary>
    /// 恢复购买：查询漏单，SDK回复成功才算恢复
    /// </summary>
    public void RestoreProduct(RechargeCfg cfg, Action onSucceed)
    {
        Debug.Log("恢复购买:" + cfg.productId);
        // cfg is only logged here; the check covers the order list as a whole, not this one
        // product.
        JalreRiaSdk.instance.GetControllerById((int)OpCode.RequestCheckOrderList).ToController<JalreRiaSdkPayInfoController>().CheckOrderList(onSucceed);
    }
}
