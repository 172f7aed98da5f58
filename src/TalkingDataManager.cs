using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// TalkingData 埋点
/// </summary>
public class TalkingDataManager : MonoBehaviour
{
    /// <summary>
    /// 设置玩家等级。Sent as a custom TalkingDataGA event.
    /// </summary>
    public void SetTDGALevel(int level)
    {
        TalkingDataGA.OnEvent("SetLevel", new Dictionary<string, object>() { { "level", level } });
    }
}
