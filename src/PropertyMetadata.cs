/// <summary>
/// Holds a reflected member, its System.Type, and whether that member is a field.
/// </summary>
internal struct PropertyMetadata
{
    public System.Reflection.MemberInfo Info;
    public bool IsField;
    public System.Type Type;
}
