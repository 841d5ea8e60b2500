/*
 * Elite (军团副本) state. ELITE_INIT/ELITE_CHANGE fill mEliteDataList keyed by elite id; the
 * reply to ELITE_ATK_CD carries the time at which the next attempt (ATTR_ELITE_ATK_NUM) recovers,
 * which GetRemainTime/GetCountDownStr count down to on the server clock.
 */
using System.Collections.Generic;
using System.IO;

public class EliteDataManager
{
	public Dictionary<int, EliteData> mEliteDataList = new Dictionary<int, EliteData>();

	/// <summary>
	/// 下次恢复挑战次数的时间，0为没有
	/// </summary>
	public int tAtkCdTime = 0;

	#region Init
	public void InitEliteData(BinaryReader br)
	{
		// i32 n; n×{i32 eliteProId, i32 atkNum, i32 goldAtkNum, i32 isInGoldAtk}
		mEliteDataList.Clear();
		ChangeEliteData(br);
	}

	public void ChangeEliteData(BinaryReader br)
	{
		// i32 n; n×{i32 eliteProId, i32 atkNum, i32 goldAtkNum, i32 isInGoldAtk}
		Dictionary<int, ElitePro> eliteProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mEliteProList;
		int num = br.ReadInt32();
		for (int i = 0; i < num; ++i)
		{
			int eliteProId = br.ReadInt32();
			int atkNum = br.ReadInt32();
			int goldAtkNum = br.ReadInt32();
			int isInGoldAtk = br.ReadInt32();

			if (!eliteProList.ContainsKey(eliteProId))
			{
				Debuger.LogError("ChangeEliteData elitePro not found, eliteProId = " + eliteProId);
				continue;
			}

			EliteData eliteData;
			if (!mEliteDataList.TryGetValue(eliteProId, out eliteData))
			{
				eliteData = new EliteData();
				eliteData.tEliteProId = eliteProId;
				eliteData.mElitePro = eliteProList[eliteProId];
				mEliteDataList[eliteProId] = eliteData;
			}
			eliteData.tAtkNum = atkNum;
			eliteData.tGoldAtkNum = goldAtkNum;
			eliteData.tIsInGoldAtk = isInGoldAtk;
		}
	}

	public void InitEliteAtkCd(BinaryReader br)
	{
		// i32 atkCdTime (absolute; 0 = attempts full)
		tAtkCdTime = br.ReadInt32();
	}
	#endregion

	#region interface
	/// <summary>
	/// 距下次恢复挑战次数的秒数；次数已满时为0
	/// </summary>
	public int GetRemainTime()
	{
		int maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.ELITE_ATK_MAX_NUM);
		if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ELITE_ATK_NUM) >= maxNum)
		{
			return 0;
		}
		return TimeManager.GetFitureSyn(tAtkCdTime);
	}

	public string GetCountDownStr()
	{
		int maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.ELITE_ATK_MAX_NUM);
		int atkNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ELITE_ATK_NUM);
		if (atkNum >= maxNum)
		{
			return string.Format("挑战次数：{0}/{1}", atkNum, maxNum);
		}
		return string.Format("挑战次数：{0}/{1}  {2}后恢复", atkNum, maxNum, TimeManager.GetTimeString(GetRemainTime(), "HH:mm:ss"));
	}
	#endregion
}
