/*
 * Holds two scene object references, left and Illustration, and defines no methods.
 */
using UnityEngine;
/// <summary>
/// 引导系统管理类
/// </summary>
public class GuidesManager : MonoBehaviour 
{
    public GameObject left;
    public GameObject Illustration;
}
