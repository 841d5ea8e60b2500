/*
 * Keeps per-box lucky box state and a reward list, both read from BinaryReader payloads.
 * InitLuckyBoxData clears the map and delegates to ChangeLuckyBoxData. That method updates or
 * creates entries from the stream, then adds empty entries for configured boxes the payload left
 * out, so each box in mLuckyBoxProDic has an entry afterwards. InitRewardGoodProList rebuilds the
 * reward list from its own record stream. Both depend on the downLoadDataManager tables being
 * loaded first.
 */
using System.IO;
using System.Collections.Generic;

public class LuckyBoxDataManager
{
    //玩家幸运箱当前持有数据
	public Dictionary<int, LuckyBoxData> mLuckyBoxDataDic = new Dictionary<int, LuckyBoxData>();

    //购物车展示的物品列表
    public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();

    public LuckyBoxDataManager()
    {

    }

    public void InitLuckyBoxData(BinaryReader br)
    {
        mLuckyBoxDataDic.Clear();

        ChangeLuckyBoxData(br);
    }

    public void ChangeLuckyBoxData(BinaryReader br)
    {
        //发送幸运箱和配表中的幸运箱数据
        int luckyBoxNum = br.ReadInt32();

        // Each record is three Int32 values in this order: box id, free draws used and cooldown;
        // the read order must match the payload layout.
        for (int i = 0; i < luckyBoxNum; i++)
        {
            int luckyBoxId = br.ReadInt32();
            int tFreeNum = br.ReadInt32();
            int tFreeCd = br.ReadInt32();

            //如果mLuckyBoxDataDic不存在幸运箱文件，进行调用获取
            LuckyBoxData luckyBoxData = null;
            if (mLuckyBoxDataDic.ContainsKey(luckyBoxId))
            {
                luckyBoxData = mLuckyBoxDataDic[luckyBoxId];
            }
            else
            {
                luckyBoxData = new LuckyBoxData();
                // Throws KeyNotFoundException if the payload carries an id that is not in
                // mLuckyBoxProDic.
                luckyBoxData.mLuckyBoxPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mLuckyBoxProDic[luckyBoxId];

                mLuckyBoxDataDic[luckyBoxId] = luckyBoxData;
            }

            luckyBoxData.tFreeNum = tFreeNum;
            luckyBoxData.tFreeCd = tFreeCd;
            // The configured cooldown is added to the received value; for example, 1000 received
            // plus 600 configured stores 1600.
            luckyBoxData.tFreeCd += luckyBoxData.mLuckyBoxPro.tFreeCd;
        }

        foreach (LuckyBoxPro luckyBoxPro in Singleton<UserDataManager>.Instance.downLoadDataManager.mLuckyBoxProDic.Values)
        {
            // Boxes absent from the payload keep the default 0 for tFreeNum and tFreeCd.
            if (!mLuckyBoxDataDic.ContainsKey(luckyBoxPro.tId))
            {
                LuckyBoxData luckyBoxData = new LuckyBoxData();
                luckyBoxData.mLuckyBoxPro = luckyBoxPro;

                mLuckyBoxDataDic[luckyBoxPro.tId] = luckyBoxData;
            }
        }
    }

    public void InitRewardGoodProList(BinaryReader br)
    {
        mRewardGoodProList.Clear();

        int size = br.ReadInt32();

        // Each record is four Int32 values: table type, item id, count and star level. All four
        // are read before the null check, so a skipped record still leaves the stream aligned.
        for (int i = 0; i < size; i++)
        {
            TableType tableType = (TableType)br.ReadInt32();
            int itemId = br.ReadInt32();
            int itemNum = br.ReadInt32();
            int starLv = br.ReadInt32();

            RewardGoodPro rewardGoodPro = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(tableType, itemId, itemNum);
            if (rewardGoodPro == null)
			{
				continue;
			}

            rewardGoodPro.tStarLv = starLv;
            mRewardGoodProList.Add(rewardGoodPro);
        }

    }
}
