/// <summary>
/// The three skill codes are numbered 1 to 3, so the default 0 matches none.
/// </summary>
public enum RankerSkillTypeEnum
{
    INC_ATK = 1,
    INC_HP = 2,
    INC_DENFED = 3,
}
