/*
 * Client-side daily reset. tDailyTimeRefresh / tActivityTimeRefresh hold the next midnight (local
 * day of the synced server clock). The first call only sets that time; a call after it has passed
 * zeroes the per-day counters the screens read (daily attributes, daily shop buys, elite attempts
 * per stage, gold exchanges, the main city's gains, the sign-in flag; for activities the advance
 * attempts and the devil entries) and sets the next midnight.
 */
using System;
using System.Collections.Generic;

public class DailyRefreshManager
{
	public int tDailyTimeRefresh = 0;
	public int tActivityTimeRefresh = 0;

	private static readonly AttrType[] DailyAttrs = new AttrType[]
	{
		AttrType.ATTR_MUSCLE_BUY_NUM,
		AttrType.ATTR_IS_GET_SIGN_IN_REWARD,
		AttrType.ATTR_DAILY_GATE_WIN_NUM,
		AttrType.ATTR_DAILY_ELITE_WIN_NUM,
		AttrType.ATTR_DAILY_ARENA_ATK_NUM,
		AttrType.ATTR_DAILY_PLUNDER_ATK_NUM,
		AttrType.ATTR_DAILY_BUILD_LV_UP_NUM,
		AttrType.ATTR_DAILY_EQUIP_LV_UP_NUM,
		AttrType.ATTR_DAILY_ITEM_BOX_USE_NUM,
		AttrType.ATTR_DAILY_ACTIVITY_JOIN_NUM,
	};

	/// <summary>
	/// 同步时间的下一个零点
	/// </summary>
	public static int GetNextDayTime()
	{
		DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		DateTime now = epoch.AddSeconds(TimeManager.GetEpochSyn()).ToLocalTime();
		DateTime next = now.Date.AddDays(1);
		return (int)(next.ToUniversalTime() - epoch).TotalSeconds;
	}

	public void DaiyRefresh()
	{
		if (tDailyTimeRefresh != 0 && TimeManager.GetFitureSyn(tDailyTimeRefresh) <= 0)
		{
			UserDataManager userDataManager = Singleton<UserDataManager>.Instance;

			foreach (AttrType attrType in DailyAttrs)
			{
				userDataManager.mUserAttr.SetAttr(attrType, 0);
			}

			Dictionary<int, ShopPro> shopProList = userDataManager.downLoadDataManager.mShopProList;
			foreach (ShopData shopData in userDataManager.mShopDataManager.mShopDataList.Values)
			{
				if (shopProList.ContainsKey(shopData.tShopId) && shopProList[shopData.tShopId].tLimitType == ShopLimitType.SHOP_LIMIT_TYPE_DAILY)
				{
					shopData.tNum = 0;
				}
			}

			foreach (EliteData eliteData in userDataManager.mEliteDataManager.mEliteDataList.Values)
			{
				eliteData.tAtkNum = 0;
				eliteData.tGoldAtkNum = 0;
			}

			foreach (GoldExchangeData data in userDataManager.mGoldExchangeDataManager.mGoldExchangeDataDic.Values)
			{
				data.tBuyNum = 0;
			}

			FloorData mainCity = userDataManager.mFloorDataManager.GetFloorDataByBuildProId(BuildProIdEnum.BUILD_PRO_MAIN_CITY);
			if (mainCity != null)
			{
				mainCity.tNum = 0;
			}

			Debuger.Log("DaiyRefresh, refreshTime = " + tDailyTimeRefresh);
		}

		if (TimeManager.GetFitureSyn(tDailyTimeRefresh) <= 0)
		{
			tDailyTimeRefresh = GetNextDayTime();
		}
	}

	public void ActivityRefresh()
	{
		if (tActivityTimeRefresh != 0 && TimeManager.GetFitureSyn(tActivityTimeRefresh) <= 0)
		{
			ActivityDataManager activityDataManager = Singleton<UserDataManager>.Instance.mActivityDataManager;
			foreach (ActivityAdvanceData data in activityDataManager.mActivityAdvanceDataList)
			{
				data.tAtkNum = 0;
			}
			activityDataManager.mActivityDevilDataList.Clear();

			Debuger.Log("ActivityRefresh, refreshTime = " + tActivityTimeRefresh);
		}

		if (TimeManager.GetFitureSyn(tActivityTimeRefresh) <= 0)
		{
			tActivityTimeRefresh = GetNextDayTime();
		}
	}
}
