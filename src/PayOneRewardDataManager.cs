/*
 * Tracks two reward sets from server messages, both keyed by configuration id: single-charge
 * amounts per tier and cumulative-charge claim flags. Each set has an Init method that clears and
 * reloads it and a Change method that merges updates. The two count properties derive how many
 * tiers are paid or claimable. Only ids with a configuration entry are stored, so every stored
 * entry has its configuration reference set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class PayOneRewardDataManager
{

    public Dictionary<int, PayOneReward> mPayOneRewardDic = new Dictionary<int, PayOneReward>();
    public Dictionary<int, PaySumRewardData> mPaySumRewardDataDic = new Dictionary<int, PaySumRewardData>();

    public PayOneRewardDataManager()
	{
        
	}

    /// <summary>
    /// Counts tiers with a positive recorded amount; entries holding 0 stay in the dictionary but
    /// are not counted.
    /// </summary>
    public int GetOnePay
    {
        get
        {
            int wResult = 0;
            foreach (KeyValuePair<int, PayOneReward> wKvp in mPayOneRewardDic)
            {
                if (wKvp.Value.tPayNum > 0)
                {
                    wResult++;
                }
            }
            return wResult;
        }
    }

    public int GetSumPay
    {
        get
        {
            int wResult = 0;
            foreach (KeyValuePair<int, PaySumRewardData> wKvp in mPaySumRewardDataDic)
            {
                // A tier is claimable when it is unclaimed and its gold threshold is at or below
                // the player's cumulative paid gold. For example, a threshold of 100 counts with
                // 100 paid, but not with 99 paid.
                if (wKvp.Value.tIsGetReward == 0 && wKvp.Value.mPaySumRewardPro.tPayGold <= Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_SUM_GOLD))
                {
                    wResult++;
                }
            }
            return wResult;
        }
    }

    public void InitPayOneReward(BinaryReader br)
    {
        // Clears only the single-charge set; cumulative state is reset separately by
        // InitPaySumRewardData.
        mPayOneRewardDic.Clear();

        ChangePayOneReward(br);
    }

    public void ChangePayOneReward(BinaryReader br)
    {
        // Message layout: a count followed by that many (id, amount) pairs of 32-bit ints.
        int wNum = br.ReadInt32();
        for(int i = 0; i < wNum; i++)
        {
            int wPayOneRewardProId = br.ReadInt32();
            int wTPayNum = br.ReadInt32();
            PayOneReward wPayOneReward = null;
            if (mPayOneRewardDic.ContainsKey(wPayOneRewardProId))
            {
                wPayOneReward = mPayOneRewardDic[wPayOneRewardProId];
            }
            else
            {
                wPayOneReward = new PayOneReward();
                wPayOneReward.payOneRewardProId = wPayOneRewardProId;
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.mPayOneRewardProDic.ContainsKey(wPayOneRewardProId))
                {
                    wPayOneReward.mPayOneRewardPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mPayOneRewardProDic[wPayOneRewardProId];
                }
                else
                {
                    // Both ints of the pair were read before this skip, so later records still
                    // parse correctly; the unknown id is never stored.
                    Debuger.LogError("ChangePayOneReward pro not found, proid = " + wPayOneRewardProId);
                    continue;
                }
                mPayOneRewardDic[wPayOneReward.payOneRewardProId] = wPayOneReward;
            }
            // Known ids, whether new or existing, get their amount overwritten with the latest
            // value.
            wPayOneReward.tPayNum = wTPayNum;
        }
    }

    public void InitPaySumRewardData(BinaryReader br)
    {
        mPaySumRewardDataDic.Clear();

        ChangePaySumRewardData(br);
    }

    public void ChangePaySumRewardData(BinaryReader br)
    {
        // Same layout as the single-charge message, with each pair holding an id and a claim flag.
        int wNum = br.ReadInt32();
        for (int i = 0; i < wNum; i++)
        {
            int wPaySumRewardProId = br.ReadInt32();
            int wTIsGetReward = br.ReadInt32();
            PaySumRewardData wPaySumRewardData = null;
            if (mPaySumRewardDataDic.ContainsKey(wPaySumRewardProId))
            {
                wPaySumRewardData = mPaySumRewardDataDic[wPaySumRewardProId];
            }
            else
            {
                wPaySumRewardData = new PaySumRewardData();
                wPaySumRewardData.tPaySumRewardProId = wPaySumRewardProId;
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.mPaySumRewardProDic.ContainsKey(wPaySumRewardProId))
                {
                    wPaySumRewardData.mPaySumRewardPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mPaySumRewardProDic[wPaySumRewardProId];
                }
                else
                {
                    Debuger.LogError("ChangePaySumRewardData pro not found, proId = " + wPaySumRewardProId);
                    continue;
                }
                mPaySumRewardDataDic[wPaySumRewardData.tPaySumRewardProId] = wPaySumRewardData;
            }
            wPaySumRewardData.tIsGetReward = wTIsGetReward;
        }
    }
}
