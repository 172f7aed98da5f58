/*
 * Defines item records and the wrapper list that Unity's JsonUtility reads from JSON. After each
 * record is deserialized, its type string is parsed into the GameGoodsType enum, which is not
 * serialized.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
[Serializable]
public class AllGameGoodsConfig
{
    public List<GameGoods> lisConfigs;
}
[Serializable]
public class GameGoods : ISerializationCallbackReceiver
{
    public GameGoods()
    {
    }
    public int id;
    public string name;
    public string describe;
    public string imagePath;
    public string gameGoodsTypeStr;
    [NonSerialized]
    public GameGoodsType gameGoodsType;
    public float price;
    public void OnAfterDeserialize()
    {
        gameGoodsType = GameTools.GetEnumByStr<GameGoodsType>(gameGoodsTypeStr);
    }

    public void OnBeforeSerialize()
    {
    }
}
