/*
 * Serves item records loaded from the GameGoodsConfig text asset and applies bought items to
 * player state. The static list loads on first access, and the id dictionary is built from that
 * list on the first lookup, so both share one load. AddGoodsByID maps item ids to changes in
 * coins, lives, skins, tools or flags, and GetImageSizedeltaByID gives each id an icon size. Awake
 * builds a similar list in code and only logs it as JSON; the static lookups do not read it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameGoodsController : MonoBehaviour
{
    public static List<GameGoods> lisConfigs
    {
        get
        {
            // The list reloads when it is null or empty, so an asset with no entries is read again
            // on every access.
            if (_lisConfigs == null || _lisConfigs.Count <= 0)
            {
                TextAsset ta = Resources.Load("GameGoodsConfig") as TextAsset;

                AllGameGoodsConfig data = JsonUtility.FromJson<AllGameGoodsConfig>(ta.text);
                _lisConfigs = data.lisConfigs;
                Debug.Log("gameGoods读取完毕!个数为：" + _lisConfigs.Count);
            }

            return _lisConfigs;
        }
    }

    public static GameGoods GetGameGoodsByID(int id)
    {
        if (dicConfigs == null)
        {
            dicConfigs = new Dictionary<int, GameGoods>();
            // The dictionary is built once, so later changes to the list are not seen. A repeated
            // id makes Dictionary.Add throw.
            for (int i = 0; i < lisConfigs.Count; i++)
            {
                dicConfigs.Add(lisConfigs[i].id, lisConfigs[i]);
            }
        }
        return dicConfigs.TryGet(id);
    }

    public static void AddGoodsByID(int id, int count)
    {
        // Both 10001 and 10013 add coins. Ids outside the handled set change nothing.
        if (id == 10001 || id == 10013)
        {
            GameTemp.instance.Coin += count;
        }
        else if (id == 10002)
        {
            LifeController.AddLife(count);
        }
        else if (id >= 10003 && id <= 10008)
        {
            // Skin ids 10003 to 10008 become skin indexes 0 to 5; for example, 10005 sets skin 2
            // to status 1. The count is ignored.
            GameTemp.instance.SetSkinStatus(id - 10003, 1);
        }
        else if (id == 10009)
        {
            GameTemp.instance.CaiHongTuoWeiBuy = 1;
        }
        else if (id == 10010)
        {
            GameTemp.instance.AddReviveCoin(count);
        }
        else if (id == 10011)
        {
            GameTemp.instance.AddLightCoin(count);
        }
        else if (id == 10012)
        {
            GameTemp.instance.SkillBuy = 1;
        }

    }

    public static Vector2 GetImageSizedeltaByID(int id)
    {
        // Ids without a case, such as 10002 or 10009, keep the 100 by 100 default. The ids are
        // disjoint, so at most one branch applies.
        Vector2 picSize = Vector2.one * 100;
        if (id == 10001)
        {
            picSize = new Vector2(91.62f, 97.01f);
        }
        if (id == 10003 || id == 10004 || id == 10005 || id == 10006 || id == 10007 || id == 10008)
        {
            picSize = new Vector2(89.36f, 89.36f);
        }
        if (id == 10010)
        {
            picSize = new Vector2(102, 111.6f);
        }
        if (id == 10011)
        {
            picSize = new Vector2(152.35f, 166.71f);
        }
        if (id == 10012)
        {
            picSize = new Vector2(92.65f, 101.37f);
        }
        if (id == 10013)
        {
            picSize = new Vector2(103.1f, 84.22f);
        }

        return picSize;
    }
    private static List<GameGoods> _lisConfigs = null;
    static Dictionary<int, GameGoods> dicConfigs;
    List<GameGoods> lisDuQuConfigs = new List<GameGoods>();

    private void Awake()
    {
        AllGameGoodsConfig temp = new AllGameGoodsConfig();
        temp.lisConfigs = new List<GameGoods>();
        lisDuQuConfigs = temp.lisConfigs;
        AddGoods(10001, "露珠币", "露珠币", "Countable", 1);
        AddGoods(10002, "体力", "体力、爱心", "Countable", 10);
        AddGoods(10003, "皮肤1", "皮肤1", "Uncountable", 1);
        AddGoods(10004, "皮肤2", "皮肤2", "Uncountable", 1);
        AddGoods(10005, "皮肤3", "皮肤3", "Uncountable", 1);
        AddGoods(10006, "皮肤4", "皮肤4", "Uncountable", 1);
        AddGoods(10007, "皮肤5", "皮肤5", "Uncountable", 600);
        AddGoods(10008, "皮肤6", "皮肤6", "Uncountable", 600);
        AddGoods(10009, "彩虹拖尾", "彩虹拖尾", "Uncountable", 900);
        AddGoods(10010, "复活道具", "复活道具", "Countable", 10);
        AddGoods(10011, "光亮道具", "光亮道具", "Countable", 10);
        AddGoods(10012, "技能延长", "技能延长", "Uncountable", 600);
        AddGoods(10013, "露珠币", "一堆露珠币", "Countable", 1);

        Debug.Log(JsonUtility.ToJson(temp));
    }

    private void AddGoods(int id1, string name1, string describe1, string gameGoodsTypeStr1, float price1)
    {

        GameGoods goods = new GameGoods();
        goods.id = id1;
        goods.name = name1;
        goods.describe = describe1;
        // The image path is built from the id, for example Image/GameGoods/10001.
        goods.imagePath = "Image/GameGoods/" + goods.id;
        goods.gameGoodsTypeStr = gameGoodsTypeStr1;
        goods.price = price1;

        lisDuQuConfigs.Add(goods);
    }
}
