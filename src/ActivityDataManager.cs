/*
 * Keeps the client's activity state, filled from server messages read off a BinaryReader, and
 * turns it into the list the activity screen shows. Each Init method clears its collection and
 * passes the same reader to the matching Change method, which adds or updates entries by id, so a
 * later Change message patches state without dropping the other entries. Every reader method must
 * read fields in exactly the order the server writes them, because values are taken one after
 * another from the stream. GetActivityShowData joins this state with the downloaded config tables
 * in downLoadDataManager, and can create default devil and treasure entries here when the server
 * has sent none.
 */
using System.Collections.Generic;
using System.IO;

public class ActivityDataManager
{
	/// <summary>
	/// Keyed by the config activity tId; only activities the server reported and the config knows
	/// end up here.
	/// </summary>
	public Dictionary<int, ActivityData> mActivityDataList = new Dictionary<int, ActivityData>();
	/// <summary>
	/// A list rather than a dictionary: entries are matched on the pair of advance id and elite id,
	/// both here and in GetRemainCrossNum.
	/// </summary>
	public List<ActivityAdvanceData> mActivityAdvanceDataList = new List<ActivityAdvanceData>();
	public Dictionary<int, ActivityDevilData> mActivityDevilDataList = new Dictionary<int, ActivityDevilData>();
	/// <summary>
	/// Keyed by treasure pro id; each entry's reward list only grows or has counts overwritten,
	/// never shrinks.
	/// </summary>
	public Dictionary<int, ActivityTreasureRewardData> mActivityTreasureRewardList = new Dictionary<int, ActivityTreasureRewardData>();
	/// <summary>
	/// Keyed by treasure pro id; CreateTreasureShowData hands these same objects to the screen, so
	/// later TreasureChange updates show up there.
	/// </summary>
	public Dictionary<int, ActivityTresaureData> mActivityTresaureList = new Dictionary<int, ActivityTresaureData>();
	/// <summary>
	/// Reused across messages: InitTreasureEventMsg overwrites only the parts the current event
	/// type carries, so the other sub-messages keep older values.
	/// </summary>
	public TreasureEventMsg mTreasureEventMsg = new TreasureEventMsg();

	/// <summary>
	/// ResetEneterSelect clears this and the two advance ids, but not mEnterTreasureProId.
	/// </summary>
	public int mEnterActivityId = 0;
	public int mEnterAdvanceId = 0;
	public int mEnterAdvanceEliteId = 0;
	public int mEnterTreasureProId = 0;

	public ElitePro mActivityElitePro = null;//玩家缓存 活动副本 选择了 那个精英副本,所有的活动副本 共用 一个

	/// <summary>
	/// Reads a flag first; zero ends the read there. Otherwise reads an event pro id and looks it
	/// up in the downloaded table, returning after a log when it is unknown.
	/// </summary>
	public void InitTreasureEventMsg(BinaryReader br)
	{
		mTreasureEventMsg.mIsUseSelf = br.ReadInt32();

		if ( mTreasureEventMsg.mIsUseSelf == 0 )
			return;

		int eventProId = br.ReadInt32();

		if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityTreasureEventProList.ContainsKey(eventProId))
		{
			Debuger.LogError("TreasureEventMsg eventPro not found, eventId = " + eventProId);
			return;
		}

