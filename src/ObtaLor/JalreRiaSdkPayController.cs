using System;
using System.Globalization;
using UnityEngine;

namespace ObtaLor
{
    /// <summary>
    /// 支付。The callbacks wait for the Android side's answer (opCode RequestPay); off Android
    /// nothing is sent, so nothing answers and the purchase stays unpaid.
    /// </summary>
    public class JalreRiaSdkPayController : JalreRiaSdkControllerBase
    {
        Action onSucceed;
        Action onFailed;

        public JalreRiaSdkPayController(JalreRiaSdk sdk) : base(sdk)
        {
        }

        // 发起支付：商品id，价格
        public void Pay(RechargeCfg cfg, Action onSucceed, Action onFailed)
        {
            this.onSucceed = onSucceed;
            this.onFailed = onFailed;
            jalreRiaSdk.SendMessageToAndroid("Pay", cfg.productId, cfg.price.ToString("0.00", CultureInfo.InvariantCulture));
        }

        public override void OnSucceed(string msg)
        {
            Debug.Log("支付成功:" + msg);
            // Cleared before the call so one answer grants one purchase.
            Action callback = onSucceed;
            onSucceed = null;
            onFailed = null;
            if (callback != null)
                callback();
        }

        public override void OnFailed(string msg)
        {
            Debug.Log("支付失败:" + msg);
            Action callback = onFailed;
            onSucceed = null;
            onFailed = null;
            if (callback != null)
                callback();
        }
    }
}
