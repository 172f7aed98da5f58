/*
 * Holds the callback pair of the one pending request; an Android answer logs itself, clears both
 * callbacks, then runs the matching one.
 */
using System;
using UnityEngine;

namespace ObtaLor
{
    /// <summary>
    /// 请求的回调等待Android端的响应（按opCode）；非Android平台不发送，所以不会有响应。
    /// One answer runs one callback; either callback may be null.
    /// </summary>
    public abstract class JalreRiaSdkRequestController : JalreRiaSdkControllerBase
    {
        Action onSucceed;
        Action onFailed;

        public JalreRiaSdkRequestController(JalreRiaSdk sdk) : base(sdk)
        {
        }

        /// <summary>
        /// A new request overwrites any callbacks still waiting, so only the latest request is
        /// answered.
        /// </summary>
        protected void WaitResponse(Action onSucceed, Action onFailed)
        {
            this.onSucceed = onSucceed;
            this.onFailed = onFailed;
        }

        public override void OnSucceed(string msg)
        {
            Debug.Log(GetType().Name + " 成功:" + msg);
            Answer(onSucceed);
        }

        public override void OnFailed(string msg)
        {
            Debug.Log(GetType().Name + " 失败:" + msg);
            Answer(onFailed);
        }

        void Answer(Action callback)
        {
            // Clearing first means a repeated answer runs nothing, and a callback may start a new
            // request without having its callbacks wiped.
            onSucceed = null;
            onFailed = null;
            if (callback != null)
                callback();
        }
    }
}
