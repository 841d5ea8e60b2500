/*
 * Star row for officers with growth bonuses, experience to advance, color and a sale chip bonus,
 * plus static helpers converting between star level and cumulative experience.
 */
using UnityEngine;

public class OfficerStarPro
{
	public int tId;
	public int tAtkIncRate;
	public int tHpIncRate;
	public int tDefendIncRate;
	public int tUplvNeedExp;
	public CommonColorTypePro mCommonColorTypePro;

	public int tSaleAddChip;

	/// <summary>
	/// Finds the banneret unlocked at the next star (tId+1), preferring the lowest id when several
	/// match; null when none does.
	/// </summary>
	public BanneretPro tBanneret
	{
		get
		{
			BanneretPro empty = null;
			foreach(var item in Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList)
			{
				if(item.Value.tUnlockStartNum == (tId + 1))
				{
					if(null == empty)
					{
						empty = item.Value;
					}
					else if(item.Key < empty.tId)
					{
						empty = item.Value;
					}
				}
			}
			return empty;
		}
	}

	/// <summary>
	/// Sums tUplvNeedExp over stars 1 to lv; lv 0 or below gives 0, and each of those star ids must
	/// exist.
	/// </summary>
	public static int GetAllExperience(int lv)
	{  
		int num = 0;
		for (int i = lv; i >= 1; i--)
		{
			num += Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[i].tUplvNeedExp;
		}
		return num;
	}
	
	/// <summary>
	/// Returns the level before the first whose cumulative total exceeds experience: with costs 100
	/// and 200 the totals are 0, 100, 300, so 150 returns 1. Experience past every total returns
	/// the table count, and negative experience returns -1.
	/// </summary>
	public static int ReturnLv(int experience)
	{
		int num = 0;
		for (; num <= Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList.Count; num++)
		{
			if (experience < GetAllExperience(num))
			{
				return num - 1;
			}
		}
		return num - 1;
	}
}
