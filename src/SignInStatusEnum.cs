/// <summary>
/// The three sign-in states are coded 1 to 3, so the default 0 names none.
/// </summary>
public enum SignInStatusEnum
{
    SIGN_IN_STATUS_HAS_GET = 1,
    SIGN_IN_STATUS_NOW = 2,
    SIGN_IN_STATUS_CAN_NOT_GET = 3,
}
