/*
 * Holds one building's table row and turns its growth coefficients into per-level experience,
 * production rate, production cap and storage cap values.
 */
using UnityEngine;


public class BuildPro {
	public BuildProIdEnum tId;
    public string tName;
    public string tDesc;
    public int tLvUpArgs;       // 升级参数
    public BuildConditionEnum tLvUpCondition;
    public int tCdArgs;         // 建筑建造收取货物CD
    public int tStartShowNum; // 开放建筑等级
    public int tFloorId;        // 仓库槽位ID，如果没有则为-1     2级开放新仓库槽位
    public int tLvUpExpIncArgs;// 升级获得经验增长系数
    public int tLvUpExpIncInit;// 升级获得经验增长初值（升到1级）
    public int tProductLimitArgs1; // 生产上限增长系数
    public int tProductLimitArgs2; // 生产上限增长系数2
    public int tProductLimitInit; // 生产上限增长初值（升到1级）
    public int tProductArgs; // 生产速率增长系数
    public int tProductInit; // 生产速率增长初值（升到1级）
    public int tProductGap; // 生产速率基数，实际速率/生产数间隔（类型2有效）
    public AttrType tProductAttrId; // 生产货物类型ID
    public int tStoreLimitArgs; // 存储上限增长系数
    public int tStoreLimitInit; // 存储上限增长初值（升到1级）

    /// <summary>
    /// Linear in level: with tLvUpExpIncArgs 50 and tLvUpExpIncInit 100, level 3 needs 250.
    /// </summary>
    public int mLvUpExp(int level) 
    {
        return tLvUpExpIncArgs * level + tLvUpExpIncInit;

    }
    /// <summary>
    /// The 1.0f factor forces float math so the rate keeps fractions: init 10, args 2 and gap 4 at
    /// level 3 give 4.0. A zero gap yields an infinite or NaN float rather than an exception.
    /// </summary>
    public float mProductNum(int level) 
    {
        return (tProductInit + level * tProductArgs * 1.0f) / tProductGap;
    }
    /// <summary>
    /// Example: args1 5, init 20 and args2 2 at level 4 give (20+20)*2 = 80.
    /// </summary>
    public int mProductLimit(int level) {
        return ((tProductLimitArgs1 * level) + tProductLimitInit) * tProductLimitArgs2;

    }
    /// <summary>
    /// Grows with the square of level: init 100 and args 10 at level 3 give 190.
    /// </summary>
    public int mStoreLimit(int level) {
        return tStoreLimitInit + level * level * tStoreLimitArgs;

    }
    /// <summary>
    /// True only for a positive tFloorId, so both -1 and 0 count as not unique.
    /// </summary>
    private bool IsUnique() {
        if (tFloorId > 0)
        {
            return true;
        }
        return false;
    }
}
