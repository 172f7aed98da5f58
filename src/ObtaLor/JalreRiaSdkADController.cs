using System;
using UnityEngine;

namespace ObtaLor
{
    /// <summary>
    /// 广告。type: 1 激励视频, 2 全屏广告. The callbacks (either may be null) wait for the Android
    /// side's answer (opCode RequestAD); off Android nothing answers.
    /// </summary>
    public class JalreRiaSdkADController : JalreRiaSdkControllerBase
    {
        Action onSucceed;
        Action onFailed;

        public JalreRiaSdkADController(JalreRiaSdk sdk) : base(sdk)
        {
        }

        public void ShowAD(int type, Action onSucceed, Action onFailed)
        {
            this.onSucceed = onSucceed;
            this.onFailed = onFailed;
            jalreRiaSdk.SendMessageToAndroid("ShowAD", type.ToString());
        }

        public override void OnSucceed(string msg)
        {
            Debug.Log("广告播放成功:" + msg);
            // Cleared before the call so one answer grants one reward.
            Action callback = onSucceed;
            onSucceed = null;
            onFailed = null;
            if (callback != null)
                callback();
        }

        public override void OnFailed(string msg)
        {
            Debug.Log("广告播放失败:" + msg);
            Action callback = onFailed;
            onSucceed = null;
            onFailed = null;
            if (callback != null)
                callback();
        }
    }
}
