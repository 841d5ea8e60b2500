/*
 * Defines table row types for colors, rewards and reward rules, and the hero row that builds
 * combat stats. HeroPro's GetAdditionData overloads combine leadership, ranker base stats and
 * growth rates in thousandths into attack, defense and hp, optionally adding star bonuses and
 * per-level leadership. Several members look up linked rows in the download data singleton:
 * ranker, star, next color tier and background color. Display helpers map color tier and country
 * to sprite or label strings, and HeroSpeakAudioName cycles through speak clips on successive
 * reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonColorTypePro
{
	public CommonColorTypeEnum tCommonColorTypeEnum;
	public string tName;
	public string tRGBColor;
	public string tBgSpriteName;
	public string tBgSpriteName2;
}

/// <summary>
/// Refers to goods by table type, id and count, without a resolved card.
/// </summary>
public class RewardGoodsBasePro
{
	public TableType    mTableType; 
	public int mGoodsId;  
	public int mNum;
}

/// <summary>
/// Pairs an amount with the rewarded card; both constructors leave tStarLv at 0.
/// </summary>
public class RewardGoodPro
{
	public int mRewardNum;
	public ICard mCard;
	public int tStarLv;

	public RewardGoodPro()
	{
	}

	public RewardGoodPro(int num, ICard mCard)
	{
		this.mRewardNum = num;
		this.mCard = mCard;
	}
}

/// <summary>
/// One weighted entry of a one-to-one rule; tRate is carried as read and not interpreted here.
/// </summary>
public class RuleOneToOneReward
{
	public RewardGoodPro mRewardGoodPro;
	public int tRate;
}

public class RuleOneToOnePro {
	public int tId;
	public List<RuleOneToOneReward> mRuleOneToOneRewardList = new List<RuleOneToOneReward>();
}

public class RuleMuliToOnePro {
	public int tId;
	public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();
}

public class RuleRewardPro {
	public int tId;
	public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();

};

/// <summary>
/// Implements ICard for heroes; mRankerPro is loaded from the ranker table on the first
/// GetAdditionData call if it is still null.
/// </summary>
public class HeroPro : ICard {
	public int tId;
	public CountryTypeEnum tCountryID;
	public string tName;
	public string tImgName;
	public string tCountryName;
	public int tSkillId;
	public int tRankerId;
	public int tLeader;
	public int tAtk;
	public int tHp;
	public int tDefend;
	public int tAtkSort;
	public HeroColorTypeEnum tColorType;
	public HeroColorPro mHeroColorPro;
	public string tColorTypeImg;
	public int tCostOffer;
	public int tIsCanBuy;
	public int tHeadPixelX;
	public int tHeadPixelY;
	public SexType tSex;
	public RankerPro mRankerPro;
	public string tColorAddStr;
	public int tColorAdd;
	public SkillPro mSkillPro;
	public int tHeroSpeakProId;
	public HeroSpeakPro mHeroSpeakPro;
	public int tLvIncRankerNum;
	
	public int tHitRate;
	public int tCritRate;
	public int tAvoidRate;
	public int tSkillCritRate;
	public int tMinHurt;
	public int tBlockRateRate;
	public int tTurnAtkRate;
	
	public int tNextProId;
	public int tBeforeProId;
	
	public int tMaxLv;
	public int tMinLv;        
	public int tIsCanTurn;
	public int tHeroNameProId;
	public HeroNamePro mHeroNamePro;

	public int tSaleNum;

	public string tHeroDesc;

	public CountryPro mCountryPro;

	public List<SkillInfo> skillInfoList = new List<SkillInfo>();

	/// <summary>
	/// Index of the next speak clip for HeroSpeakAudioName, kept per instance between reads.
	/// </summary>
	private int sort;

	/// <summary>
	/// Base chip count from tSaleNum plus the star row's bonus, so 10 and 5 give 15; a null star
	/// row adds nothing.
	/// </summary>
	public int GetSaleRewardChip(OfficerStarPro officerStarPro)
	{
		int result = tSaleNum;
		if(null != officerStarPro)
		{
			result += officerStarPro.tSaleAddChip;
		}
		return result;
	}

	/// <summary>
	/// Scans all hero rows for the first with the same hero name id and a color enum value one
	/// above this hero's, returning null when none matches. Every row needs mHeroNamePro set, since
	/// each candidate's is dereferenced, and a new list is built on each read.
	/// </summary>
	public HeroPro GetNextLevel
	{
		get
		{
			List<HeroPro> list = new List<HeroPro>(Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList.Values);
			return list.Find(delegate(HeroPro a) {
				return (a.mHeroNamePro.tId == mHeroNamePro.tId) && (a.tColorType == (tColorType+1));
			});
		}
	}

	/// <summary>
	/// Base stats without level or star: each stat is leader times ranker stat times own growth,
	/// both in thousandths, so leader 1000, ranker atk 2000 and tAtk 1500 give about 3000 after
	/// truncation. Rates are stored in tenths and truncated, so 955 becomes 95.
	/// </summary>
	public AdditionData GetAdditionData()
	{
		if (this.mRankerPro == null)
		{
			this.mRankerPro = Singleton<UserDataManager>.Instance.downLoadDataManager.rankerProList[tRankerId];
		}
		return new AdditionData
		{
			leader = this.tLeader,
			atkGrowUp = this.tAtk,
			defendGrowUp = this.tDefend,
			hpGrowUp = this.tHp,
			atk = (int)(tLeader * mRankerPro.tAtk * 0.001f * tAtk * 0.001f),
			defend = (int)(tLeader * mRankerPro.tDefend * 0.001f * tDefend * 0.001f),
			hp = (int)(tLeader * mRankerPro.tHp * 0.001f * tHp * 0.001f),
			atkSort = tAtkSort,
			hitRate = (int)(tHitRate * 0.1f),
			critRate = (int)(tCritRate * 0.1f),
			avoidRate = (int)(tAvoidRate * 0.1f),
			skillCritRate = (int)(tSkillCritRate * 0.1f),
			minHurt = tMinHurt,
			blockRateRate = (int)(tBlockRateRate * 0.1f),
			turnAtkRate = (int)(tTurnAtkRate * 0.1f)
		};
	}

	/// <summary>
	/// Adds (lv-1) leadership steps and the star row's growth bonuses before the same formula.
	/// Example: tLeader 1000, tLvIncRankerNum 20 and lv 5 give leader 1080; a star atk bonus of 100
	/// on tAtk 1500 with ranker atk 2000 gives about 3456 before truncation. A star id missing from
	/// the table adds no bonus.
	/// </summary>
	public AdditionData GetAdditionData(int lv, int star) {
		if (this.mRankerPro == null) {
			this.mRankerPro = Singleton<UserDataManager>.Instance.downLoadDataManager.rankerProList[this.tRankerId];
		}
		OfficerStarPro tOfficerStarPro = null;
		if (Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList.ContainsKey (star))
		{
			tOfficerStarPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList [star];
		}
		AdditionData data = new AdditionData();
		data.leader = tLeader + (lv-1)*tLvIncRankerNum;
		data.atkGrowUp = tAtk + (tOfficerStarPro == null ? 0 : tOfficerStarPro.tAtkIncRate);
		data.defendGrowUp = tDefend + (tOfficerStarPro == null ? 0 : tOfficerStarPro.tDefendIncRate);
		data.hpGrowUp = tHp + (tOfficerStarPro == null ? 0 : tOfficerStarPro.tHpIncRate);
		data.atk = (int)(data.leader * mRankerPro.tAtk * 0.001f * data.atkGrowUp * 0.001f);
		data.defend = (int)(data.leader * mRankerPro.tDefend * 0.001f * data.defendGrowUp * 0.001f);
		data.hp = (int)(data.leader * mRankerPro.tHp * 0.001f * data.hpGrowUp * 0.001f);
		data.atkSort = tAtkSort;
		data.hitRate = (int)(tHitRate * 0.1f);
		data.critRate = (int)(tCritRate * 0.1f);
		data.avoidRate = (int)(tAvoidRate * 0.1f);
		data.skillCritRate = (int)(tSkillCritRate * 0.1f);
		data.minHurt = tMinHurt;
		data.blockRateRate = (int)(tBlockRateRate * 0.1f);
		data.turnAtkRate = (int)(tTurnAtkRate * 0.1f);
		return data;
	}
	
	public AdditionData GetAdditionData(int star)
	{
		if (this.mRankerPro == null) {
			this.mRankerPro = Singleton<UserDataManager>.Instance.downLoadDataManager.rankerProList[this.tRankerId];
		}
		OfficerStarPro tOfficerStarPro = null;
		if (Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList.ContainsKey (star))
		{
			tOfficerStarPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList [star];
		}
		AdditionData data = new AdditionData();
		data.atkGrowUp = tAtk + (tOfficerStarPro == null ? 0 : tOfficerStarPro.tAtkIncRate);
		data.hpGrowUp = tHp + (tOfficerStarPro == null ? 0 : tOfficerStarPro.tHpIncRate);
		data.defendGrowUp = tDefend + (tOfficerStarPro == null ? 0 : tOfficerStarPro.tDefendIncRate);
		// Leadership comes from tMinLv rather than a caller level; tMinLv 1 leaves tLeader
		// unchanged.
		data.leader = tLeader + (tMinLv-1)*tLvIncRankerNum;
		data.atk = (int)(data.leader * mRankerPro.tAtk * 0.001f * data.atkGrowUp * 0.001f);
		data.defend = (int)(data.leader * mRankerPro.tDefend * 0.001f * data.defendGrowUp * 0.001f);
		data.hp = (int)(data.leader * mRankerPro.tHp * 0.001f * data.hpGrowUp * 0.001f);
		data.atkSort = tAtkSort;
		data.hitRate = (int)(tHitRate * 0.1f);
		data.critRate = (int)(tCritRate * 0.1f);
		data.avoidRate = (int)(tAvoidRate * 0.1f);
		data.skillCritRate = (int)(tSkillCritRate * 0.1f);
		data.minHurt = tMinHurt;
		data.blockRateRate = (int)(tBlockRateRate * 0.1f);
		data.turnAtkRate = (int)(tTurnAtkRate * 0.1f);
		return data;
	}

	/// <summary>
	/// Label suffix for the plus tiers of green, blue and purple; every other tier gives an empty
	/// string.
	/// </summary>
	public string JiaJi
	{
		get{
			switch(tColorType)
			{
			case HeroColorTypeEnum.HERO_COLOR_GREEN_1:
				return "lv+1";
			case HeroColorTypeEnum.HERO_COLOR_BLUE_1:
				return "lan+1";
			case HeroColorTypeEnum.HERO_COLOR_BLUE_2:
				return "lan+2";
			case HeroColorTypeEnum.HERO_COLOR_PURPLE_1:
				return "zi+1";
			case HeroColorTypeEnum.HERO_COLOR_PURPLE_2:
				return "zi+2";
			case HeroColorTypeEnum.HERO_COLOR_PURPLE_3:
				return "zi+3";
			default:
				return string.Empty;
			}
		}
	}

	/// <summary>
	/// Frame image name per color family: plus tiers share their base color's frame, and unlisted
	/// values give an empty string.
	/// </summary>
	public string HeroBorderImg
	{
		get
		{
			switch(tColorType)
			{
			case HeroColorTypeEnum.HERO_COLOR_GRAY:
				return "1";
			case HeroColorTypeEnum.HERO_COLOR_GREEN:
			case HeroColorTypeEnum.HERO_COLOR_GREEN_1:
				return "2";
			case HeroColorTypeEnum.HERO_COLOR_BLUE:
			case HeroColorTypeEnum.HERO_COLOR_BLUE_1:
			case HeroColorTypeEnum.HERO_COLOR_BLUE_2:
				return "3";
			case HeroColorTypeEnum.HERO_COLOR_PURPLE:
			case HeroColorTypeEnum.HERO_COLOR_PURPLE_1:
			case HeroColorTypeEnum.HERO_COLOR_PURPLE_2:
			case HeroColorTypeEnum.HERO_COLOR_PURPLE_3:
				return "4";
			case HeroColorTypeEnum.HERO_COLOR_GOLD:
				return "5";
			default:
				return string.Empty;
			}
		}
	}

	/// <summary>
	/// tNextProId 0 means no successor; any other id must exist in the hero table.
	/// </summary>
	public HeroPro GetNextPro()
	{
		if (tNextProId != 0)
		{
			return Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList[tNextProId];
		}
		return null;
	}
	
	/// <summary>
	/// Needs mHeroColorPro linked; the color comes from its common color row.
	/// </summary>
	public string GetColorRGB() {
		return mHeroColorPro.mCommonColorTypePro.tRGBColor;
	}

	public CommonColorTypePro GetCommonColor() {
		return mHeroColorPro.mCommonColorTypePro;
	}

	/// <summary>
	/// Both ranker properties need mRankerPro already set, for instance by an earlier
	/// GetAdditionData call.
	/// </summary>
	public string RankerTypeName
	{
		get{ return mRankerPro.tIcon;}
	}

	public int RankerType
	{
		get{ return (int)mRankerPro.tRankerType;}
	}
	
	/// <summary>
	/// Maps the country to a lowercase key; unknown values are logged and fall back to the qun key.
	/// </summary>
	public string CountryName {
		get {
			switch (tCountryID) {
			case CountryTypeEnum.COUNTRY_TYPE_SHU:
				return "shu";
			case CountryTypeEnum.COUNTRY_TYPE_WEI:
				return "wei";
			case CountryTypeEnum.COUNTRY_TYPE_WU:
				return "wu";
			case CountryTypeEnum.COUNTRY_TYPE_QUN:
				return "qun";
			default:
				Debuger.LogError("CountryName err, enum = "+tCountryID);
				return "qun";
			}			
		}
	}

	/// <summary>
	/// Looks up the sprite for the passed color tier, not this hero's own tColorType.
	/// </summary>
	public string GetBackgroundSpriteName(HeroColorTypeEnum colorTypeId)
	{
		return Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroColorProList[colorTypeId].mCommonColorTypePro.tBgSpriteName;
	}
	
	/// <summary>
	/// Returns speak clips in rotation: with three names, successive reads use indexes 0, 1, 2, 0
	/// and so on. A hero with no speak row gets an empty string.
	/// </summary>
	public string HeroSpeakAudioName
	{
		get
		{
			if(null == mHeroSpeakPro)
			{
				return string.Empty;
			}
			// Falls back to index 0 when sort is at or past the clip count.
			int tIndex = sort >= mHeroSpeakPro.heroSpeakNameList.Count ? 0 : sort;
			// Net effect: sort moves up by one and wraps to 0 once it reaches the count, because
			// the assignment overwrites the trailing post-increment.
			sort = ++sort >= mHeroSpeakPro.heroSpeakNameList.Count ? 0 : sort++;
			return mHeroSpeakPro.heroSpeakNameList[tIndex];
		}
	}

	public TableType GetTableType()
	{
		return TableType.TABLE_TYPE_HERO;
	}

	public int GetId()
	{
		return tId;
	}
	
	public string GetName()
	{
		return tName;
	}
	
	public string GetImg()
	{
		return tImgName;
	}
	
	public string GetDesc()
	{
		// Returns fixed placeholder text rather than a per-hero description.
		return "还没有配置描述";
	}
	
	public int GetNum()
	{
		return 1;
	}
}
