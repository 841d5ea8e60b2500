/*
 * Holds heroes read from server binary data and computes their derived stats. HeroData keeps the
 * raw server fields and links to table rows (HeroPro, RankerPro, OfficerStarPro). For ordinary
 * heroes, attack, defence and HP come from those rows, the hero's level and leader value. For gate
 * heroes (HERO_DATA_TYPE_GATE) they come from the raw server fields. HeroDataManager parses hero
 * lists into a player or an enemy dictionary keyed by hero id, updating existing HeroData objects
 * in place. Sorting through CompareTo depends on StaticHeroSort, which SetSort fills.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;


/// <summary>
/// One hero as sent by the server. The t-prefixed fields come from the stream; the m-prefixed
/// fields and heroPro are table rows and runtime links resolved in HeroAddOne.
/// </summary>
public class HeroData : ICard , IComparable<HeroData>
{  // 当前有哪些武将
	// 0x01
	public int tHeroId; // 领主ID
	
	// 0x02
	public int tHeroProId; // 领主原型ID
	
	// 0x03
	public int tLv; // 当前等级
	
	// 0x04
	public int tSkillId; // 技能Id

	/// <summary>
	/// Skill slots for this hero, filled from the same stream through InitHeroSkillData while the
	/// hero is parsed.
	/// </summary>
	public HeroSkillDataManager mHeroSkillDataManager = new HeroSkillDataManager();
	
	// 0x05
	public int tRankerId; // RankerId
	
	// 0x06
	public int tLeader; // 基础统率
	
	// 0x07
	public int tAtk; // 基础攻击

	// 0x08
	public int tDefend; // 基础防御
	
	// 0x09
	public int tHp; // 基础血量
	
	// 0x0a
	public int tAtkSort; // 基础出手速度

	// start 新加的影响技能的属性
	public int tHitRate;
	
	public int tCritRate;
	
	public int tAvoidRate;
	
	public int tSkillCritRate;
	
	public int tMinHurt;
	
	public int tBlockRateRate;
	
	public int tTurnAtkRate;
	// end

	public bool isShowFlag = true; // 有需要显示的东西吗？ 武将可以升星的

	public int tStarExp;
	public int tBattleEffect;

	/// <summary>
	/// Chooses between player and enemy data for star-soul additions and troop seat lookups.
	/// </summary>
	public bool mIsSelf;

	public OfficerStarPro mOfficerStarPro;

	/// <summary>
	/// HeroAddOne always sets USER; the GATE type switches every stat to the raw server fields and
	/// drops equipment and star-soul bonuses.
	/// </summary>
	public HeroDataType mHeroDataType;


	public HeroPro heroPro;

	public RankerPro mRankerPro;
	public RankerData mRankerData;

	#region 公共方法抽取
	/// <summary>
	/// False when the hero is at the level cap or when the player's exploit attribute is below the
	/// cost looked up for the current level.
	/// </summary>
	public bool IsCanLevelUp
	{
		get
		{
			if(IsLvFull())
			{
				return false;
			}
			
			int userExplolt = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT);
			int needExplolt = GetThisLvCostExpliit();
			
			if(userExplolt < needExplolt)
			{
				return false;
			}
			
			return true;
		}	
	}

	/// <summary>
	/// True only when all of these hold: turn data exists, the player has enough silver, the hero
	/// is at heroPro.tMaxLv, and every offer item is held in at least its required count.
	/// </summary>
	public bool IsCanEvolve
	{
		get
		{
			HeroTurnShowData turnShowData = Singleton<UserDataManager>.Instance.mHeroTurnDataManager.GetHeroTurnShowData(this);
			int silver = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER);

			if(turnShowData == null)
			{
				return false;
			}
			
			int needSilver = turnShowData.mTurnCostSliver;
			if(silver < needSilver)
			{
				return false;
			}
			
			List<HeroOfferShowData> list = turnShowData.mHeroOfferShowDataList;
			
			if(tLv < heroPro.tMaxLv)
			{
				return false;
			}
			foreach(HeroOfferShowData o in list)
			{
				if(o.mNowNum < o.mCostNum)
				{
					return false;
				}
			}		

			return true;
		}
	}
	
	/// <summary>
	/// Image name built from the star row id, for example id 3 gives "xing03". It is empty when the
	/// hero has no star row.
	/// </summary>
	public string StarImg
	{
		get
		{
			if(mOfficerStarPro == null)
			{
				return string.Empty;
			}
			
			return "xing0" + mOfficerStarPro.tId;
		}
	}

	public static string GetStarImgName(int star)
	{
		return "xing0" + star;
	}
	
	
	public string RankerTypeName
	{
		get
		{
			return mRankerPro.tIcon;
		}	
	}
	
	public SkillPro GetSkillPro()
	{
		if(Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList.ContainsKey(tSkillId))
		{
			return Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList[tSkillId];
		}
		Debuger.Log(GetName() + "No Skill ");
		return null;
	}

	#endregion



	/// <summary>
	/// When there is no star row, this returns a new placeholder with tId 0, so callers such as
	/// CompareTo can always read tId.
	/// </summary>
	public OfficerStarPro MOfficerStarPro
	{
		get
		{
			if(mOfficerStarPro == null)
			{
				//应该不会走到这里的
				OfficerStarPro pro = new OfficerStarPro();
				pro.tId = 0;
				
				return pro;
			}
			
			return mOfficerStarPro;
		}
	}

	/// <summary>
	/// Percentage increases from the star row; all zero when the hero has no star.
	/// </summary>
	AdditionData officerStarProAddition
	{
		get
		{
			AdditionData addition = new AdditionData();

			if(mOfficerStarPro != null)
			{
				addition.atk = mOfficerStarPro.tAtkIncRate;
				addition.defend = mOfficerStarPro.tDefendIncRate;
				addition.hp = mOfficerStarPro.tHpIncRate;
			}

			return addition;
		}
	}

	/// <summary>
	/// Looks up the chip item for this hero's name row in the bag; returns null when the player
	/// holds none.
	/// </summary>
	public ItemData HeroChipData
	{
		get
		{
			if(Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList.ContainsKey(heroPro.mHeroNamePro.tChipProId))
			{
				return Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList[heroPro.mHeroNamePro.tChipProId];
			}

			return null;
		}
	}

	/// <summary>
	/// Rebuilt on every read. Non-gate heroes sum the hero, equipment and star-soul additions using
	/// AdditionData's + operator; gate heroes get only the hero addition.
	/// </summary>
	public AdditionData totalAdditionData
	{
		get
		{
			if(mHeroDataType != HeroDataType.HERO_DATA_TYPE_GATE)
			{
				AdditionData starSoulAdditionData = mIsSelf ? Singleton<UserDataManager>.Instance.mStarSoulDataManager.mAdditionData
					:Singleton<UserDataManager>.Instance.mStarSoulDataManager.mEnemyAdditionData;
				
				AdditionData totalAdditionData = heroAdditionData + equipAdditionData + starSoulAdditionData;
				
				return totalAdditionData;
			}
			else
			{
				return heroAdditionData;
			}
		}
	}

	/// <summary>
	/// Empty additions when the hero is not seated in a troop.
	/// </summary>
	public AdditionData equipAdditionData
	{
		get
		{
			AdditionData equipAdditionData = new AdditionData();

			TroopSeatData troopSeatData = Singleton<UserDataManager>.Instance.troopDataManager.GetTroopSeatDataByHeroId(tHeroId, mIsSelf);
			if(troopSeatData != null)
			{
				equipAdditionData = troopSeatData.GetEquipAdditionData();
			}
			
			return equipAdditionData;
		}
	}

	private AdditionData heroAdditionData
	{
		get
		{
			AdditionData heroAddition = new AdditionData();
			
			// Growth values are the table base plus the star increase rate; for gate heroes they
			// are 0.
			heroAddition.atkGrowUp = mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE ? 0 : heroPro.tAtk + officerStarProAddition.atk;
			
			heroAddition.defendGrowUp = mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE ?  0 : heroPro.tDefend + officerStarProAddition.defend;
			
			heroAddition.hpGrowUp = mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE ?  0 : heroPro.tHp + officerStarProAddition.hp;
			
			// Leader grows linearly with level. For example, a base of 100, an increase of 5 and
			// level 10 give 100 + 9*5 = 145.
			heroAddition.leader = mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE ? tLeader : heroPro.tLeader + (tLv - 1)*heroPro.tLvIncRankerNum;
			
			// Attack is Leader times the ranker's attack in thousandths times growth in
			// thousandths, truncated. For example, Leader 200, ranker tAtk 1000 and atkGrowUp 1500
			// give 200*1.0*1.5 = 300. GetLeader includes the equipment leader bonus.
			heroAddition.atk = mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE ? tAtk : (int)(GetLeader() * (float)heroPro.mRankerPro.tAtk / 1000f * heroAddition.atkGrowUp * 0.001f);

			heroAddition.defend = mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE ?  tDefend : (int)(GetLeader() * (float)heroPro.mRankerPro.tDefend / 1000f * heroAddition.defendGrowUp * 0.001f);
			
			heroAddition.hp = mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE ? tHp : (int)(GetLeader() * (float)heroPro.mRankerPro.tHp / 1000f * heroAddition.hpGrowUp * 0.001f);
			
			heroAddition.atkSort = mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE ? tAtkSort : heroPro.tAtkSort;
			
			// Rates are stored in tenths and truncated, so a stored 155 becomes 15.
			heroAddition.hitRate = (int) (mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE ? tHitRate * 0.1f : heroPro.tHitRate * 0.1f);
			
			heroAddition.critRate = (int) (mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE ? tCritRate * 0.1f : heroPro.tCritRate * 0.1f);
			
			heroAddition.avoidRate = (int) (mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE ? tAvoidRate * 0.1f : heroPro.tAvoidRate * 0.1f);
			
			heroAddition.skillCritRate = (int) (mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE ? tSkillCritRate * 0.1f : heroPro.tSkillCritRate * 0.1f);
			
			heroAddition.minHurt = mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE ? tMinHurt : heroPro.tMinHurt;
			
			heroAddition.blockRateRate = (int) (mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE ? tBlockRateRate * 0.1f : heroPro.tBlockRateRate * 0.1f);
			
			heroAddition.turnAtkRate = (int) (mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE ? tTurnAtkRate * 0.1f : heroPro.tTurnAtkRate * 0.1f);

			return heroAddition;
		}
	}

	#region 逻辑方法
	/// <summary>
	/// A shallow copy: the skill manager and all table rows are shared with the original.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
	/// <summary>
	/// 是不是已经满级
	/// </summary>
	/// <returns></returns>
	public bool IsLvFull()
	{
		// A hero cannot pass the player's own level.
		if(tLv >= Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV))
		{
			return true;
		}
		
		return false;
	}
	
	int GetLvCostExploit(int lv)
	{
		// The level info list is indexed directly by level.
		return Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[lv].tHeroLvUpCostExploit;
	}
	
	public int GetSendPrice()
	{
		DownLoadDataManger downLoadDataManager = Singleton<UserDataManager>.Instance.downLoadDataManager;
		int args = downLoadDataManager.GetIntProValue(IntProEnum.INT_HERO_SEND_LV_ARGS);
		int init = downLoadDataManager.GetIntProValue(IntProEnum.INT_HERO_SEND_LV_INIT);

		// Price grows with the square of the level. For example, tLv 5, args 10 and init 100 give
		// 25*10 + 100 = 350.
		return  tLv * tLv * args + init;
	}

	public int GetThisLvCostExpliit()
	{
		return GetLvCostExploit(tLv);
	}
	
	public int GetNextLvCostExpliit()
	{
		return GetLvCostExploit(tLv + 1);
	}

	#endregion
	
	public int Leader
	{
		get 
		{
			// Includes the equipment leader bonus, unlike GetLeaderByLv, which uses only the table
			// formula.
			return mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE ? tLeader : heroPro.tLeader + (tLv - 1)*heroPro.tLvIncRankerNum  + equipAdditionData.leader;
		}
	}
	
	public int ATK
	{
		get 
		{
			return totalAdditionData.atk;
		}
	}
	
	public int Hp
	{
		get 
		{
			return totalAdditionData.hp;
		}
	}
	
	public string GetColorRGB()
	{
		return string.Empty;
	}

	int GetLeader()
	{
		return Leader;
	}

	public int GetLeaderByLv(int lv)
	{
		return heroPro.tLeader + (lv - 1)*heroPro.tLvIncRankerNum;
	}
	
	public int RequireRanker
	{
		get 
		{
			// Troops still needed: Leader minus the troops already on this hero's troop seat.
			return Leader - Singleton<UserDataManager>.Instance.troopDataManager.GetTroopSeatDataByHeroId(tHeroId, mIsSelf).tRankerNum;
		}
	}
	
	public int RequireForage
	{
		get 
		{
			// Forage cost scales with the missing troops times the ranker's per-unit cost.
			return RequireRanker * mRankerPro.tCostForage;
		}
	}
	
	
	public TableType GetTableType()
	{
		return TableType.TABLE_TYPE_HERO;
	}
	
	public int GetId()
	{
		return tHeroId;
	}
	public string GetName()
	{
		return heroPro.tName;
	}
	public string GetImg()
	{
		return heroPro.tImgName;
	}
	public string GetDesc()
	{
		return string.Empty;
	}
	public int GetNum()
	{
		return 1;
	}
	public CommonColorTypePro GetCommonColor()
	{
		return heroPro.mHeroColorPro.mCommonColorTypePro;
	}

	/// <summary>
	/// Heroes with different name ids sort by StaticHeroSort value, descending, then by name id,
	/// ascending. After that, the order is level, star id and pro id, all descending.
	/// StaticHeroSort is indexed directly, so SetSort must have run after these heroes were loaded.
	/// </summary>
	public int CompareTo (HeroData other)
	{
		Dictionary<int, int> staticSort = Singleton<UserDataManager>.Instance.heroDataManager.StaticHeroSort;
		int result = 0;

		if(heroPro.mHeroNamePro.tId != other.heroPro.mHeroNamePro.tId)
		{
			result = staticSort[heroPro.mHeroNamePro.tId].CompareTo(staticSort[other.heroPro.mHeroNamePro.tId]);
			if(result != 0)
			{
				return -result;
			}
			
			result = heroPro.mHeroNamePro.tId.CompareTo(other.heroPro.mHeroNamePro.tId);
			if(result != 0)
			{
				return result;
			}
		}
		
		result = tLv.CompareTo(other.tLv);
		if(result != 0)
		{
			return -result;
		}	
		result = MOfficerStarPro.tId.CompareTo(other.MOfficerStarPro.tId);
		if(result != 0)
		{
			return -result;
		}	

		result = heroPro.GetId().CompareTo(other.heroPro.GetId());
		if(result != 0)
		{
			return -result;
		}	
		
		return result;
	}
}


/// <summary>
/// Keeps player and enemy heroes in separate dictionaries keyed by hero id. It also holds the
/// notice objects filled by the message readers.
/// </summary>
public class HeroDataManager
{
	public Dictionary<int,HeroData> heroDataList = new Dictionary<int, HeroData>();
	public Dictionary<int,HeroData> mEmeryHeroDataList = new Dictionary<int, HeroData>();

	/// <summary>
	/// Cache of the highest level seen per hero name id. It only grows, so heroes that are deleted
	/// or go down in level keep their old maximum.
	/// </summary>
	private Dictionary<int, int> heroMaxLevelDic = new Dictionary<int, int>();

	public Dictionary<int, int> StaticHeroSort;

	public HeroUpLvMsg mHeroUpLvMsg = new HeroUpLvMsg();
	public HeroUpStarMsg mHeroUpStarMsg = new HeroUpStarMsg();
	public SkillChangeMsg mSkillChangeMsg = new SkillChangeMsg();

	/// <summary>
	/// Merges the current heroes into the cache, raising a stored level whenever a hero of that
	/// name is higher, and returns the cache itself.
	/// </summary>
	private Dictionary<int, int> HeroMaxLevelDic
	{
		get
		{
			foreach(var item in heroDataList)
			{
				if(heroMaxLevelDic.ContainsKey(item.Value.heroPro.mHeroNamePro.tId))
				{
					if(heroMaxLevelDic[item.Value.heroPro.mHeroNamePro.tId] < item.Value.tLv)
					{
						heroMaxLevelDic[item.Value.heroPro.mHeroNamePro.tId] = item.Value.tLv;
					}
				}
				else
				{
					heroMaxLevelDic.Add(item.Value.heroPro.mHeroNamePro.tId, item.Value.tLv);
				}
			}

			return heroMaxLevelDic;
		}
	}

	public void SetSort()
	{
		// A copy is taken so the sort order stays fixed until SetSort runs again; names with
		// higher maximum levels sort first in CompareTo.
		StaticHeroSort = new Dictionary<int, int>(HeroMaxLevelDic);

	}

	public int GetHeroMaxNum()
	{
		return Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_HERO_MAX);
	}

	#region Init
	public void InitHeroData(System.IO.BinaryReader br) 
	{
		heroDataList.Clear();
		// Clears the player list before parsing; parsed heroes are stored under their hero id.
		HeroAddMuli(br, true);
	}

	/// <summary>
	/// Candidates for a turn are heroes other than this one, not in any troop, whose pro id equals
	/// this hero's tBeforeProId.
	/// </summary>
	public List<HeroData> GetTurnOffer(HeroData heroData)
	{
		TroopBattleManager troopBattleManager = Singleton<UserDataManager>.Instance.troopDataManager;

		List<HeroData> list = new List<HeroData>();

		foreach(HeroData data in heroDataList.Values)
		{
			if(data.tHeroId == heroData.tHeroId)
			{
				continue;
			}

			if(troopBattleManager.IsHeroInTroop(data.tHeroId))
			{
				continue;
			}

			if(data.tHeroProId == heroData.heroPro.tBeforeProId)
			{
				list.Add(data);
			}
		}

		return list;
	}

	public void InitEnemyHeroData(System.IO.BinaryReader br)
	{
		mEmeryHeroDataList.Clear();
		HeroAddMuli(br, false);
	}

	/// <summary>
	/// The stream holds a count and then that many hero ids; unknown ids are logged and skipped.
	/// </summary>
	public void DeleteHero(System.IO.BinaryReader br) 
	{
		int num = br.ReadInt32();
		
		for(int i=0; i<num; i++)
		{
			int heroId	= br.ReadInt32();
			
			if(heroDataList.ContainsKey(heroId) == true)
			{
				heroDataList.Remove(heroId);
			}
			else
			{
				Debuger.LogError("DeleteHero heroId not found, heroId = " + heroId);
			}
		}
	}

	/// <summary>
	/// true targets the player hero and ranker dictionaries, false the enemy ones. The stream holds
	/// a count and then that many hero records.
	/// </summary>
	public void HeroAddMuli(System.IO.BinaryReader br, bool selfOrEnemy)
	{
		Dictionary<int,HeroData> theHeroList;
		if (selfOrEnemy)
		{
			theHeroList = heroDataList;
		}
		else 
		{
			theHeroList = mEmeryHeroDataList;
		}

		Dictionary<int, RankerData> rankerDataList;
		if(selfOrEnemy)
		{
			rankerDataList = Singleton<UserDataManager>.Instance.mRankerDataManager.mRankeDataList;
		}
		else
		{
			rankerDataList = Singleton<UserDataManager>.Instance.mRankerDataManager.mEnemyRankerDataList;
		}

		int num	= br.ReadInt32();

		for(int i=0; i<num; i++)
		{
			HeroAddOne(br, theHeroList, rankerDataList, selfOrEnemy);
		}
	}

	/// <summary>
	/// An existing HeroData is updated in place, so references to it held elsewhere see the new
	/// values. The field reads below, plus the skill data and star fields, follow the record's
	/// layout in the stream and must stay in this order.
	/// </summary>
	void HeroAddOne(System.IO.BinaryReader br, Dictionary<int,HeroData> heroList, Dictionary<int, RankerData> rankerDataList, bool selfOrEnemy)
	{
		int heroId	= br.ReadInt32();

		HeroData p;

		if(heroList.ContainsKey(heroId) == true)
		{
			p = heroList[heroId];
		}
		else
		{
			p = new HeroData();
		}

		p.mIsSelf = selfOrEnemy;

		p.tHeroId	= heroId;
		p.tHeroProId = br.ReadInt32();
		p.tLv	= br.ReadInt32();
		p.tSkillId = br.ReadInt32();
		p.tRankerId	= br.ReadInt32();
		p.tLeader = br.ReadInt32();
		p.tAtk = br.ReadInt32();
		p.tHp = br.ReadInt32();
		p.tAtkSort	= br.ReadInt32();
		p.mHeroDataType = HeroDataType.HERO_DATA_TYPE_USER;

		p.mHeroSkillDataManager.InitHeroSkillData(br, p);

		// A star id of 0 or below clears the star. An unknown positive id is logged and leaves any
		// previous star in place.
		int officerStarProId = br.ReadInt32();
	
		p.tStarExp	= br.ReadInt32();
		p.tBattleEffect = br.ReadInt32();
		
		if(officerStarProId > 0)
		{
			if(Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList.ContainsKey(officerStarProId))
			{
				p.mOfficerStarPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[officerStarProId];
			}
			else
			{
				Debuger.LogError("mOfficerStarPro not found, mOfficerStarProId = " + officerStarProId + " p.tHeroId = " + p.tHeroId);
			}
		}
		else
		{
			p.mOfficerStarPro = null;
		}

		// init hero pro
		DownLoadDataManger downLoadDataManager = Singleton<UserDataManager>.Instance.downLoadDataManager;
		
		if(downLoadDataManager.heroProList.ContainsKey(p.tHeroProId))
		{
			p.heroPro = downLoadDataManager.heroProList[p.tHeroProId];
		}
		else
		{
			p.heroPro = null;
			Debuger.LogError("InitHeroData heroPro is null, heroProid = " + p.tHeroProId);
			// Returns before the dictionary store, so a new hero with an unknown pro id is not
			// added.
			return;
		}

		// init rankerPro and rankerData
		p.mRankerPro = p.heroPro.mRankerPro;
		// Uses the ranker data with the same id when present. Otherwise it takes a ranker data
		// entry whose type matches the table row for that id; the loop does not stop, so the last
		// match wins.
		if(rankerDataList.ContainsKey(p.tRankerId))
		{
			p.mRankerData = rankerDataList[p.tRankerId];
		}
		else
		{

			if(downLoadDataManager.rankerProList.ContainsKey(p.tRankerId))
			{
				RankerPro procPro = downLoadDataManager.rankerProList[p.tRankerId];
				
				foreach(RankerData data in rankerDataList.Values)
				{
					if(data.mRankerPro.tRankerType == procPro.tRankerType)
					{
						p.mRankerData = data;
					}
				}
			}
			else
			{
				Debuger.LogError("InitHeroData rankerpro not found, rankerId = " + p.tRankerId);
			}

			if(p.mRankerData == null)
			{
				Debuger.LogError("InitHeroData rankerdata not found, rankerId = " + p.tRankerId);	
			}
		}




		// Adds or replaces the entry under this hero id.
		heroList[p.tHeroId] = p;
	}
	#endregion

	public void InitHeroUpStarMsg(System.IO.BinaryReader br)
	{
		// Points the star-up notice at the player's hero; an unknown id is logged and the previous
		// hero stays.
		int heroId = br.ReadInt32();

		if(heroDataList.ContainsKey(heroId))
		{
			mHeroUpStarMsg.heroData = heroDataList[heroId];
		}
		else
		{
			Debuger.LogError("InitHeroUpStarMsg heroData not found, heroId = " + heroId);
		}
	}

	public void InitSkillChangeMsg(System.IO.BinaryReader br)
	{
		int skillId = br.ReadInt32();

		// A skill id of 0 or below, or one not found in the table, leaves the notice with no
		// skill.
		if( skillId > 0)
		{
			if(Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList.ContainsKey(skillId))
			{
				mSkillChangeMsg.mSkillPro = Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList[skillId];
			}
			else
			{
				Debuger.LogError("InitSkillChangeMsg skillPro not found, skillId = " + skillId);
				mSkillChangeMsg.mSkillPro = null;
			}
		}
		else
		{
			mSkillChangeMsg.mSkillPro = null;
		}
	}
}
