/*
 * Inspector-set duration and damage time values kept on an effect object.
 */
using UnityEngine;

public class EffectInfomation : MonoBehaviour {

    public float durationTime;

    public float damageTime;
}
