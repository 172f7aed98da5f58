using System;
using System.Globalization;

namespace ObtaLor
{
    /// <summary>
    /// 支付：商品id，价格. The purchase stays unpaid until the Android side answers.
    /// </summary>
    public class JalreRiaSdkPayController : JalreRiaSdkRequestController
    {
        public JalreRiaSdkPayController(JalreRiaSdk sdk) : base(sdk)
        {
        }

        public void Pay(RechargeCfg cfg, Action onSucceed, Action onFailed)
        {
            WaitResponse(onSucceed, onFailed);
            jalreRiaSdk.SendMessageToAndroid("Pay", cfg.productId, cfg.price.ToString("0.00", CultureInfo.InvariantCulture));
        }
    }
}
