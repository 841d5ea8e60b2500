/*
 * Describes one attack's type, attacker, hit and critical flags, and power, which a critical
 * raises when read.
 */
using UnityEngine;

/// <summary>
/// 抽象攻击模块
/// </summary>
public class AttackInfo
{
    public AttackType attackType;
    public bool isHit;
    public bool isCrit;
    public HeroFighting attacker;
    /// <summary>
    /// 攻击力
    /// </summary>
    private int attackValue;

    public int AttackValue
    {
        get
        {
            // With isCrit set, 100 reads as 150 and 5 truncates to 7.
            return this.isCrit ? (int)(this.attackValue * 1.5f) : this.attackValue;
        }
        set
        {
            this.attackValue = value;
        }
    }

    public AttackInfo Clone()
    {
        // Shallow copy, so the clone shares the same attacker object.
        return this.MemberwiseClone() as AttackInfo;
    }
}
