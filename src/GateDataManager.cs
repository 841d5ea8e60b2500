/*
 * Campaign state. GATE_INIT/GATE_CHANGE carry the current (highest) gate with its win flag, weak
 * fight cd and remaining enemy hp, then the star level of each gate fought; every gate up to the
 * current one gets an entry (0 stars when the server sent none), since the gate list indexes
 * mGateDataDic without a check. GATE_CHAPTER_INIT carries which chapter star boxes were taken
 * (every chapter of the table gets its three boxes, kept across inits, since the stage list holds them); the stars
 * themselves are summed from mGateDataDic on each call.
 */
using System.Collections.Generic;
using System.IO;

public class GateData
{
	public int tGateId;
	public int tIsWin;
	public int tStarLv;
	public int tCd;				//残血战斗到期时间
	public int tAtkGateNum;		//当前关卡挑战次数
	public int[] mGateHeroHp = new int[9];
	public GatePro mGatePro;
}

public class GateChapterStarInfo
{
	public int tStarId;			//1..3，领取时发送
	public int tIsGetReward;
	public GateChapterStarRewardPro mReardPro;
	public GateChapterReward mGateChapterReward;

	/// <summary>
	/// 已领取、可领取（星数够），否则为0
	/// </summary>
	public GateChapterStarInfoStatusEnum GetStatus()
	{
		if (tIsGetReward == 1)
		{
			return GateChapterStarInfoStatusEnum.HAS_GET_REWARD;
		}
		if (mReardPro != null && mGateChapterReward.GetNowStar() >= mReardPro.tNeedStar)
		{
			return GateChapterStarInfoStatusEnum.CAN_GET_REWARD;
		}
		return (GateChapterStarInfoStatusEnum)0;
	}
}

public class GateChapterReward
{
	public GateChapterPro mGateChapterPro;
	public GateChapterStarInfo[] mGateChapterStarInfoArrr = new GateChapterStarInfo[3];

	/// <summary>
	/// 本章各关卡星数之和
	/// </summary>
	public int GetNowStar()
	{
		Dictionary<int, GateData> gateDataDic = Singleton<UserDataManager>.Instance.mGateDataManager.mGateDataDic;
		int star = 0;
		foreach (int gateId in mGateChapterPro.gateProPool.Keys)
		{
			GateData gateData;
			if (gateDataDic.TryGetValue(gateId, out gateData))
			{
				star += gateData.tStarLv;
			}
		}
		return star;
	}

	public int GetSumStar()
	{
		return mGateChapterPro.gateProPool.Count * 3;
	}
}

public class GateDataManager
{
	/// <summary>
	/// 当前关卡，不能为null
	/// </summary>
	public GateData mGateData;
	public Dictionary<int, GateData> mGateDataDic = new Dictionary<int, GateData>();
	public Dictionary<int, GateChapterReward> mGateChapterRewardDic = new Dictionary<int, GateChapterReward>();

	#region Init
	public void InitGateData(BinaryReader br)
	{
		// i32 curGateId, i32 isWin, i32 cdTime, i32 atkGateNum, 9×i32 gateHeroHp; i32 n; n×{i32 gateId, i32 starLv}
		mGateDataDic.Clear();
		mGateData = null;
		ReadGateData(br);
	}

	public void ChangeGateData(BinaryReader br)
	{
		// i32 curGateId, i32 isWin, i32 cdTime, i32 atkGateNum, 9×i32 gateHeroHp; i32 n; n×{i32 gateId, i32 starLv}
		int srcGateId = mGateData == null ? 0 : mGateData.tGateId;
		int srcIsWin = mGateData == null ? 0 : mGateData.tIsWin;

		ReadGateData(br);

		// 当前关卡首次打过时触发引导
		int isWin = (mGateData.tGateId > srcGateId || mGateData.tIsWin == 1) ? 1 : 0;
		if (srcGateId != 0)
		{
			Singleton<UserDataManager>.Instance.mGuideDataManager.GuideTriggerGate(srcGateId, isWin, srcGateId, srcIsWin);
		}
	}

	private void ReadGateData(BinaryReader br)
	{
		Dictionary<int, GatePro> gateProList = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList;

		int curGateId = br.ReadInt32();
		GateData cur = GetOrCreate(curGateId);
		cur.tIsWin = br.ReadInt32();
		cur.tCd = br.ReadInt32();
		cur.tAtkGateNum = br.ReadInt32();
		for (int i = 0; i < cur.mGateHeroHp.Length; ++i)
		{
			cur.mGateHeroHp[i] = br.ReadInt32();
		}
		mGateData = cur;

		int num = br.ReadInt32();
		for (int i = 0; i < num; ++i)
		{
			GateData gateData = GetOrCreate(br.ReadInt32());
			gateData.tStarLv = br.ReadInt32();
		}

		foreach (int gateId in gateProList.Keys)
		{
			if (gateId <= curGateId)
			{
				GetOrCreate(gateId);
			}
		}

		if (mGateData.mGatePro == null)
		{
			Debuger.LogError("ReadGateData gatePro not found, gateId = " + curGateId);
		}
	}

	private GateData GetOrCreate(int gateId)
	{
		GateData gateData;
		if (!mGateDataDic.TryGetValue(gateId, out gateData))
		{
			gateData = new GateData();
			gateData.tGateId = gateId;
			Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList.TryGetValue(gateId, out gateData.mGatePro);
			mGateDataDic[gateId] = gateData;
		}
		return gateData;
	}

	public void InitGateChapterData(BinaryReader br)
	{
		// i32 n; n×{i32 gateChapterId, 3×i32 isGetReward}
		// 表中每章都有宝箱信息，服务器只发有领取记录的章；已有的章就地更新（界面拿着它们）
		foreach (GateChapterPro chapterPro in Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList.Values)
		{
			GateChapterReward reward;
			if (!mGateChapterRewardDic.TryGetValue(chapterPro.tId, out reward))
			{
				reward = new GateChapterReward();
				mGateChapterRewardDic[chapterPro.tId] = reward;
			}
			reward.mGateChapterPro = chapterPro;
			for (int j = 0; j < 3; ++j)
			{
				GateChapterStarInfo info = reward.mGateChapterStarInfoArrr[j] ?? new GateChapterStarInfo();
				info.tStarId = j + 1;
				info.tIsGetReward = 0;
				info.mReardPro = chapterPro.mStarRewardArr[j];
				info.mGateChapterReward = reward;
				reward.mGateChapterStarInfoArrr[j] = info;
			}
		}

		int num = br.ReadInt32();
		for (int i = 0; i < num; ++i)
		{
			int chapterId = br.ReadInt32();
			GateChapterReward reward;
			mGateChapterRewardDic.TryGetValue(chapterId, out reward);
			if (reward == null)
			{
				Debuger.LogError("InitGateChapterData chapter not found, chapterId = " + chapterId);
			}
			for (int j = 0; j < 3; ++j)
			{
				int isGet = br.ReadInt32();
				if (reward != null)
				{
					reward.mGateChapterStarInfoArrr[j].tIsGetReward = isGet;
				}
			}
		}
	}
	#endregion

	#region interface
	/// <summary>
	/// 三星通关且扫荡已开放
	/// </summary>
	public bool IsGateCanSweep(int gateId)
	{
		GateData gateData;
		if (!mGateDataDic.TryGetValue(gateId, out gateData) || gateData.tStarLv < 3)
		{
			return false;
		}
		int minGateId = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_GATE_SWEEP_MIN_GATE_ID);
		return mGateData != null && mGateData.tGateId >= minGateId;
	}
	#endregion
}
