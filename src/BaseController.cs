/*
 * Scene controllers hook into UIController here; an override of Awake or OnDestroy that skips the
 * base call leaves registration or removal undone.
 */
using UnityEngine;

/// <summary>
/// 场景控制器基类：Awake 时注册到 UIController，OnDestroy 时注销
/// </summary>
public abstract class BaseController : MonoBehaviour
{
    public abstract UIControllerType ThisControllerType { get; }

    public virtual void Awake()
    {
        UIController.instance.RegisterController(this);
    }

    public virtual void OnDestroy()
    {
        UIController.instance.UnRegisterController(this);
    }

    public virtual void RegisterPanel(GameObject go)
    {
    }
}
