/// <summary>
/// Ten effect codes have explicit values 0 to 9, so AtkOneRate is the default.
/// </summary>
public enum SkillEffect
{
    AtkOneRate =0,
    AtkTwoRate = 1,
    AtkAllRate = 2,
    IncAtkAllRate = 3,
    IncHpLeastRate = 4,
    IncHpAllRate = 5,
    AtkFrontRate = 6,
    AtkPierceRate = 7,
    DefendOneRate = 8,
    AtkBackRate = 9,
}
