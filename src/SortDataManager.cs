/*
 * Reads the three leaderboards from one server packet and gives each entry a rank that starts at
 * 1. The sections come in a fixed order: score, gate, battle effect. Score entries are sorted by
 * SortByBanneretProId and then renumbered. Gate and battle-effect entries keep the order they
 * arrive in. Each call clears all three lists before reading.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class SortDataManager
{
    public List<SortScoreData> mSortScoreDataList = new List<SortScoreData>();
    public List<SortGateData> mSortGateData = new List<SortGateData>();
    public List<SortBattleEffect> mSortBattleEffectList = new List<SortBattleEffect>();

    /// <summary>
    /// Orders by score, highest first. Ties go to the higher banneret id, then the higher level,
    /// then the lower user id. Two entries with score 100 and banneret ids 3 and 2 rank the id-3
    /// entry first.
    /// </summary>
    int SortByBanneretProId(SortScoreData p1, SortScoreData p2)
    {
        if (p1.mScore > p2.mScore)
        {
            return -1;
        }
        else if (p1.mScore == p2.mScore)
        {
            if (p1.mBanneretPro.tId > p2.mBanneretPro.tId)
            {
                return -1;
            }
            if (p1.mBanneretPro.tId < p2.mBanneretPro.tId)
            {
                return 1;
            }
            if (p1.mLv > p2.mLv)
            {
                return -1;
            }
            if (p1.mLv < p2.mLv)
            {
                return 1;
            }
            if (p1.mUserId < p2.mUserId)
            {
                return -1;
            }
            if (p1.mUserId > p2.mUserId)
            {
                return 1;
            }
            return 0;
        }

        return 1;
    }

    public void InitSortData(BinaryReader br)
    {
        mSortScoreDataList.Clear();
        mSortGateData.Clear();
        mSortBattleEffectList.Clear();

        int scoreSortNum = br.ReadInt32();
        for (int i = 0; i < scoreSortNum; i++)
        {
            SortScoreData scoreData = new SortScoreData();
            scoreData.mSortDataEnum = SortDataEnum.SORT_DATA_ENUM_SCORE;
            // Overwritten by the renumbering loop after the sort, which gives each entry its final
            // rank.
            scoreData.mSortId = scoreSortNum + 1;
            scoreData.mUserId = br.ReadInt32();
            scoreData.mNickName = Singleton<PacketManager>.Instance.GetString(br);
            scoreData.mLv = br.ReadInt32();
            scoreData.mScore = br.ReadInt32();
            // Uses the dictionary indexer, so the banneret id must exist in the config table.
            scoreData.mBanneretPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList[br.ReadInt32()];
            mSortScoreDataList.Add(scoreData);
        }

        int gateSortNum = br.ReadInt32();
        int gateSortId = 0;
        for (int i = 0; i < gateSortNum; i++)
        {
            SortGateData gateData = new SortGateData();
            gateData.mSortDataEnum = SortDataEnum.SORT_DATA_ENUM_GATE;
            gateData.mUserId = br.ReadInt32();
            gateData.mNickName = Singleton<PacketManager>.Instance.GetString(br);
            gateData.mLv = br.ReadInt32();
            int gatePro = br.ReadInt32();
            // The whole record has already been read, so skipping an unknown gate keeps the stream
            // aligned. Ranks count only kept entries, so they stay contiguous.
            if (!Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList.ContainsKey(gatePro))
            {
                Debuger.LogError("InitSortData gatepro not found, gatePro = " + gatePro);
                continue;
            }
            gateSortId++;
            gateData.mSortId = gateSortId;
            gateData.mGatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[gatePro];
            mSortGateData.Add(gateData);
        }

        // Sorts only after the gate section has been read; ranks follow the sorted order.
        mSortScoreDataList.Sort(SortByBanneretProId);
        int sortId = 0;
        foreach (SortScoreData data in mSortScoreDataList)
        {
            sortId++;
            data.mSortId = sortId;
        }

        int battleEffectNum = br.ReadInt32();
        sortId = 0;
        // Battle-effect entries are ranked by arrival order with no sort.
        for (int i = 0; i < battleEffectNum; i++)
        {
            sortId++;
            SortBattleEffect battleEffect = new SortBattleEffect();
            battleEffect.mSortDataEnum = SortDataEnum.SORT_DATA_BATTLE_EFFECT;
            battleEffect.mUserId = br.ReadInt32();
            battleEffect.mNickName = Singleton<PacketManager>.Instance.GetString(br);
            battleEffect.mLv = br.ReadInt32();
            battleEffect.mBattleEffect = br.ReadInt32();
            battleEffect.mSortId = sortId;
            mSortBattleEffectList.Add(battleEffect);
        }
    }
}
