/*
 * Abstract MonoBehaviour base for components initialised through IInitData with arbitrary
 * arguments.
 */
using UnityEngine;

public abstract class InitData : MonoBehaviour, IInitData
{
    public abstract void Init(params object[] obj);
}
