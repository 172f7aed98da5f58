using System;
using UnityEngine;

namespace ObtaLor
{
    /// <summary>
    /// 漏单处理 / 恢复购买。Sends JalreRiaSdk.CheckOrderList and waits for the answer (opCode
    /// RequestCheckOrderList); status 0 means the order was found paid.
    /// </summary>
    public class JalreRiaSdkPayInfoController : JalreRiaSdkControllerBase
    {
        Action onSucceed;

        public JalreRiaSdkPayInfoController(JalreRiaSdk sdk) : base(sdk)
        {
        }

        public void CheckOrderList(Action onSucceed)
        {
            this.onSucceed = onSucceed;
            jalreRiaSdk.CheckOrderList();
        }

        public override void OnSucceed(string msg)
        {
            Debug.Log("漏单查询成功:" + msg);
            Action callback = onSucceed;
            onSucceed = null;
            if (callback != null)
                callback();
        }

        public override void OnFailed(string msg)
        {
            Debug.Log("漏单查询失败:" + msg);
            onSucceed = null;
        }
    }
}
