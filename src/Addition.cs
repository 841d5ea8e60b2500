/*
 * Holds a timed stat bonus or penalty: an amount, how it applies, the round it ends and whether it
 * helps. Only the amount can change after construction.
 */
using UnityEngine;

/// <summary>
/// 加成值
/// </summary>
public class Addition
{
    private float value;
    private AddWay addWay;
    private int endRound;
    public bool isGood;
    public AdditionType additionType;

    /// <summary>
    /// Sets isGood to true, even when the value is negative.
    /// </summary>
    public Addition (float value, AddWay addWay, int endRound, AdditionType additionType)
            : this (value, addWay, endRound, true, additionType)
    {
    }

    /// <param name="value">正数表示增强，负数表示减弱</param>
    public Addition (float value, AddWay addWay, int endRound, bool isGood, AdditionType additionType)
    {
        this.value = value;
        this.addWay = addWay;
        this.endRound = endRound;
        this.isGood = isGood;
        this.additionType = additionType;
    }

    /// <summary>
    /// Leaves every field at its default, so EndRound is 0.
    /// </summary>
    public Addition ()
    {
    }

    public float Value {
        get { return this.value; }
        set { this.value = value; }
    }

    public AddWay AddWay {
        get { return this.addWay; }
    }

    public int EndRound {
        get { return this.endRound; }
    }
}