		mTreasureEventMsg.mEventPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityTreasureEventProList[eventProId];
		// The event type decides what follows: one int for the three add, min and double types,
		// two ints (number then rate) for the two rate types, and card type, card id and count for
		// the ranker reward. Any other type reads nothing more.
		switch ( mTreasureEventMsg.mEventPro.tType)
		{
			case TreasureEventEnum.TREASURE_EVENT_SLIVER_ADD_NUM:
			case TreasureEventEnum.TREASURE_EVENT_SLIVER_MIN_NUM:
			case TreasureEventEnum.TREASURE_EVENT_SLIVER_DOUBLE_RATE:
				{
					mTreasureEventMsg.mTreasureEventAddSliverMsg.mAddSliverNum = br.ReadInt32();
				}
				break;
			case TreasureEventEnum.TREASURE_EVENT_SLIVER_ADD_RATE:
			case TreasureEventEnum.TREASURE_EVENT_SLIVER_MIN_RATE:
				{
					mTreasureEventMsg.mTreasureEventAddSliverRateMsg.mAddSliverNum = br.ReadInt32();
					mTreasureEventMsg.mTreasureEventAddSliverRateMsg.mAddSliverRate = br.ReadInt32();
				}
				break;
			case TreasureEventEnum.TREASURE_EVENT_RANKER_REWARD:
				{
					TableType cardType = (TableType)br.ReadInt32();
					int cardId = br.ReadInt32();
					int rewardNum = br.ReadInt32();

					mTreasureEventMsg.mTreasureEventRandomRewardMsg.mRewardGoodPro = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(cardType, cardId, rewardNum);
				}
				break;
			default:
				Debuger.LogError("not souport this type ");
				break;
		}
	}


	public void TreasureInit(BinaryReader br)
	{
		mActivityTresaureList.Clear();
		// Runs after the clear, so an Init message replaces every treasure entry.
		TreasureChange(br);
	}

	/// <summary>
	/// Per entry: the treasure id, then ten ints and two strings in this order. Known ids are
	/// updated in place, so show data already pointing at the object sees the new values.
	/// </summary>
	public void TreasureChange(BinaryReader br)
	{
		int num = br.ReadInt32();

		for (int i = 0; i < num; ++i){
			int treasureProId = br.ReadInt32();
			ActivityTresaureData activityTresaureData = null;
			if (!mActivityTresaureList.ContainsKey(treasureProId))
			{
				activityTresaureData = new ActivityTresaureData();
				activityTresaureData.tTreasureProId = treasureProId;

				mActivityTresaureList[activityTresaureData.tTreasureProId] = activityTresaureData;
			}
			else
				activityTresaureData = mActivityTresaureList[treasureProId];
			activityTresaureData.tTreasureSliverProId = br.ReadInt32();
			activityTresaureData.tSearchNum = br.ReadInt32();
			activityTresaureData.tDesdNum = br.ReadInt32();
			activityTresaureData.tIsGetReward = br.ReadInt32();
			activityTresaureData.tSliver = br.ReadInt32();
			activityTresaureData.tIsOpen = br.ReadInt32();
			activityTresaureData.tEventId = br.ReadInt32();
			activityTresaureData.tEventValue1 = br.ReadInt32();
			activityTresaureData.tEventValue2 = br.ReadInt32();
			activityTresaureData.tEventValue3 = br.ReadInt32();
			activityTresaureData.tValueStr1 = Singleton<PacketManager>.Instance.GetString(br);
			activityTresaureData.tValueStr2 = Singleton<PacketManager>.Instance.GetString(br);
		}
	}

	public void TreasureRewardInit(BinaryReader br)
	{
		mActivityTreasureRewardList.Clear();
		// Runs after the clear, so an Init message replaces every reward list.
		TreasureRewardChange(br);
	}

	public void TreasureRewardChange(BinaryReader br)
	{
		int num = br.ReadInt32();

		for (int i = 0; i < num; ++i)
		{
			int treasureProId = br.ReadInt32();
			TreasureRewardChangeOne(treasureProId, br);
		}
	}

	/// <summary>
	/// Rewards inside one treasure entry are matched by table type plus card id. A match has its
	/// count replaced, a new one is made through CreateRewardPro and appended, and rewards the
	/// message leaves out stay. Example: a list holding (A, 5, count 3) receiving (A, 5, 7) and (A,
	/// 6, 1) ends as (A, 5, 7) and (A, 6, 1).
	/// </summary>
	public void TreasureRewardChangeOne(int treasureProId, BinaryReader br)
	{
		ActivityTreasureRewardData rewardData = null;
		if (!mActivityTreasureRewardList.ContainsKey(treasureProId))
		{
			rewardData = new ActivityTreasureRewardData();
			rewardData.tTreasureProId = treasureProId;

			mActivityTreasureRewardList[treasureProId] = rewardData;
		}
		else
			rewardData = mActivityTreasureRewardList[treasureProId];

		int rewardNum = br.ReadInt32();
		for (int i = 0; i < rewardNum; ++i)
		{
			TableType cardType = (TableType)br.ReadInt32();
			int cardId = br.ReadInt32();
			int thisRewardNum = br.ReadInt32();

			RewardGoodPro rewardGoodPro = null;
			foreach (var temp in rewardData.mRewardGoodProList)
			{
				if (temp.mCard.GetTableType() == cardType)
				{
                    if (temp.mCard.GetId() == cardId)
                    {
                        rewardGoodPro = temp;
                        break;
                    }
				}
			}

			if (rewardGoodPro == null)
			{
				rewardGoodPro = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(cardType, cardId, thisRewardNum);
				rewardData.mRewardGoodProList.Add(rewardGoodPro);
			}

			// Runs for both found and new rewards, so an existing one takes the count from this
			// message.
			rewardGoodPro.mRewardNum = thisRewardNum;
		}
	}

	public void ResetEneterSelect()
	{
		mEnterActivityId = 0;
		mEnterAdvanceId = 0;
		mEnterAdvanceEliteId = 0;
	}

	/// <summary>
	/// Refreshes the daily activity state first so tActivityTimeRefresh is current, then formats
	/// what GetFitureSyn returns for it as HH:mm:ss.
	/// </summary>
	public string GetActivityOverCountDown()
	{
		Singleton<UserDataManager>.Instance.mDailyRefreshManager.ActivityRefresh();

		int overTime = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mDailyRefreshManager.tActivityTimeRefresh);

		return TimeManager.GetTimeString(overTime, "HH:mm:ss");
	}
	
	/// <summary>
	/// Ids missing from mActivityProList are logged and skipped, so mActivityDataList can hold
	/// fewer entries than the message count.
	/// </summary>
	public void InitActivityData(BinaryReader br)
	{
		mActivityDataList.Clear();

		int num = br.ReadInt32();

		for (int i = 0; i < num; ++i)
		{
			int activityId = br.ReadInt32();
			if (Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityProList.ContainsKey(activityId))
			{
				ActivityData activityData = new ActivityData();

				activityData.mActivityPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityProList[activityId];

				mActivityDataList[activityData.mActivityPro.tId] = activityData;				
			}
			else
			{
				Debuger.LogError("ActivityDataManager activityPro not found, id = " + activityId);
			}
		}
	}

	
	public void InitActivityAdvanceData(BinaryReader br)
	{
		mActivityAdvanceDataList.Clear();

		ChangeActivityAdvanceData(br);
	}

	/// <summary>
	/// Three ints per entry: advance id, elite id, attack count. An existing pair is found by
	/// linear search and its count replaced; a new pair is appended.
	/// </summary>
	public void ChangeActivityAdvanceData(BinaryReader br)
	{
		int num = br.ReadInt32();

		for (int i = 0; i < num; ++i)
		{
			ActivityAdvanceData activityAdvanceData = null;
			int tActivityAdvanceId = br.ReadInt32();
			int tActivityAdvanceEliteId = br.ReadInt32();
			int atkNum = br.ReadInt32();

			foreach(var temp in mActivityAdvanceDataList)
			{
				if (temp.tAdvanceId == tActivityAdvanceId && temp.tAdvanceEliteId == tActivityAdvanceEliteId)
				{
					activityAdvanceData = temp;
					break;
				}
			}

			if (activityAdvanceData == null)
			{
				activityAdvanceData = new ActivityAdvanceData();
				mActivityAdvanceDataList.Add(activityAdvanceData);
			}

			activityAdvanceData.tAdvanceId = tActivityAdvanceId;
			activityAdvanceData.tAdvanceEliteId = tActivityAdvanceEliteId;
			activityAdvanceData.tAtkNum = atkNum;
		}
	}

	public void DevilInit(BinaryReader br)
	{
		mActivityDevilDataList.Clear();
		DevilChange(br);

	}

	/// <summary>
	/// Per entry: devil id, win count, win flag, then exactly nine hp values written into
	/// mHeroHp[0..8], so mHeroHp must hold at least nine slots.
	/// </summary>
	public void DevilChange(BinaryReader br)
	{
		int num = br.ReadInt32();

		for (int i = 0; i < num; ++i)
		{
			ActivityDevilData activityDevilData = null;

			int tDevilId = br.ReadInt32();
			if (!mActivityDevilDataList.ContainsKey(tDevilId))
			{
				activityDevilData = new ActivityDevilData();
				activityDevilData.tDevilId = tDevilId;

				mActivityDevilDataList[tDevilId] = activityDevilData;
			}
			else
				activityDevilData = mActivityDevilDataList[tDevilId];
			activityDevilData.tAtkWinNum = br.ReadInt32();
			activityDevilData.tAtkIsWin = br.ReadInt32();

			for (int j = 0; j < 9; ++j)
				activityDevilData.mHeroHp[j] = br.ReadInt32();
		}
	}

	/// <summary>
	/// Puts a higher tSortId ahead of a lower one.
	/// </summary>
	private int SortActivityShowData(ActivityShowData p1, ActivityShowData p2)
	{
		if (p1.mActivityPro.tSortId > p2.mActivityPro.tSortId)
			return -1;
		if (p1.mActivityPro.tSortId < p2.mActivityPro.tSortId)
			return 1;

		return 0;
	}

	
	/// <summary>
	/// Refreshes daily state, builds one entry per opened activity according to its type, sorts
	/// them, then appends a placeholder with null mActivityData for each configured activity with
	/// tIsNeedShow nonzero that is not already listed. The placeholders are added after the sort,
	/// so they always follow the opened ones, and IsCanEnter reports them as not open.
	/// </summary>
	public List<ActivityShowData> GetActivityShowData()
	{
		Singleton<UserDataManager>.Instance.mDailyRefreshManager.ActivityRefresh();

		List<ActivityShowData> list = new List<ActivityShowData>();

		foreach (var temp in mActivityDataList.Values)
		{
			ActivityShowData activityShowData = null;
			switch (temp.mActivityPro.tType)
			{
				case ActivityTypeEnum.ACTIVITY_TYPE_ADVANCE:
					activityShowData = CreateAdvanceShowData(temp);
					break;
				case ActivityTypeEnum.ACTIVITY_TYPE_DEVIL:
					activityShowData = CreateDevilShowData(temp);
					break;
				case ActivityTypeEnum.ACTIVITY_TYPE_TREASURE:
					activityShowData = CreateTreasureShowData(temp);
					break;
				default:
					activityShowData = new ActivityShowData();
					activityShowData.mActivityData = temp;
					break;
			}
			// Only CreateTreasureShowData can return null, when its treasure config is missing;
			// such an activity is dropped here and, if tIsNeedShow is set, comes back below as a
			// placeholder.
			if (activityShowData != null)
			{
				// The sort and the placeholder check below both read mActivityPro, so it is copied
				// from the data here.
				activityShowData.mActivityPro = activityShowData.mActivityData.mActivityPro;
				list.Add(activityShowData);
			}
		}

		list.Sort(SortActivityShowData);

		foreach (var temp in Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityProList.Values)
		{
			if (temp.tIsNeedShow == 0)
				continue;

			bool flag = true;//true标示这个temp活动 没有开启,前端则做一个不可点击的式样

			// Linear scan of the built list for each config entry.
			foreach (var temp1 in list)
			{
                if (temp1.mActivityPro.tId == temp.tId)
                {
                    flag = false;
                    break;
                }
			}
			if(flag)
			{
				ActivityShowData activityShowData = new ActivityShowData();
				activityShowData.mActivityData = null;
				activityShowData.mActivityPro = temp;
				list.Add(activityShowData);
			}
		}

		return list;
	}

	/// <summary>
	/// Casts the activity config to ActivityChildAdvancePro and makes one elite entry per elite
	/// config of its advance, keyed by elite tId. Each carries the activity's tModuleId as its
	/// advance id, which GetRemainCrossNum pairs with the elite id to find the attack count.
	/// </summary>
	private ActivityShowData CreateAdvanceShowData(ActivityData activityData)
	{
		ActivityShowData activityShowData = new ActivityAdvanceShowData();
		activityShowData.mActivityData = activityData;

		ActivityAdvanceShowData activityAdvanceShowData = activityShowData as ActivityAdvanceShowData;
		ActivityChildAdvancePro activityChildAdvancePro = activityData.mActivityPro as ActivityChildAdvancePro;
		foreach(var temp in activityChildAdvancePro.mAdvancePro.mActivityAdvanceEliteProList.Values)
		{
			ActivityAdvanceEliteShowData tempShow = new ActivityAdvanceEliteShowData();
			tempShow.tAdvanceId = activityShowData.mActivityData.mActivityPro.tModuleId;
			tempShow.mActivityAdvanceElitePro = temp;
			tempShow.tActivityId = activityData.mActivityPro.tId;
			activityAdvanceShowData.mActivityAdvanceEliteShowData[temp.tId] = tempShow;
		}

		return activityShowData;
	}
