/// <summary>
/// There are two codes, 1 and 2, so the default value 0 matches neither.
/// </summary>
public enum SexType
{
    SEX_MAN = 1,
    SEX_WOMAN = 2,
}
