/// <summary>
/// 控制器类型，每个 BaseController 子类一个
/// </summary>
public enum UIControllerType
{
    PlayerController,
    HintInLevelController,
    IntroductionController
}
