/// <summary>
/// Holds one chat message; null until it is assigned.
/// </summary>
public class AddOneMsg
{
    public ChatMsg chatMsg = null;
}
