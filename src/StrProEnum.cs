/// <summary>
/// There are two fixed string codes, 1900 and 4100, and no value between them is named.
/// </summary>
public enum StrProEnum
{
    STR_PRO_VIP_0_DESC = 1900,
    STR_PRO_MONTH_CARD_DESC = 4100,
}
