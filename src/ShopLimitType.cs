/// <summary>
/// The limit types are coded 1 and 2, so the default 0 matches no member.
/// </summary>
public enum ShopLimitType
{
    SHOP_LIMIT_TYPE_DAILY = 1,
    SHOP_LIMIT_TYPE_ALL = 2,
}
