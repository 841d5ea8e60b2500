/*
 * Gold exchange (点金手) buy counts per exchange id (the AttrType it pays out). Every id of the
 * GoldExchangePro table has an entry, so screens can index the dictionary directly; a change
 * updates the same objects the screens hold.
 */
using System.Collections.Generic;
using System.IO;

public class GoldExchangeData
{
	public int tGoldExchangeProId;
	public int tBuyNum;		//今日已兑换次数
}

public class GoldExchangeDataManager
{
	public Dictionary<int, GoldExchangeData> mGoldExchangeDataDic = new Dictionary<int, GoldExchangeData>();

	#region Init
	public void InitGoldExchangeData(BinaryReader br)
	{
		// i32 n; n×{i32 goldExchangeProId, i32 buyNum}
		mGoldExchangeDataDic.Clear();
		foreach (int proId in Singleton<UserDataManager>.Instance.downLoadDataManager.mGoldExchangeProDic.Keys)
		{
			GetOrCreate(proId);
		}
		ChangeGoldExchangeData(br);
	}

	public void ChangeGoldExchangeData(BinaryReader br)
	{
		// i32 n; n×{i32 goldExchangeProId, i32 buyNum}
		int num = br.ReadInt32();
		for (int i = 0; i < num; ++i)
		{
			GoldExchangeData data = GetOrCreate(br.ReadInt32());
			data.tBuyNum = br.ReadInt32();
		}
	}
	#endregion

	private GoldExchangeData GetOrCreate(int proId)
	{
		GoldExchangeData data;
		if (!mGoldExchangeDataDic.TryGetValue(proId, out data))
		{
			data = new GoldExchangeData();
			data.tGoldExchangeProId = proId;
			mGoldExchangeDataDic[proId] = data;
		}
		return data;
	}
}
