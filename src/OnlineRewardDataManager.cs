/*
 * Keeps online reward state keyed by configuration id. InitOnlineRewardData replaces the whole set
 * from a message, ChangeOnlineRewardData merges updates into it, and GetRewardNum counts rewards
 * ready to claim.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class OnlineRewardDataManager
{
    public Dictionary<int, OnlineRewardData> mOnlineRewardDataDic = new Dictionary<int, OnlineRewardData>();

    public OnlineRewardDataManager()
	{

	}

    public int GetRewardNum()
    {
        int wResult = 0;
        // An entry counts when it is unclaimed and its time has passed; claimed or still pending
        // entries add nothing.
        foreach (KeyValuePair<int, OnlineRewardData> wKvp in mOnlineRewardDataDic)
        {
            if (wKvp.Value.IsCanGetReward() && wKvp.Value.tIsGetReward != 1)
            {
                wResult++;
            }
        }

        return wResult;
    }

    public void InitOnlineRewardData(BinaryReader br)
    {
        // Clearing first drops entries absent from a full message, whereas ChangeOnlineRewardData
        // alone leaves them untouched.
        mOnlineRewardDataDic.Clear();

        ChangeOnlineRewardData(br);
    }

    public void ChangeOnlineRewardData(BinaryReader br)
    {
        // Message layout: a count followed by that many (id, claim flag, reward time) triples of
        // 32-bit ints.
        int wNum = br.ReadInt32();
        for (int i = 0; i < wNum; i++)
        {
            int wOnlineRewardProId = br.ReadInt32();
            int wIsGetReward = br.ReadInt32();
            int wGetRewardTime = br.ReadInt32();
            // An id without a configuration entry is logged and skipped, but its three ints are
            // already read, so the stream stays aligned for the next record.
            if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mOnlineRewardProDic.ContainsKey(wOnlineRewardProId))
            {
                Debuger.LogError("ChangeOnlineRewardPro onlineRewardPro not found, proId = " + wOnlineRewardProId);
                continue;
            }

            OnlineRewardData wOnlineRewardData = null;
            if (mOnlineRewardDataDic.ContainsKey(wOnlineRewardProId))
            {
                wOnlineRewardData = mOnlineRewardDataDic[wOnlineRewardProId];
            }
            else
            {
                // New entries are linked to their configuration entry once; existing ones keep
                // that link and only have their flag and time overwritten.
                wOnlineRewardData = new OnlineRewardData();
                wOnlineRewardData.tOnlineRewardProId = wOnlineRewardProId;
                wOnlineRewardData.mOnlineRewardPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mOnlineRewardProDic[wOnlineRewardProId];
                mOnlineRewardDataDic[wOnlineRewardData.tOnlineRewardProId] = wOnlineRewardData;
            }
            wOnlineRewardData.tIsGetReward = wIsGetReward;
            wOnlineRewardData.tGetRewardTime = wGetRewardTime;
        }
    }

}
