/*
 * Lobby floors (building slots) and builder cooldowns. FLOOR_INIT/FLOOR_CHANGE fill mFloorDataList
 * keyed by floor id, FLOOR_CD_INIT/FLOOR_CD_CHANGE fill mFloorCdDataList keyed by cd id (one entry
 * per builder; tFloorProId 0 = idle). The reply readers keep the ids that GameSceneManager reads
 * after each floor request. All times are absolute server seconds (TimeManager.GetFitureSyn).
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 一层建筑
/// </summary>
public class FloorData
{
	public int tFloorProId;
	public int tBuildProId;		//0:空地
	public int tLv;
	public int tGainCd;			//上次收获时间
	public int tNum;			//已存产量 / 主城当日已收次数
}

/// <summary>
/// 一个建筑工匠的CD
/// </summary>
public class FloorCd
{
	public int tCdId;
	public int tFloorProId;		//0:空闲
	public int tCdTime;			//完成时间
}

public class FloorBuildCreatMsg
{
	public int tFloorProId;
}

public class FloorBuildDeleteMsg
{
	public int tFloorProId;
}

public class FloorUpLvMsg
{
	public int cdId;
}

public class FloorFinishUpLvMsg
{
	public int floorProId;
}

public class FloorBuildGoldSpeedMsg
{
	public int mCdId;
}

public class FloorBuildGainMsg
{
	public int gainNum;
	public FloorData mFloorData;
}

public class FieldGainMsg
{
	public int tFloorProId;
	public int mGainNum;
}

public class FloorOpenMsg
{
	public FloorData mFloorData;
}

public class FloorDataManager
{
	public Dictionary<int, FloorData> mFloorDataList = new Dictionary<int, FloorData>();
	public Dictionary<int, FloorCd> mFloorCdDataList = new Dictionary<int, FloorCd>();

	public FloorBuildCreatMsg mFloorBuildCreatMsg = new FloorBuildCreatMsg();
	public FloorBuildDeleteMsg mFloorBuildDeleteMsg = new FloorBuildDeleteMsg();
	public FloorUpLvMsg mFloorUpLvMsg = new FloorUpLvMsg();
	public FloorFinishUpLvMsg mFloorFinishUpLvMsg = new FloorFinishUpLvMsg();
	public FloorBuildGoldSpeedMsg mFloorBuildGoldSpeedMsg = new FloorBuildGoldSpeedMsg();
	public FloorBuildGainMsg mFloorBuildGainMsg = new FloorBuildGainMsg();
	public FieldGainMsg mFieldGain = new FieldGainMsg();
	public PlunderBattleOverMsg mFloorMainCityGainMsg = new PlunderBattleOverMsg();
	public FloorOpenMsg mFloorOpenMsg = new FloorOpenMsg();

	#region Init
	public void InitFloorData(BinaryReader br)
	{
		// i32 n; n×{i32 floorProId, i32 buildProId, i32 lv, i32 gainCd, i32 num}
		mFloorDataList.Clear();
		ChangeFloorData(br);
	}

	public void ChangeFloorData(BinaryReader br)
	{
		// i32 n; n×{i32 floorProId, i32 buildProId, i32 lv, i32 gainCd, i32 num}
		int num = br.ReadInt32();
		for (int i = 0; i < num; ++i)
		{
			ReadFloorData(br);
		}
	}

	private FloorData ReadFloorData(BinaryReader br)
	{
		int floorProId = br.ReadInt32();
		FloorData floorData;
		if (!mFloorDataList.TryGetValue(floorProId, out floorData))
		{
			floorData = new FloorData();
			floorData.tFloorProId = floorProId;
			mFloorDataList[floorProId] = floorData;
		}
		floorData.tBuildProId = br.ReadInt32();
		floorData.tLv = br.ReadInt32();
		floorData.tGainCd = br.ReadInt32();
		floorData.tNum = br.ReadInt32();
		return floorData;
	}

	public void InitFloorCdData(BinaryReader br)
	{
		// i32 n; n×{i32 cdId, i32 floorProId (0 = idle), i32 cdTime}
		mFloorCdDataList.Clear();
		ChangeFloorCdData(br);
	}

	public void ChangeFloorCdData(BinaryReader br)
	{
		// i32 n; n×{i32 cdId, i32 floorProId (0 = idle), i32 cdTime}
		int num = br.ReadInt32();
		for (int i = 0; i < num; ++i)
		{
			int cdId = br.ReadInt32();
			FloorCd floorCd;
			if (!mFloorCdDataList.TryGetValue(cdId, out floorCd))
			{
				floorCd = new FloorCd();
				floorCd.tCdId = cdId;
				mFloorCdDataList[cdId] = floorCd;
			}
			floorCd.tFloorProId = br.ReadInt32();
			floorCd.tCdTime = br.ReadInt32();
		}
	}

	public void InitFloorBuildCreatMsg(BinaryReader br)
	{
		// i32 floorProId
		mFloorBuildCreatMsg.tFloorProId = br.ReadInt32();
	}

	public void InitFloorBuildDeleteMsg(BinaryReader br)
	{
		// i32 floorProId
		mFloorBuildDeleteMsg.tFloorProId = br.ReadInt32();
	}

	public void InitFloorUpLvMsg(BinaryReader br)
	{
		// i32 cdId
		mFloorUpLvMsg.cdId = br.ReadInt32();
	}

	public void InitFloorFinishUpLvMsg(BinaryReader br)
	{
		// i32 floorProId
		mFloorFinishUpLvMsg.floorProId = br.ReadInt32();
	}

	public void InitFloorBuildGoldSpeedMsg(BinaryReader br)
	{
		// i32 cdId
		mFloorBuildGoldSpeedMsg.mCdId = br.ReadInt32();
	}

	public void InitFloorMainCityGainMsg(BinaryReader br)
	{
		// i32 incSliver, i32 incForage
		mFloorMainCityGainMsg.mIncSliver = br.ReadInt32();
		mFloorMainCityGainMsg.mIncForage = br.ReadInt32();
	}

	public void InitFloorBuildGainMsg(BinaryReader br)
	{
		// i32 floorProId, i32 gainNum   (FLOOR_CHANGE of that floor comes first)
		int floorProId = br.ReadInt32();
		mFloorBuildGainMsg.gainNum = br.ReadInt32();
		mFloorBuildGainMsg.mFloorData = GetFloorData(floorProId);
	}

	public void InitFieldGainMsg(BinaryReader br)
	{
		// i32 floorProId, i32 gainNum   (FLOOR_CHANGE of that floor comes first)
		mFieldGain.tFloorProId = br.ReadInt32();
		mFieldGain.mGainNum = br.ReadInt32();
	}

	public void InitFloorOpenMsg(BinaryReader br)
	{
		// i32 floorProId, i32 buildProId, i32 lv, i32 gainCd, i32 num
		mFloorOpenMsg.mFloorData = ReadFloorData(br);
	}
	#endregion

	#region interface
	public FloorData GetFloorData(int floorProId)
	{
		FloorData floorData;
		if (mFloorDataList.TryGetValue(floorProId, out floorData))
		{
			return floorData;
		}
		Debuger.LogError("GetFloorData floor not found, floorProId = " + floorProId);
		return null;
	}

	/// <summary>
	/// 该类建筑所在的层，没有建造时为null
	/// </summary>
	public FloorData GetFloorDataByBuildProId(BuildProIdEnum buildProId)
	{
		foreach (FloorData floorData in mFloorDataList.Values)
		{
			if (floorData.tBuildProId == (int)buildProId)
			{
				return floorData;
			}
		}
		return null;
	}

	/// <summary>
	/// 正在升级中的工匠数：有建筑且CD未到
	/// </summary>
	public int GetUsedCdCount()
	{
		int count = 0;
		foreach (FloorCd floorCd in mFloorCdDataList.Values)
		{
			if (floorCd.tFloorProId != 0 && TimeManager.GetFitureSyn(floorCd.tCdTime) > 0)
			{
				count++;
			}
		}
		return count;
	}
	#endregion
}
