/// <summary>
/// Codes 1 to 3 name ranker types, and RANKER_TYPE_MAX is 4, one past the last.
/// </summary>
public enum RankerTypeEnum
{
    RANKER_TYPE_GUN = 1,
    RANKER_TYPE_BOWS = 2,
    RANKER_TYPE_HORSE = 3,
    RANKER_TYPE_MAX = 4,
}
