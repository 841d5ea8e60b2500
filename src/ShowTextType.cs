/// <summary>
/// Four implicit values, 0 to 3, pair add and subtract for HP and for buffs.
/// </summary>
public enum ShowTextType
{
    HP_ADD,
    HP_SUB,
    BUFF_ADD,
    BUFF_SUB
}
