/// <summary>
/// The two price codes start at 1, so the default value 0 matches no member.
/// </summary>
public enum PriceType
{
    PRICE_TYPE_GOLD = 1,
    PRICE_TYPE_SLIVER = 2,
}
