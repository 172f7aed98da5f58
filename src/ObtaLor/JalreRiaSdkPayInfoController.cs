using System;

namespace ObtaLor
{
    /// <summary>
    /// 漏单处理 / 恢复购买：status 0 means the order was found paid.
    /// </summary>
    public class JalreRiaSdkPayInfoController : JalreRiaSdkRequestController
    {
        public JalreRiaSdkPayInfoController(JalreRiaSdk sdk) : base(sdk)
        {
        }

        public void CheckOrderList(Action onSucceed)
        {
            WaitResponse(onSucceed, null);
            jalreRiaSdk.CheckOrderList();
        }
    }
}
