/// <summary>
/// 面板类型。The names must match the panelTypeStr entries in Resources/UIPanelType.json and the
/// strings that MainPanel.OnPushPanel parses.
/// </summary>
public enum UIPanelType
{
    None,
    MenuPanel,
    SelectLevelPanel,
    SettingPanel,
    SkinPanel,
    MakerPanel,
    ConfirmPanel,
    LoadingPanel,
    MainPanel,
    ResultPanel,
    RevivePanel,
    RewardedPanel,
    ShopPanel,
    GemShopPanel,
    GiftPanel,
    DailyRewardPanel,
    AchievementPanel,
    IntroductionPanel,
    SharePanel
}

/// <summary>
/// 窗口种类：ParentPause 打开时暂停下面的面板（关闭时恢复），NonParentPause 不暂停（对话框）
/// </summary>
public enum WindowsType
{
    ParentPause,
    NonParentPause
}
