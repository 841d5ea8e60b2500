/*
 * Keeps the rewards the server sends after a battle and after a sweep, and turns the reward of a
 * used bag item into on-screen tips. InitBattleOverRewardList and InitSweepData each rebuild their
 * list from a packet of Int32 triples, and each triple becomes a RewardGoodPro through the
 * download data manager. ShowKitBagItemUseMsg reads mKitBagUseItem together with
 * mBattleOverRewardList. The caller must set mKitBagUseItem and fill the battle list before
 * calling it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Rewards from one sweep run; InitSweepData adds one of these per run.
/// </summary>
public class SweepRewardData
{
    public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();
}

public class RewardDataManager
{
    public List<RewardGoodPro> mBattleOverRewardList = new List<RewardGoodPro>();
    public List<SweepRewardData> mSweepRewardDataList = new List<SweepRewardData>();

    /// <summary>
    /// Not read or written by any code in this file.
    /// </summary>
    public int mUseNum;
    public RewardGoodPro mKitBagUseItem;

    /// <summary>
    /// Shows nothing for items that are not normal items, because mtips stays empty for them. Chip,
    /// gem and many-to-one items fill the item's format string with each battle reward's count and
    /// name. With more than one reward, each formatted tip is shown once and the method returns. A
    /// single reward falls through to the repeat loop below. Any other normal item shows its raw
    /// tKitUseDesc text.
    /// </summary>
    public void ShowKitBagItemUseMsg()
    {
        if(null == mKitBagUseItem)
        {
            Debuger.LogError("GetKitBagItemUseMsg mKitBagUseItem is null");
            return;
        }

        string mtips = string.Empty;
        if (mKitBagUseItem.mCard.GetTableType() == TableType.TABLE_TYPE_NORMA_ITEM)
        {
            ItemPro tItemPro = mKitBagUseItem.mCard as ItemPro;
            mtips = tItemPro.tKitUseDesc;
            if (RuleTypeEnum.RULE_TYPE_CHIP == tItemPro.tRuleType || 
                RuleTypeEnum.RULE_TYPE_GEM == tItemPro.tRuleType ||
                RuleTypeEnum.RULE_MULI_TO_ONE == tItemPro.tRuleType)
            {
                // These rule types need a reward to fill the placeholders, so an empty list logs
                // an error and shows nothing.
                if(mBattleOverRewardList.Count <= 0)
                {
                    Debuger.LogError("ShowKitBagItemUseMsg chip mBattleOverRewardList.Count <= 0 ");
                    return;
                }

                if(mBattleOverRewardList.Count > 1)
                {
                    foreach(RewardGoodPro r in mBattleOverRewardList)
                    {
                        string tempTips = tItemPro.tKitUseDesc;
                        mtips = string.Format(tempTips, r.mRewardNum, r.mCard.GetName());
                        GlobalModule.Instance.ShowTextTips(mtips);
                    }
                    return;
                }
                else
                {
                    RewardGoodPro tempRewardGoodPro = mBattleOverRewardList[0];
                    string tempStr = tItemPro.tKitUseDesc;
                    mtips = string.Format(tempStr, tempRewardGoodPro.mRewardNum, tempRewardGoodPro.mCard.GetName());
                }
            }
        }
        
        // Repeats the tip once per used item, capped at 10. A count of 25 shows it 10 times, 3
        // shows it 3 times, and 0 or less shows nothing.
        if(string.Empty != mtips)
        {
            int num = mKitBagUseItem.mRewardNum;
            if(num > 10)
            {
                num = 10;
            }

            for (int i = 1; i <= num; i++)
            {
                GlobalModule.Instance.ShowTextTips(mtips);
            }
        }
    }

    /// <summary>
    /// Each entry is three Int32s: table type, id and count. An entry for which CreateRewardPro
    /// returns null is dropped, but its bytes are still read, so the next entry stays aligned.
    /// </summary>
    public void InitBattleOverRewardList(BinaryReader br)
    {
        mBattleOverRewardList.Clear();
        int len = br.ReadInt32();
        for(int i = 0;i<len;i++)
        {
            TableType tableType = (TableType)br.ReadInt32();
            int safeId = br.ReadInt32();
            int num = br.ReadInt32();
            RewardGoodPro mRewardGoodPro = UserDataManager.Instance.downLoadDataManager.CreateRewardPro(tableType, safeId, num);
            if(null != mRewardGoodPro)
            {
                mBattleOverRewardList.Add(mRewardGoodPro);
            }
        }
    }

    /// <summary>
    /// The stream holds a run count, then for each run an entry count and that many type/id/count
    /// triples.
    /// </summary>
    public void InitSweepData(BinaryReader br)
    {
        int tLength = br.ReadInt32();

        mSweepRewardDataList.Clear();
        for (int i = 0; i < tLength; i++)
        {
            int len = br.ReadInt32();
            SweepRewardData mSweepRewardData = new SweepRewardData();
            for (int j = 0; j < len; j++)
            {
                TableType tableType = (TableType)br.ReadInt32();
                int safeId = br.ReadInt32();
                int num = br.ReadInt32();
                // Unlike InitBattleOverRewardList, this adds the result with no null check, so
                // each run's list holds exactly len entries.
                mSweepRewardData.mRewardGoodProList.Add(UserDataManager.Instance.downLoadDataManager.CreateRewardPro(tableType, safeId, num));
            }

            mSweepRewardDataList.Add(mSweepRewardData);
        }
    }
}
