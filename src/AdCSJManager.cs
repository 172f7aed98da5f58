using UnityEngine;
using ObtaLor;

/// <summary>
/// 穿山甲广告。Hands on to the SDK's AD controller; only its answer sets the ADManager flags
/// that ResultPanel.Update reads.
/// </summary>
public class AdCSJManager : MonoBehaviour
{
    /// <summary>
    /// 激励视频：type 2 复活，3 三倍奖励。The SDK ad type is 1 (rewarded video).
    /// </summary>
    public void ShowRewardAd(int type)
    {
        Debug.Log("穿山甲激励视频type:" + type);
        JalreRiaSdk.instance.GetControllerById((int)OpCode.RequestAD).ToController<JalreRiaSdkADController>().ShowAD(1, () =>
        {
            if (type == 2)
                ADManager.instance.isReBorn = true;
            if (type == 3)
                ADManager.instance.isThirdReward = true;
        }, null);
    }

    /// <summary>
    /// 全屏视频。The SDK ad type is 2 (full screen), as ADManager.ShowFullScreen.
    /// </summary>
    public void ShowFullScreenVideoAd()
    {
        Debug.Log("穿山甲全屏视频");
        JalreRiaSdk.instance.GetControllerById((int)OpCode.RequestAD).ToController<JalreRiaSdkADController>().ShowAD(2, () =>
        {
            ADManager.instance.isNewLevel = true;
        }, null);
    }
}
