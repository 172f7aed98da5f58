// Stand-in for the TalkingData Game Analytics SDK: each call logs one line naming its event and arguments.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TalkingDataGA
{
    /// <summary>
    /// Nothing reaches TalkingData's servers here; the real SDK queues the event for upload rather
    /// than logging it.
    /// </summary>
    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        Log("OnEvent", actionId, parameters == null ? "" : string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value)));
    }

    internal static void Log(string name, params object[] args) { Debug.Log("TalkingData " + name + ": " + string.Join(", ", args)); }
}

public class TDGAMission
{
    public static void OnBegin(string missionId) { TalkingDataGA.Log("TDGAMission.OnBegin", missionId); }
    public static void OnCompleted(string missionId) { TalkingDataGA.Log("TDGAMission.OnCompleted", missionId); }
    public static void OnFailed(string missionId, string cause) { TalkingDataGA.Log("TDGAMission.OnFailed", missionId, cause); }
}

public class TDGAItem
{
    public static void OnUse(string item, int itemNumber) { TalkingDataGA.Log("TDGAItem.OnUse", item, itemNumber); }
}

public class TDGAVirtualCurrency
{
    public static void OnReward(double currencyAmount, string reason) { TalkingDataGA.Log("TDGAVirtualCurrency.OnReward", currencyAmount, reason); }
}
