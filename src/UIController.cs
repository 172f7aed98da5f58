using System.Collections.Generic;

/// <summary>
/// 场景控制器的注册表。A plain class whose instance exists before any controller's Awake.
/// </summary>
public class UIController
{
    public static UIController instance = new UIController();

    private List<BaseController> lisControllers = new List<BaseController>();

    /// <summary>
    /// Registering twice keeps one entry, so a subclass and the base may both register.
    /// </summary>
    public void RegisterController(BaseController controller)
    {
        if (!lisControllers.Contains(controller))
        {
            lisControllers.Add(controller);
        }
    }

    public void UnRegisterController(BaseController controller)
    {
        lisControllers.Remove(controller);
    }

    /// <summary>
    /// 根据类型获取控制器，没有返回null
    /// </summary>
    public BaseController GetControllerByUIPanelType(UIControllerType type)
    {
        for (int i = 0; i < lisControllers.Count; i++)
        {
            if (lisControllers[i] != null && lisControllers[i].ThisControllerType == type)
            {
                return lisControllers[i];
            }
        }
        return null;
    }
}
