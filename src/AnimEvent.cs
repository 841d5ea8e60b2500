using System;
using UnityEngine;

/// <summary>
/// 挂在战斗动画物体上 动画帧事件调 FightingAnimEnd 通知 UnitySpriteAnimToNGUI
/// </summary>
public class AnimEvent : MonoBehaviour
{
    public Action fightingAnimEnd;

    public void FightingAnimEnd()
    {
        if (fightingAnimEnd != null)
        {
            fightingAnimEnd();
        }
    }
}
