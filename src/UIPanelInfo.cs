/*
 * Holds one panel's type and path for Unity serialization. The type is stored as a string and
 * turned back into the enum after deserialization.
 */
using System;
using UnityEngine;

[Serializable]
public class UIPanelInfo : ISerializationCallbackReceiver
{
    [NonSerialized]
    public UIPanelType panelType;//面板类型
    public string panelTypeStr;//面板类型字符串（可序列化）
    public string path;//面板路径

    /// <summary>
    /// 反序列化
    /// </summary>
    public void OnAfterDeserialize()
    {
        panelType = (UIPanelType)Enum.Parse(typeof(UIPanelType), panelTypeStr);
    }

    /// <summary>
    /// 序列化
    /// </summary>
    public void OnBeforeSerialize()
    {
    }
}
