/// <summary>
/// 提示类型
/// </summary>
public enum TipsType
{
    TextTips,
    WindowsTips,
    QuitGameTips,
    QuitFightingTips,
    Other
}
