/*
 * Keeps the client's view of a plunder match: opponent details, silver and exploit amounts, and
 * the last battle result. Packet readers fill these fields from a BinaryReader in the server's
 * field order. IsCanRefreshEnemy gates a new match on attack count, silver and cooldown, opening a
 * prompt on each failure, and the cost helpers read prices from the download data's integer table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class PlunderDataManager {
	public string mEnemyNickName;  // badGuy
	public int mEnemyUserLv;       // enemyLv
	public int mEnemyScore;        // score
	public BanneretPro mBanneretPro;
	public int mRobSliver;
	public int mRewardSliver;
	public int mRobForage;
	public int mRewardForage;
	public int mRobExploit;
	public int mRewardExploit;

	public PlunderBattleOverMsg mPlunderBattleOverMsg = new PlunderBattleOverMsg();
	/// <summary>
	/// Reads the four result integers in fixed order: win flag, silver, score, exploit.
	/// </summary>
	public void PlunderBattleOverMsgInit(BinaryReader br)
	{
		mPlunderBattleOverMsg.mIsWin = br.ReadInt32();      // isWin
		mPlunderBattleOverMsg.mIncSliver = br.ReadInt32();  // adSliverPreRound
		mPlunderBattleOverMsg.mIncScore = br.ReadInt32();   // adSocre
		mPlunderBattleOverMsg.mIncExploit = br.ReadInt32(); // adExploit
	}

	/// <summary>
	/// Collects the hero data of every occupied enemy seat and skips empty ones.
	/// </summary>
	public List<HeroData> EnemyHeroList()
	{
		List<HeroData> heroDataList = new List<HeroData> ();
		foreach(var item in Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList.Values)
		{
			if(null != item.mHeroData)
			{
				heroDataList.Add(item.mHeroData);
			}
		}
		return heroDataList;
	}

	/// <summary>
	/// Reads must follow the packet order: name, level, score, banneret id, then rob and reward
	/// silver and exploit.
	/// </summary>
	public void InitPlunderData(BinaryReader br)
	{
		mEnemyNickName = Singleton<PacketManager>.Instance.GetString(br);

		mEnemyUserLv = br.ReadInt32();
		mEnemyScore = br.ReadInt32();
		int tBanneretProId = br.ReadInt32();
		if(Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList.ContainsKey(tBanneretProId))
		{
			mBanneretPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList[tBanneretProId];
		}
		else
		{
			// An unknown banneret id is only logged, keeping any earlier mBanneretPro, and the
			// remaining fields are still read so the stream stays aligned.
			Debuger.LogError("InitPlunderData banneretPro not found, proId = "+tBanneretProId);
		}
		
		mRobSliver = br.ReadInt32();
		mRewardSliver = br.ReadInt32();
		mRobExploit = br.ReadInt32();
		mRewardExploit = br.ReadInt32();
	}

	/// <summary>
	/// Determines whether this instance is can refresh enemy.
	/// </summary>
	/// <returns><c>true</c> if this instance is can refresh enemy the specified isNeedShowErr; otherwise, <c>false</c>.</returns>
	/// <param name="isNeedShowErr">Is need show error.</param>
	public Errcode IsCanRefreshEnemy(ref bool isNeedShowErr)
	{
		// Checks attack count, then silver, then cooldown, returning the first failure's error; on
		// success isNeedShowErr keeps the caller's value.
		Errcode ret = Errcode.PROC_CLIENT_SUCCESS;
		UserAttr userAttr = Singleton<UserDataManager>.Instance.mUserAttr;
		// 次数判断
		if(userAttr.GetAttr(AttrType.ATTR_PLUNDER_ATK_NUM) <= 0)
		{
			// Each failing branch clears isNeedShowErr because it already shows its own prompt,
			// here offering to buy attempts at the GetBuyAtkNumCostGold price.
			isNeedShowErr = false;
			int tGoldNum = GetBuyAtkNumCostGold();
			string tDesc = "是否花{0:D}元宝购买掠夺挑战次数？";
			tDesc = string.Format(tDesc, tGoldNum);
			GlobalModule.Instance.ShowTips(tDesc, Singleton<SendPacket>.Instance.PLUNDER_BUY_ATK_NUM);
			return Errcode.ERR_PLUNDER_ATK_NUM_NOT_ENOUGH;
		}
		
		// 银钱不够
		int tMatchAtkNumMatchPrice = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_MATCH_COST_SLIVER);  // 匹配攻击令数每升一级增加的银钱
		// Same formula as GetRefreshEnemyCost: level 20 at 50 per level needs 1000 silver.
		int tMatchNeedSliver = userAttr.GetAttr(AttrType.ATTR_LV) * tMatchAtkNumMatchPrice;
		if(userAttr.GetAttr(AttrType.ATTR_SILVER) < tMatchNeedSliver)
		{
			isNeedShowErr = false;
			UserAttrPro tCard = new UserAttrPro();
			tCard.tId = AttrType.ATTR_SILVER;
			GlobalModule.Instance.IsRequestEnough(tCard, tMatchNeedSliver);
			return Errcode.ERR_USER_SLIVER_NOT_ENOUGH;
		}
		
		// cd
		int tCurTime = TimeManager.GetEpochSyn();
		// Holds the cooldown end in the same epoch units as GetEpochSyn; attacking is blocked
		// while the current time is earlier.
		int tCdKey = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PLUNDER_ATK_CD);
		if(tCurTime < tCdKey)
		{
			isNeedShowErr = false;
			int tGoldNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_ATK_CLEAR_COST_GOLD);
			string tDesc = "是否花{0:D}元宝清除掠夺的攻击cd？";
			tDesc = string.Format(tDesc, tGoldNum);
			GlobalModule.Instance.ShowTips(tDesc, Singleton<SendPacket>.Instance.PLUNDER_CLEAR_ATK_CD);
			return Errcode.ERR_PLUNDER_ATK_CD_NOT_REACH;
		}
		
		return ret;
	}

	/// <summary>
	/// Gets the buy atk number cost gold.
	/// </summary>
	/// <returns>The buy atk number cost gold.</returns>
	public int GetBuyAtkNumCostGold()
	{
		// Price rises with attempts already bought: 2 bought at a unit price of 10 makes the next
		// cost (2+1)*10 = 30 gold.
		UserAttr userAttr = Singleton<UserDataManager>.Instance.mUserAttr;
		int tHasAtkNum = userAttr.GetAttr(AttrType.ATTR_PLUNDER_HAS_ATK_NUM);
		int tCostMoney = (tHasAtkNum+1) * Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_ATK_NUM_PRICE);
		return tCostMoney;
	}

	public int GetRefreshEnemyCost()
	{
		// The level times per-level silver price that IsCanRefreshEnemy checks against.
		int tLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
		return tLv*Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_MATCH_COST_SLIVER);
	}
}