/***************************迷宫*********************************/
	private ActivityShowData CreateDevilShowData(ActivityData activityData)
	{
		// The devil id is the activity's tModuleId. With no server entry yet, the level-1 config
		// is used and a new entry is stored with each seat's hp set from its hero's base tHp, or 0
		// for an empty seat. Otherwise the config for the next level is chosen, and hp is refilled
		// only after a loss that left no hp at all.
		ActivityShowData activityShowData = new ActivityDevilShowData();
		activityShowData.mActivityData = activityData;

		ActivityDevilShowData activityDevilShowData = activityShowData as ActivityDevilShowData;

		int tDevilId = activityShowData.mActivityData.mActivityPro.tModuleId;
		ActivityDevilData activityDevilData = null;
		if (!mActivityDevilDataList.ContainsKey(tDevilId))
		{
			activityDevilData = new ActivityDevilData();
			activityDevilData.tDevilId = tDevilId;
			// Inner key 1 is the first level, the same key space that tAtkWinNum + 1 indexes
			// below.
			activityDevilShowData.mActivityDevilPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityDevilProList[tDevilId][1];
			//初始化
			int tIndex = 0;
			// Seats map in order onto mHeroHp indexes, so the seat list must not be longer than
			// mHeroHp.
			foreach (var temp in activityDevilShowData.mActivityDevilPro.mElitePro.mSeatHeroList)
			{
				if (temp > 0)
				{
					HeroData heroData = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[temp];
					activityDevilData.mHeroHp[tIndex] = heroData.tHp;
				}
				else
					activityDevilData.mHeroHp[tIndex] = 0;

				++tIndex;
			}
			
			// Stored so later calls take the branch below instead of rebuilding the entry.
			mActivityDevilDataList[tDevilId] = activityDevilData;

		}
		else
		{
			activityDevilData = mActivityDevilDataList[tDevilId];

			//至少挑战第几层
			int nextTime = activityDevilData.tAtkWinNum + 1;
			// Example: with levels 1 to 10 configured, tAtkWinNum 3 picks level 4, while
			// tAtkWinNum 10 finds no level 11 and stays on level 10.
			if (Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityDevilProList[tDevilId].ContainsKey(nextTime))
			{
				activityDevilShowData.mActivityDevilPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityDevilProList[tDevilId][nextTime];
			}
			else
			{
				activityDevilShowData.mActivityDevilPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityDevilProList[tDevilId][activityDevilData.tAtkWinNum];
			}

			//如果是输了需要判断血量是否完全恢复了 若恢复 则已当前层开始挑战
			if (activityDevilData.tAtkIsWin == 0)
			{
				int tAllHp = 0;
				foreach (var temp in activityDevilData.mHeroHp)
				{
					tAllHp += temp;
				}

				// A total of zero or less means every seat is at zero or below, so all seats are
				// refilled from the base tHp of this level's heroes; any positive remainder is
				// kept as it is, and GetRemainHp keeps reporting it.
				if ( tAllHp <= 0)
				{
					int tIndex = 0;
					foreach (var temp in activityDevilShowData.mActivityDevilPro.mElitePro.mSeatHeroList)
					{
						if (temp > 0)
						{
							HeroData heroData = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[temp];
							activityDevilData.mHeroHp[tIndex] = heroData.tHp;
						}
						else
							activityDevilData.mHeroHp[tIndex] = 0;

						++tIndex;
					}

					mActivityDevilDataList[tDevilId] = activityDevilData;					
				}
			}
		}

		activityDevilShowData.mActivityDevilData = activityDevilData;

		return activityShowData;
	}

	/// <summary>
	/// The treasure id is the activity's tModuleId (held in tDevilId). Gathers every sliver config
	/// whose parent treasure has that id, keyed by the sliver tId, and returns null when the
	/// treasure config itself is missing. Missing server data gets an empty entry stored in
	/// mActivityTresaureList, so a later TreasureChange updates the same object the screen holds.
	/// </summary>
	private ActivityShowData CreateTreasureShowData(ActivityData activityData)
	{
		ActivityShowData activityShowData = new ActivityTreasureShowData();
		activityShowData.mActivityData = activityData;
		activityShowData.mActivityPro = activityData.mActivityPro;

		ActivityTreasureShowData activityTreasureShowData = activityShowData as ActivityTreasureShowData;

		int tDevilId = activityShowData.mActivityData.mActivityPro.tModuleId;
		var mActivityTreasureSliverProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityTreasureSliverProList;
		foreach (var temp in mActivityTreasureSliverProList.Values)
		{
			if (temp.mActivityTreasurePro.tId == tDevilId)
			{
				activityTreasureShowData.mActivityTreasureSliverProList[temp.tId] = temp;
			}
		}
		if (Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityTreasureProList.ContainsKey(tDevilId))
			activityTreasureShowData.mActivityTreasurePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityTreasureProList[tDevilId];
		else
		{
			Debuger.LogError("CreateTreasureShowData ActivityTreasurePro not found ActivityTreasurePro id = " + tDevilId );
			return null;
		}

		if (mActivityTresaureList.ContainsKey(tDevilId))
			activityTreasureShowData.mActivityTresaureData = mActivityTresaureList[tDevilId];
		else
		{
			ActivityTresaureData data = new ActivityTresaureData();
			mActivityTresaureList[tDevilId] = data;
			data.tTreasureProId = tDevilId;
			activityTreasureShowData.mActivityTresaureData = data;
		}

		return activityShowData;
	}
}
