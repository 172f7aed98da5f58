/// <summary>
/// 成就类型, in the order of AchievementPanel's tabs (关卡, 皮肤, 复活, 分享). The names are the
/// achievementType strings of AchievementConfig.
/// </summary>
public enum AchievementType
{
    Level,
    Skin,
    Revive,
    Share
}
