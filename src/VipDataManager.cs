/*
 * Works out VIP progress from the player's VIP level and paid-gold attributes and the downloaded
 * per-level table, mainly how much more gold the next level needs.
 */
using System.Collections.Generic;
public class VipDataManager
{
	public VipDataManager()
	{
		
	}
	
	public List<VipLvPro> GetVipLvPro()
	{
		// Copies the table's values into a new list, so callers can change the list without
		// changing the shared dictionary.
		List<VipLvPro> list = new List<VipLvPro>();
		Dictionary<int,VipLvPro> vipLvList =   Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList;
		foreach(VipLvPro pro in vipLvList.Values)
		{
			list.Add(pro);	
		}
		return list;
	}
	
	
	public int GetNextLvNeedGold()
	{
		int needGold = GetNextLvSumGold() - GetPayGold();
		// A player who has paid past the target gets 0 rather than a negative number; e.g. a
		// target of 500 with 650 paid gives -150, which becomes 0.
		if(needGold < 0)
		{
			needGold = 0;
		}
		return needGold;
	}

	public int GetNextLvSumGold()
	{
		VipLvPro vipProSum = null;
		
		int lv = GetVipLv() + 1;
		
		// With no row for the next level, the current level's total is used instead; with no row
		// for that either, the result is 0.
		if(!Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList.ContainsKey(lv))
		{
			lv = GetVipLv();
		}
		
		if(!Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList.ContainsKey(lv))
		{
			return 0;
		}
		
		vipProSum = Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList[lv];
		return vipProSum.tNeedGold;
	}
	
	public int GetVipLv()
	{
		return Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
	}
	
	
	public int GetPayGold()
	{
		return Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_GOLD);
	}
	
	
}
