/// <summary>
/// 物品类型, parsed from GameGoodsConfig gameGoodsTypeStr.
/// </summary>
public enum GameGoodsType
{
    Countable,
    Uncountable,
    Coin
}
