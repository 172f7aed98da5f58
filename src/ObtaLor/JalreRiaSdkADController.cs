/*
 * Asks the Android side to show an ad and returns its answer through the base class callbacks.
 */
using System;

namespace ObtaLor
{
    /// <summary>
    /// 广告。type: 1 激励视频, 2 全屏广告.
    /// </summary>
    public class JalreRiaSdkADController : JalreRiaSdkRequestController
    {
        public JalreRiaSdkADController(JalreRiaSdk sdk) : base(sdk)
        {
        }

        public void ShowAD(int type, Action onSucceed, Action onFailed)
        {
            // Callbacks are stored before sending, so the answer to this request finds them.
            WaitResponse(onSucceed, onFailed);
            jalreRiaSdk.SendMessageToAndroid("ShowAD", type.ToString());
        }
    }
}
