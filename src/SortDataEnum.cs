/// <summary>
/// The three sort keys are coded 1 to 3, so the default 0 matches none.
/// </summary>
public enum SortDataEnum
{
    SORT_DATA_ENUM_SCORE = 1,
    SORT_DATA_ENUM_GATE = 2,
    SORT_DATA_BATTLE_EFFECT = 3,
}
