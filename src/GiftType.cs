/// <summary>
/// 礼包类型：每日刷新 / 只能买一次 / 不限次数
/// </summary>
public enum GiftType
{
    EveryDayRefersh,
    NoRefersh,
    Unlimited
}
