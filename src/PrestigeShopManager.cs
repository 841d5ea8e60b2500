/*
 * Tracks prestige shop bought counts keyed by shop row id and merged from server packets; a
 * full-init packet clears the map first, while change packets update it in place.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class PrestigeShopManager {

	public Dictionary<int, PrestigeShopData> mPrestigeShopDataDic = new Dictionary<int, PrestigeShopData>();

	public int mBuyPrestigeShopProId;

	public void InitPrestigeShopData(BinaryReader br)
	{
		// Clearing first drops rows missing from the new full list, which ChangePrestigeShopData
		// alone would keep.
		mPrestigeShopDataDic.Clear();
		ChangePrestigeShopData(br);
	}

	public void InitPrestigeShopBuyMsg(BinaryReader br)
	{
		mBuyPrestigeShopProId = br.ReadInt32();
	}

	/// <summary>
	/// Reads a count, then that many id and bought-count pairs; existing entries are updated and
	/// new ids are created from the shop table.
	/// </summary>
	public void ChangePrestigeShopData(BinaryReader br)
	{
		int dataNum = br.ReadInt32();
		for(int i=0; i<dataNum; i++)
		{
			// server
			int tPrestigeShopDataId = br.ReadInt32();
			int tHasBuyNum = br.ReadInt32();
			// client
			PrestigeShopData tPrestigeShopData = null;
			if(mPrestigeShopDataDic.ContainsKey(tPrestigeShopDataId))
			{
				tPrestigeShopData = mPrestigeShopDataDic[tPrestigeShopDataId];
			}
			else if(Singleton<UserDataManager>.Instance.downLoadDataManager.mPrestigeShopProDic.ContainsKey(tPrestigeShopDataId))
			{
				tPrestigeShopData = new PrestigeShopData();
				tPrestigeShopData.mPrestigeShopPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mPrestigeShopProDic[tPrestigeShopDataId];
				mPrestigeShopDataDic[tPrestigeShopData.mPrestigeShopPro.tId] = tPrestigeShopData;
			}
			else
			{
				// Unknown ids are logged and skipped, but their pair is already read, so the
				// stream stays aligned.
				Debuger.LogError("ChangePrestigeShopData pro not found, proId = "+tPrestigeShopDataId);
			}
			// 数据合并
			if(null != tPrestigeShopData)
			{
				tPrestigeShopData.tBuyNum = tHasBuyNum;
			}
		}
	}
}
