/*
 * Stores a skill's effect, its targets, and a value that is scaled when read.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 技能信息
/// </summary>
public class SkillInfo
{
    private float mValue = 0;
    public SkillEffect skillEffect;
    /// <summary>
    /// 技能目标
    /// </summary>
    public List<int> target;

    public float Value
    {
        // A stored 1500 reads back as 1.5.
        get { return mValue * 0.001f; }
        set { mValue = value; }
    }
}
