/*
 * Represents one owned piece of equipment with four gem slots, and answers what the equipment
 * screens need: whether it can level up or evolve given the player's silver, level and bag
 * materials, what stat bonus it grants, and which hero or troop seat wears it. Every level-based
 * value and card query reads the table row in mEquipPro, so that row must be set before they are
 * used. EquipSlotData links each slot back to its equipment. EquipTurnSuccessMsg keeps the row
 * from before an evolve so it can be compared with the new row afterwards.
 */
using System.Collections.Generic;

/// <summary>
/// Filled in two steps: mBeforeEquipPro is stored before the evolve, then SetIsOpenNumSlot is
/// called with the updated equipment.
/// </summary>
public class EquipTurnSuccessMsg
{
    public EquipPro mBeforeEquipPro;
    public bool mIsOpenNumSlot;

    public void SetIsOpenNumSlot(EquipData equipData)
    {
        // True only when the new row allows strictly more gems, e.g. 2 before and 3 after; an
        // equal or lower count clears the flag.
        if(equipData.mEquipPro.tMaxGemNum > mBeforeEquipPro.tMaxGemNum)
        {
            mIsOpenNumSlot = true;
        }
        else
        {
            mIsOpenNumSlot = false;
        }
    }
}

/// <summary>
/// When equipment data is read, mSeatId is set from 1 to 4, one higher than the slot's array index.
/// </summary>
public class EquipSlotData
{
    public bool mIsOpen;
    public GemData mGemData;//如果为空，就是空装备

    public int mSeatId;
    public EquipData mEquipData;
}


/// <summary>
/// tEquipId identifies this particular piece, while tEquipProId selects its table row; the bag keys
/// equipment by the piece id.
/// </summary>
public class EquipData : ICard, ISendCard
{
    public int tEquipProId;
    public int tEquipId;//玩家唯一获得的id

    public int tLv;
    public int tIsTemp;
    public EquipPro mEquipPro;

    //0、1、2、3=>0、1、2、3
    public EquipSlotData[] mEquipSlotDataList;
    public EquipData()
    {
        // Exactly four slots always exist, open or not, so readers can index 0 to 3 without null
        // checks; mIsOpen decides which are usable.
        mEquipSlotDataList = new EquipSlotData[4];
        for( int i = 0;i < 4;++i)
        {
            mEquipSlotDataList[i] = new EquipSlotData();
        }
    }

    public bool IsLvFull()
    {
        // An equipment's level is capped by the player's own level, so reaching that level counts
        // as full.
        int levelLimit = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        if(tLv >= levelLimit)
        {
            return true;
        }
        return false;
    }

