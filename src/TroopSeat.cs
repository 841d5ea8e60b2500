/*
 * Holds one formation seat's hero and the equipment placed on it, and sums that equipment's
 * attribute bonus. AddTroopEquipData fills one slot per equipment type from either the player's or
 * the enemy's equipment list.
 */
using System.Collections.Generic;


using UnityEngine;

public class TroopSeatData
{
    public int tSeatId;
    public int tHeroId;

    public HeroData mHeroData;
    //上阵装备列表
    public Dictionary<EquipType, TroopEquipData> mTroopEquipData = new Dictionary<EquipType, TroopEquipData>();
    public int tRankerNum;                              //排列格子数量

    /// <summary>
    /// Adds only slots flagged as equipped whose EquipData is set. Empty or unresolved slots add
    /// nothing.
    /// </summary>
    public AdditionData GetEquipAdditionData()
    {
        AdditionData additionData = new AdditionData();
        foreach(TroopEquipData troopEquip in mTroopEquipData.Values)
        {
            if(troopEquip.mIsHaveEquip && troopEquip.mEquipData != null)
            {
                additionData += troopEquip.mEquipData.GetAdditionData();
            }
        }
        return additionData;
    }

    /// <param name="selfOrEnemy">自己的还是敌人的 true 自己的 false 敌人的</param>
    public void AddTroopEquipData(EquipType equipType, int equipId, bool selfOrEnemy)
    {
        // The slot is replaced before any check, so an id of 0 or an unknown id leaves the slot
        // empty rather than keeping the old equipment.
        TroopEquipData troopEquip = new TroopEquipData(equipType);
        troopEquip.mIsHaveEquip = false;
        mTroopEquipData[equipType] = troopEquip;
        //equipId = 0表示空格子哦
        if (equipId == 0)
        {
            return;
        }

        Dictionary<int, EquipData> equipDicList = null;
        if(selfOrEnemy)
        {
            equipDicList = Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList;
        }
        else
        {
            equipDicList = Singleton<UserDataManager>.Instance.mKitBagDataManager.mEnemyEquipDataList;
        }


        // An unknown id is logged and the slot stays empty with mIsHaveEquip false.
        if (!equipDicList.ContainsKey(equipId))
        {
            Debuger.LogError("AddTroopEquipData equipData not found, equipId = " + equipId);
            return;
        }
        troopEquip.mEquipData = equipDicList[equipId];
        troopEquip.mIsHaveEquip = true;
    }
}

//储存数据的
public class TroopEquipData
{
    /// <summary>
    /// The key this slot is stored under in mTroopEquipData.
    /// </summary>
    public EquipType mEquipType;
    /// <summary>
    /// Set true only after mEquipData is resolved.
    /// </summary>
    public bool mIsHaveEquip = false;
    public EquipData mEquipData;

    public TroopEquipData(EquipType equipType)
    {
        mEquipType = equipType;
    }
}
