using UnityEngine;

/// <summary>
/// 倒计时关相关的过关点。
/// </summary>
public class LeftTimePassPoint : MonoBehaviour
{
}
