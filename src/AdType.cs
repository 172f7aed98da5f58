/// <summary>
/// 广告类型（只用于比较和日志）
/// </summary>
public enum AdType
{
    Coin,           // 免费复活币
    Revive,         // 复活
    DoubleReward,   // 奖励翻倍
    LevelFail,      // 关卡失败全屏广告
    LevelSuccceed,  // 关卡胜利全屏广告
    UnLockLevel     // 看视频解锁关卡
}
