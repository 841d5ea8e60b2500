/*
 * Screen-side wrappers around activity state: a base entry whose IsCanEnter gates entry, an
 * advance variant holding per-elite entries, and a devil variant exposing level and hp.
 * GetRemainCrossNum reads the manager's advance list on every call, so it reflects the latest
 * ChangeActivityAdvanceData.
 */
using System.Collections.Generic;

public class ActivityShowData
{
	public ActivityData mActivityData;
	public ActivityPro mActivityPro;

	/// <summary>
	/// Checks in order: no server data (a placeholder) means not open; a hidden config is logged
	/// and treated as not open; a country requirement fails when GetNotThisCountryNum returns more
	/// than zero.
	/// </summary>
	public virtual Errcode IsCanEnter()
	{
		if (mActivityData == null)
			return Errcode.ERR_ACTIVITY_NOT_OPEN;

		if (mActivityPro.tIsNeedShow == 0)
		{
			Debuger.LogError("IsCanEnter mActivityPro.tIsNeedShow err, activityProId = " + mActivityPro.tId);
			return Errcode.ERR_ACTIVITY_NOT_OPEN;
		}

		if (mActivityPro.tCountryNeed != CountryTypeEnum.COUNTRY_NONE)
		{
			int notThisCountryNum = Singleton<UserDataManager>.Instance.troopDataManager.GetNotThisCountryNum(mActivityPro.tCountryNeed);
			if (notThisCountryNum > 0)
				return Errcode.ERR_ACTIVIYT_CAN_NOT_ENTER;
		}

		return Errcode.PROC_CLIENT_SUCCESS;
	}
}

public class ActivityAdvanceShowData : ActivityShowData
{
	public Dictionary<int, ActivityAdvanceEliteShowData> mActivityAdvanceEliteShowData = new Dictionary<int, ActivityAdvanceEliteShowData>();
}

public class ActivityAdvanceEliteShowData
{
	public int tActivityId;
	public ActivityAdvanceElitePro mActivityAdvanceElitePro;
	public int tAdvanceId;

	/// <summary>
	/// Example: tCrossMaxNum 5 with a matching tAtkNum of 2 gives 3; with no matching advance entry
	/// it gives the full 5.
	/// </summary>
	public int GetRemainCrossNum()
	{
		foreach(var temp in Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityAdvanceDataList)
		{
			if (temp.tAdvanceId == tAdvanceId && temp.tAdvanceEliteId == mActivityAdvanceElitePro.tId)
			{
				return mActivityAdvanceElitePro.tCrossMaxNum - temp.tAtkNum;
			}
		}

		return mActivityAdvanceElitePro.tCrossMaxNum;
	}
}

public class ActivityDevilShowData : ActivityShowData
{
	public ActivityDevilData mActivityDevilData;
	public ActivityDevilPro mActivityDevilPro;
	public int mActivityId;

	public int GetLv()
	{
		return mActivityDevilPro.tLv;
	}

	public int GetSumHp()
	{
		return mActivityDevilPro.mElitePro.GetAllHp();
	}

	/// <summary>
	/// A won level reports 0 whatever hp is stored; otherwise it is the sum over all seats.
	/// </summary>
	public int GetRemainHp()
	{
		if (mActivityDevilData.tAtkIsWin == 1)
			return 0;

		int hp = 0;
		foreach (var temp in mActivityDevilData.mHeroHp)
		{
			hp += temp;
		}

		return hp;
	}

	/// <summary>
	/// Base checks come first; a won level then blocks entry. Relies on mActivityDevilData, which
	/// CreateDevilShowData always sets.
	/// </summary>
	public override Errcode IsCanEnter()
	{
		Errcode enterErr = base.IsCanEnter();
		if (enterErr != Errcode.PROC_CLIENT_SUCCESS)
			return enterErr;

		if (mActivityDevilData.tAtkIsWin == 1)
			return Errcode.ERR_DEVIL_FINISH_ALREADY;

		return enterErr;
	}
}
