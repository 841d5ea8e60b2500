/// <summary>
/// Item is 1 and packet is 2, so an unset value of 0 matches neither.
/// </summary>
public enum ShopShowType
{
    SHOP_SHOW_TYPE_ITEM = 1,
    SHOP_SHOW_TYPE_PACKET = 2,
}
