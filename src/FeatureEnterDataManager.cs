/*
 * Which features the player has already entered once (the "new" markers). Every
 * FeatureEnterProIdEnum member has an entry (tIsEnter 0 until the server says otherwise), since
 * the screens index the dictionary without a check.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class FeatureEnterDataManager
{
	public Dictionary<FeatureEnterProIdEnum, FeatureEnterData> mFeatureEnterDataDic = new Dictionary<FeatureEnterProIdEnum, FeatureEnterData>();

	public FeatureEnterDataManager()
	{
		Reset();
	}

	private void Reset()
	{
		mFeatureEnterDataDic.Clear();
		foreach (FeatureEnterProIdEnum id in Enum.GetValues(typeof(FeatureEnterProIdEnum)))
		{
			FeatureEnterData data = new FeatureEnterData();
			data.tId = id;
			data.tIsEnter = 0;
			mFeatureEnterDataDic[id] = data;
		}
	}

	#region Init
	public void InitFeatureEnterData(BinaryReader br)
	{
		// i32 n; n×{i32 featureEnterProId, i32 isEnter}
		Reset();
		ChangeFeatureEnterData(br);
	}

	public void ChangeFeatureEnterData(BinaryReader br)
	{
		// i32 n; n×{i32 featureEnterProId, i32 isEnter}
		int num = br.ReadInt32();
		for (int i = 0; i < num; ++i)
		{
			FeatureEnterProIdEnum id = (FeatureEnterProIdEnum)br.ReadInt32();
			int isEnter = br.ReadInt32();
			FeatureEnterData data;
			if (!mFeatureEnterDataDic.TryGetValue(id, out data))
			{
				data = new FeatureEnterData();
				data.tId = id;
				mFeatureEnterDataDic[id] = data;
			}
			data.tIsEnter = isEnter;
		}
	}
	#endregion
}
