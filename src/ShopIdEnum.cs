/// <summary>
/// A single shop id, SHOP_ID_BUILD_CD, fixed at 999.
/// </summary>
public enum ShopIdEnum
{
    SHOP_ID_BUILD_CD = 999,
}
