using UnityEngine;

namespace ObtaLor
{
    /// <summary>
    /// 登录。Local login needs no SDK, so nothing sends a login request yet; an answer is only
    /// logged.
    /// </summary>
    public class JalreRiaSdkLoginController : JalreRiaSdkControllerBase
    {
        public JalreRiaSdkLoginController(JalreRiaSdk sdk) : base(sdk)
        {
        }

        public override void OnSucceed(string msg)
        {
            Debug.Log("SDK登录成功:" + msg);
        }

        public override void OnFailed(string msg)
        {
            Debug.Log("SDK登录失败:" + msg);
        }
    }
}