    public bool IsCanLevelUp
    {
        get
        {
            // Checks run from the fixed level ceiling through the player-level and table caps to
            // the silver cost; any failure returns false before the cost row is read.
            if (tLv > 25)
            {
                return false;
            }
            if(IsLvFull())
            {
                return false;
            }
            if(tLv >= mEquipPro.tMaxLv)
            {
                return false;
            }

            //看银币够不够
            int sliver = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER);
            // The cost row is indexed by the current level, so a level 5 piece pays the cost
            // stored at index 5.
            int needSliver = Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[tLv].tEquipLvUpCostSliver;
            if(sliver < needSliver)
            {
                return false;
            }

            return true;
        }
    }

    public bool IsCanEvolve
    {
        get
        {
            // Without a next table row there is nothing to evolve into.
            if(mEquipPro.NextPro == null)
            {
                return false;
            }

            //看银币够不够
            int sliver = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER);
            int needSliver = mEquipPro.tTurnCostPrice;
            if (sliver < needSliver)
            {
                return false;
            }

            //看材料够不够
            List<EquipTurnShowData> equipTurnShowDataList
                = Singleton<UserDataManager>.Instance.mEquipTrainDataManager.GetEquipTurnShowDataList(this);
            Dictionary<int, ItemData> itemDataList  = Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList;
            // Every material listed for the evolve must be in the bag under its card id in at
            // least the listed quantity; an empty list passes once silver suffices.
            foreach(EquipTurnShowData equipTurnShowData in equipTurnShowDataList)
            {
                if (!itemDataList.ContainsKey(equipTurnShowData.offerPro.mCard.GetId() ))
                {
                    return false;
                }
                if (itemDataList[equipTurnShowData.offerPro.mCard.GetId()].tNum < equipTurnShowData.offerPro.tNum)
                {
                    return false;
                }
            }

            return true;
        }
    }

    public AdditionData GetAdditionData()
    {
        //综合加上
        AdditionData additionData = new AdditionData();
        // Base effects from the table row are scaled by the current level through SetEquipCal
        // before being summed.
        foreach(GemEffectPro gemEffectPro in mEquipPro.mGemEffectProList)
        {
            AdditionData  gemTempAdditionData = new AdditionData(gemEffectPro);
            gemTempAdditionData.SetEquipCal(tLv, gemEffectPro.tGrowUpRate);
            additionData += gemTempAdditionData;
        }
        // A gem adds its bonus only while its slot is open, so a gem in a slot beyond tMaxGemNum
        // contributes nothing.
        foreach (EquipSlotData equipSlotData in mEquipSlotDataList)
        {
            if(equipSlotData.mIsOpen)
            {
                if(equipSlotData.mGemData != null)
                {
                    additionData += equipSlotData.mGemData.mGemPro.additionData;
                }
            }
        }

        return additionData;

    }

    private int GetEffectValue
    {
        get
        {
            return (tLv - 1) * mEquipPro.tLvGrowUpRate + mEquipPro.tInitValueRate;
        }
    }

    public int GetThisLvValue
    {
        get
        {
            // Linear in level: with tLvGrowUpRate 20 and tInitValueRate 100, level 1 gives 100 and
            // level 3 gives 140.
            return (tLv - 1) * mEquipPro.tLvGrowUpRate + mEquipPro.tInitValueRate;
        }
    }

    public int GetNextLvValue
    {
        get
        {
            // One level ahead of GetThisLvValue: the same numbers at level 3 give 160.
            return tLv * mEquipPro.tLvGrowUpRate  + mEquipPro.tInitValueRate;
        }
    }

    public TableType GetTableType()
    {
        return TableType.TABLE_TYPE_EQUIP;
    }

    public int GetId()
    {
        // Returns the unique piece id, whereas gems and items return their table id.
        return tEquipId;
    }

    public string GetName()
    {
        return mEquipPro.tName;
    }

    public string GetImg()
    {
        return mEquipPro.tImg;
    }

    public string GetDesc()
    {
        return mEquipPro.tDesc;
    }

    public int GetNum()
    {
        // Each EquipData is a single unique piece, so the count is always 1.
        return 1;
    }

    public HeroData GetHeroData()
    {
        // Finds the wearer by reference equality against every troop seat's equipment; returns
        // null when the piece is not worn.
        foreach(var item in UserDataManager.Instance.troopDataManager.mTroopSeatDataList )
        {
            foreach(var aItem in item.Value.mTroopEquipData )
            {
                if(aItem.Value.mEquipData == this)
                {
                    return item.Value.mHeroData;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same scan as GetHeroData, returning the seat itself.
    /// </summary>
    public TroopSeatData GetTroopSeat()
    {
        foreach (var item in UserDataManager.Instance.troopDataManager.mTroopSeatDataList)
        {
            foreach (var aItem in item.Value.mTroopEquipData)
            {
                if (aItem.Value.mEquipData == this)
                {
                    return item.Value;
                }
            }
        }
        return null;
    }

    public int GetPrice(int num)
    {
        // The num argument is ignored; price depends only on level, e.g. level 4 with
        // tSendPriceArgs 50 sells for 200.
        return tLv * mEquipPro.tSendPriceArgs;
    }

    public string GetColorRGB()
    {
        return mEquipPro.GetColorRGB();
    }

    public CommonColorTypePro GetCommonColor()
    {
        return mEquipPro.mCommonColorTypePro;
    }

}
