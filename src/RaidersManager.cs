/*
 * Fills two tables with text entries from downloaded configuration, using the same prefab for
 * both. The raiders table gets one RaidersPrefab per guide record, and the explanation table gets
 * one per explanation record. After both are filled, Fresh waits one frame and asks each UITable
 * to reposition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 攻略管理类
/// </summary>
public class RaidersManager : MonoBehaviour 
{
    /// <summary>
    /// 攻略预设
    /// </summary>
    public GameObject prefab;
    /// <summary>
    /// 攻略表格
    /// </summary>
    public GameObject RaidersTable;
    /// <summary>
    /// 说明表格
    /// </summary>
    public GameObject ExplanationTable;

    void Start()
    {
        InitRaiders();
        InitExplanation();
        StartCoroutine(Fresh());
    }
    /// <summary>
    /// 刷新界面
    /// </summary>
    /// <returns></returns>
    IEnumerator Fresh()
    {
        // Repositioning is requested only after the frame in which the children were added, so
        // both tables lay out their complete sets of entries.
        yield return null;
        RaidersTable.GetComponent<UITable>().repositionNow = true;
        ExplanationTable.GetComponent<UITable>().repositionNow = true;
    }
    /// <summary>
    /// 初始化攻略
    /// </summary>
    void InitRaiders()
    {
        // Entries are added in dictionary enumeration order.
        Dictionary<int, RaidersPro> prolist = Singleton<UserDataManager>.Instance.downLoadDataManager.mRaidersProDic;
        foreach (var item in prolist)
        {
            GameObject obj = NGUITools.AddChild(RaidersTable, prefab);
            RaidersPrefab raider = obj.GetComponent<RaidersPrefab>();
            raider.Init(item.Value);
        }
    }
    /// <summary>
    /// 初始化说明
    /// </summary>
    void InitExplanation()
    {
        Dictionary<int, ExplanationPro> prolist = Singleton<UserDataManager>.Instance.downLoadDataManager.mExplanationProDic;
        foreach (var item in prolist)
        {
            GameObject obj = NGUITools.AddChild(ExplanationTable, prefab);
            RaidersPrefab raider = obj.GetComponent<RaidersPrefab>();
            raider.Init(item.Value);
        }
    }

}
