/*
 * Defines gift packs and tracks their purchase records. The pack list is built in code on first
 * access, and the daily pack with id 1 is added only for Chinese system languages. Because of
 * that, a list position does not equal a pack id, and lookups go by id. Purchase records live in
 * one static AllGiftData indexed by list position. InitWebServiceData must load it from the saved
 * user string or the default set before any record is read, and each SetGiftDataByID writes the
 * whole set back to the save.
 */
using UnityEngine;
using Soko;
using System.Collections.Generic;
using System;
/// <summary>
/// 一个礼包的具体信息;全部的礼包信息
/// </summary>
public class GiftConfig
{
    public int id;
    public string name;
    public GiftType giftType;
    public float price;
    public List<GiftGoods> lisGoods = new List<GiftGoods>();
}
public class GiftGoods
{
    public int id;
    public int count;
}
/// <summary>
/// 一个礼包的数据信息;全部的礼包数据信息
/// </summary>
[Serializable]
public class GiftData
{
    public int id;
    public string lastBuyTime;
}
[Serializable]
public class AllGiftData
{
    public List<GiftData> lisGiftData = new List<GiftData>();
}
/// <summary>
/// 礼包设计：
/// 1.特惠礼包：每日刷新
/// 2.特价礼包：
/// 3.超值礼包：
/// 三种礼包都在商城买
/// </summary>
public class GiftController : MonoBehaviour
{
    private static List<GiftConfig> _lisGiftConfig = null;
    public static List<GiftConfig> lisGiftConfig
    {
        get
        {
            // The list is built once, so the language checked on first access decides the list for
            // the rest of the run.
            if (_lisGiftConfig == null)
            {
                _lisGiftConfig = new List<GiftConfig>();
                if(LanguageManager.currentSystemLanguage == SystemLanguage.Chinese||
                    LanguageManager.currentSystemLanguage == SystemLanguage.ChineseSimplified||
                    LanguageManager.currentSystemLanguage == SystemLanguage.ChineseTraditional) { 
                _lisGiftConfig.Add(new GiftConfig()
                {
                    id = 1,
                    lisGoods = new List<GiftGoods>()
                    {
                        new GiftGoods(){ id=10010,count=5},//复活药剂
                        new GiftGoods(){ id=10011,count=1},//独眼红灯
                    },
                    giftType = GiftType.EveryDayRefersh,
                    price = 1.0f,
                    name = "每日特惠礼包"
                });
                }
                // For other languages the list starts at id 2.
                _lisGiftConfig.Add(new GiftConfig()
                {
                    id = 2,
                    lisGoods = new List<GiftGoods>()
                    {
                        new GiftGoods(){ id=10001,count=100},//露珠
                        new GiftGoods(){ id=10010,count=2},//复活药剂
                        new GiftGoods(){ id=10006,count=1},//粉色石头
                    },
                    giftType = GiftType.NoRefersh,
                    price = 6.0f,
                    name = "特价礼包"
                });

                _lisGiftConfig.Add(new GiftConfig()
                {
                    id = 3,
                    lisGoods = new List<GiftGoods>()
                    {
                        new GiftGoods(){ id=10001,count=200},//露珠
                        new GiftGoods(){ id=10010,count=4},//复活药剂
                        new GiftGoods(){ id=10012,count=1},//技能延长
                    },
                    giftType = GiftType.NoRefersh,
                    price = 12.0f,
                    name = "超值礼包"
                });
            }

            return _lisGiftConfig;
        }
    }

    /// <summary>
    /// The config whose id matches; null when that gift is not offered.
    /// </summary>
    public static GiftConfig GetGiftConfigByID(int id)
    {

        return lisGiftConfig.Find(g => g.id == id);
    }



    /// <summary>
    /// The data starts with an empty list, so reading or writing a record before InitWebServiceData
    /// runs is out of range.
    /// </summary>
    private static AllGiftData allData = new AllGiftData();

    public static List<GiftData> lisGiftData
    {
        get
        {
            return allData.lisGiftData;
        }
    }

    public static GiftData GetGiftDataByID(int id)
    {
        // This indexes by list position, not by the stored id field. It matches only because the
        // default set places id n at position n.
        return lisGiftData[id];
    }

    public static void SetGiftDataByID(int id, GiftData giftData)
    {
        lisGiftData[id] = giftData;
        Debug.Log("GiftData已存储!");
        // Every write serializes all records into the user save, not just the changed one.
        GameEasySave.instance.dbuser.giftData = JsonUtility.ToJson(allData);
        GameEasySave.instance.UpdateDbUSer();
    }

    public static void InitWebServiceData()
    {
        // A saved string equal to GameTemp.unsetStr means nothing has been stored yet, so the
        // default set is used.
        if(GameEasySave.instance.dbuser.giftData!=GameTemp.unsetStr)
        {
            allData = JsonUtility.FromJson<AllGiftData>(GameEasySave.instance.dbuser.giftData);
        }else
        {
            allData = JsonUtility.FromJson<AllGiftData>(GetInitDataStr());
        }
        
    }

    private static string GetInitDataStr()
    {
        // Besides returning the JSON, this replaces allData's list directly; the caller then
        // parses that JSON into a fresh object.
        allData.lisGiftData = new List<GiftData>();
        // The default entry at position 0 keeps positions 1 to 3 aligned with gift ids 1 to 3.
        allData.lisGiftData.Add(new GiftData());
        allData.lisGiftData.Add(new GiftData() { id=1,lastBuyTime=string.Empty});
        allData.lisGiftData.Add(new GiftData() { id = 2, lastBuyTime = string.Empty });
        allData.lisGiftData.Add(new GiftData() { id = 3, lastBuyTime = string.Empty });

        return JsonUtility.ToJson(allData);
    }

    private GiftPanel _panel;
    private GiftPanel panel
    {
        get
        {
            if (_panel == null)
            {
                _panel = transform.GetComponent<GiftPanel>();
            }
            return _panel;
        }
    }

    public static void ShowPanel()
    {
        GiftPanel giftPanel = (GiftPanel)UIManager.Instance.ShowPanel(UIPanelType.GiftPanel);
        // The result of ShowPanel is cast to GiftPanel. RefershPanel then builds the cards on
        // first use and refreshes each one.
        giftPanel.RefershPanel();
    }
}
