/*
 * Holds the row types for the downloaded configuration tables, mostly plain public fields linked
 * to each other by ids and object references. Item, gem and attribute rows implement ICard, so
 * display code can ask any of them for table type, id, name, image, description, count and colour
 * in the same way. Some rows parse their own tab-separated line by walking a running column index
 * from left to right. Gems fold their effect rows into an AdditionData through ResetAdditionData.
 * Several members read shared tables from the UserDataManager singleton when called, so those
 * tables must already be loaded.
 */
using System;
using System.Collections.Generic;

// has icard
public class ItemPro : ICard
{
	public int tId;
	public string tName;
	public string tDesc;
	public string tKitUseDesc;
	public string tImg;
	/// <summary>
	/// The get-path, reward-base and reward lists start empty rather than null, so code can add to
	/// them or loop over them without a null check.
	/// </summary>
	public List<GatePro> mGetGateProList = new List<GatePro>();
	public ItemTypeEnum tType;
	public RuleTypeEnum tRuleType;
	public int tRuleId;
	public List<RewardGoodsBasePro> mRewardGoodsBaseProList = new List<RewardGoodsBasePro>();
	public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();
	public int tSendPrice;
	public KitBagUseTypeEnum tKitBagUseType;
	public int tNeedChipNum;
	public HeroPro mHeroPro;
	public HeroNamePro mHeroNamePro;
	public CommonColorTypePro mCommonColorTypePro;
	public string tGetPath;
	public int tIsCanSale;
	public ItemPro ()
	{

	}
	#region ICard implement
	public TableType GetTableType ()
	{
		return TableType.TABLE_TYPE_NORMA_ITEM;
	}
	
	public int GetId ()
	{
		return this.tId;
	}
	
	public string GetName ()
	{
		return this.tName;
	}
	
	public string GetImg ()
	{
		return this.tImg;
	}
	
	public string GetDesc ()
	{
		return this.tDesc;
	}

	/// <summary>
	/// Always reports a count of one for the item row itself, whereas UserAttrPro reports zero.
	/// </summary>
	public int GetNum ()
	{
		return 1;
	}

	public string GetColorRGB ()
	{
		// Reads tRGBColor straight from mCommonColorTypePro, so that link must be assigned before
		// display code asks an item for its colour.
		return this.mCommonColorTypePro.tRGBColor;
	}
	
	public CommonColorTypePro GetCommonColor()
	{
		return mCommonColorTypePro;
	}

	#endregion
}

/// <summary>
/// A gem row whose effect list is created in the constructor and turned into combined bonuses by
/// ResetAdditionData. Its colour shown on screen comes from GetCommonColor.
/// </summary>
public class GemPro : ICard
{
	public int tId;
	public string tName;
	public string tDesc;
	public string tImg;
	public int tLevel;
	public List<GemEffectPro> mGemEffectProList;
	public int tTurnCostItemId;
	/// <summary>
	/// Resolved through the shared item table on every read rather than stored, so tTurnCostItemId
	/// must refer to an entry that is present in mItemProList at that moment.
	/// </summary>
	public ItemPro tTurnCostItem {
		get { return Singleton<UserDataManager>.Instance.downLoadDataManager.mItemProList[tTurnCostItemId]; }
	}
	public int tTurnCostNum;
	public int tTurnCostGemNum;
	public int tInlayCostPriceType;
	public int tInlayCostPriceNum;
	/// <summary>
	/// Maps tGemColorType to a one-character display label, and any colour outside the four listed
	/// cases gives an empty string.
	/// </summary>
	public string tGemColorString {
		get
		{
			switch (this.tGemColorType)
			{
			case GemColorType.GEM_COLOR_TYPE_GREEN:
				return "绿";
				
			case GemColorType.GEM_COLOR_TYPE_BLUE:
				return "蓝";
				
			case GemColorType.GEM_COLOR_TYPE_PURPLE:
				return "紫";
				
			case GemColorType.GEM_COLOR_TYPE_GOLD:
				return "金";
				
			default:
				return string.Empty;
			}
		}
	}
	public AdditionData additionData;
	public GemTypeEnum tGemTypeId;
	public GemColorType tGemColorType;
	public GemColorTypePro mGemColorTypePro;
	public GemPro ()
	{
		mGemEffectProList = new List<GemEffectPro> ();
	}

	/// <summary>
	/// Rebuilds additionData from scratch on each call, so calling it again does not double the
	/// bonuses, while effects of the same type add together. Rate stats multiply tValue1 by 0.1 and
	/// truncate each effect separately, so 155 gives 15 and two such effects give 30. Suck blood
	/// and bad-effect immunity scale by 0.001 into floats, so 150 gives 0.15f. Only tValue1 is
	/// read, and effect types with no case are ignored.
	/// </summary>
	public void ResetAdditionData ()
	{
		additionData = new AdditionData ();
		foreach (GemEffectPro item in mGemEffectProList) {
			switch (item.effectType) {
			case GemEffectTypeEnum.GEM_EFFCET_SUCK_BLOOD: 
				additionData.suckBlood += item.tValue1 * 0.001f;
				break;
			case GemEffectTypeEnum.GEM_EFFECT_ADD_ATK:
				additionData.atk += item.tValue1;
				break;
			case GemEffectTypeEnum.GEM_EFFECT_ADD_ATKSORT:
				additionData.atkSort += item.tValue1;
				break;
			case GemEffectTypeEnum.GEM_EFFECT_ADD_AVOID:
				additionData.avoidRate += (int)(item.tValue1 * 0.1f);
				break;
			case GemEffectTypeEnum.GEM_EFFECT_ADD_BLOCKRATE:
				additionData.blockRateRate += (int)(item.tValue1 * 0.1f);
				break;
			case GemEffectTypeEnum.GEM_EFFECT_ADD_CRITRATE:
				additionData.critRate += (int)(item.tValue1 * 0.1f);
				break;
			case GemEffectTypeEnum.GEM_EFFECT_ADD_DEFEND:
				additionData.defend += item.tValue1;
				break;
			case GemEffectTypeEnum.GEM_EFFECT_ADD_HITLINKRATE:
				additionData.linkHitRate += (int)(item.tValue1 * 0.1f);
				break;
			case GemEffectTypeEnum.GEM_EFFECT_ADD_HITRATE:
				additionData.hitRate += (int)(item.tValue1 * 0.1f);
				break;
			case GemEffectTypeEnum.GEM_EFFECT_ADD_HP:
				additionData.hp += item.tValue1;
				break;
			case GemEffectTypeEnum.GEM_EFFECT_ADD_LEADER:
				additionData.leader += item.tValue1;
				break;
			case GemEffectTypeEnum.GEM_EFFECT_ADD_MINHURT:
				additionData.minHurt += item.tValue1;
				break;
			case GemEffectTypeEnum.GEM_EFFECT_ADD_REVIVE:
				// 暂时行动计算暂时没计算复活
				break;
			case GemEffectTypeEnum.GEM_EFFECT_ADD_SKILLCRITRATE:
				additionData.skillCritRate += (int)(item.tValue1 * 0.1f);
				break;
			case GemEffectTypeEnum.GEM_EFFECT_ADD_SKILLLINKRATE:
				additionData.skillLinkRate += (int)(item.tValue1 * 0.1f);
				break;
			case GemEffectTypeEnum.GEM_EFFECT_IMMUNITYBADEFFECT:
				additionData.skillImmunityBadEffect += item.tValue1 * 0.001f;
				break;
			case GemEffectTypeEnum.GEM_EFFECT_ADD_TURNATKRATE:
				additionData.turnAtkRate += (int)(item.tValue1 * 0.1f);
				break;
			}
		}
	}

	#region ICard implement
	public TableType GetTableType ()
	{
		return TableType.TABLE_TYPE_GEM;
	}
	public int GetId ()
	{
		return this.tId;
	}
	
	public string GetName ()
	{
		return this.tName;
	}
	
	public string GetImg ()
	{
		return this.tImg;
	}
	
	public string GetDesc ()
	{
		return this.tDesc;
	}


	public int GetNum ()
	{
		return 1;
	}

	/// <summary>
	/// Converts the colour held in mGemColorTypePro, not tGemColorType, into the shared common
	/// colour row, so mGemColorTypePro must be assigned. An unknown colour is logged and falls back
	/// to the green entry instead of throwing.
	/// </summary>
	public CommonColorTypePro GetCommonColor()
	{
		Dictionary<CommonColorTypeEnum,CommonColorTypePro> tEMP_COMMON_COLOR = Singleton<UserDataManager>.Instance.downLoadDataManager.mCommonColorTypeList;

		switch (mGemColorTypePro.tColorType)
		{
		case GemColorType.GEM_COLOR_TYPE_GREEN:
			return tEMP_COMMON_COLOR[CommonColorTypeEnum.COMMON_COLOR_GREEN];
			
		case GemColorType.GEM_COLOR_TYPE_BLUE:
			return tEMP_COMMON_COLOR[CommonColorTypeEnum.COMMON_COLOR_BLUE];
			
		case GemColorType.GEM_COLOR_TYPE_PURPLE:
			return tEMP_COMMON_COLOR[CommonColorTypeEnum.COMMON_COLOR_PURPLE];
			
		case GemColorType.GEM_COLOR_TYPE_GOLD:
			return tEMP_COMMON_COLOR[CommonColorTypeEnum.COMMON_COLOR_GOLD];
			
		default:
			Debuger.LogError("GetColorRGB colorType err, colorType = " + this.mGemColorTypePro.tColorType);
			break;			
		}
		return tEMP_COMMON_COLOR[CommonColorTypeEnum.COMMON_COLOR_GREEN];
	}

	/// <summary>
	/// Derived from GetCommonColor, so it inherits that method's green fallback for unknown
	/// colours.
	/// </summary>
	public string GetColorRGB()
	{
		return GetCommonColor().tRGBColor;
	}

	#endregion
}

/// <summary>
/// One gem effect row. tValue1 is the base amount and tGrowUpRate is the per-level step used by
/// GetIntValue.
/// </summary>
public class GemEffectPro
{
	public int tId;
	public string tDesc;
	public GemEffectTypeEnum effectType;
	public int tValue1;
	public int tValue2;
	public int tValue3;
	public int tValue4;
	public GemEquationType equationType;//增幅类型
	public int tGrowUpRate;//类型几率

	/// <summary>
	/// Columns in order are id, description, effect type, four values, equation type and growth
	/// rate. A row with fewer than columnNum columns is logged and the object keeps its default
	/// field values instead of throwing.
	/// </summary>
	public GemEffectPro (string str)
	{
		int columnNum = 9;
		string[] columnArr = str.Split ('\t');
		if (columnArr.Length < columnNum) {
			Debuger.LogError ("LoadGemEffectPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + columnArr.Length);
			return;
		}
		int index = 0;
		tId = int.Parse (columnArr [index++].Trim ());
		tDesc = columnArr [index++];
		effectType = (GemEffectTypeEnum)(int.Parse (columnArr [index++]));
		tValue1 = int.Parse (columnArr [index++].Trim ());
		tValue2 = int.Parse (columnArr [index++].Trim ());
		tValue3 = int.Parse (columnArr [index++].Trim ());
		tValue4 = int.Parse (columnArr [index++].Trim ());
		equationType = (GemEquationType)int.Parse (columnArr [index++].Trim ());
		tGrowUpRate = int.Parse (columnArr [index++].Trim ());
	}

	/// <summary>
	/// Linear level scaling where level 1 gives exactly tValue1. For example, tValue1 10,
	/// tGrowUpRate 3 and lv 4 give 10 + 3 × 3 = 19, and an lv below 1 drops under the base.
	/// </summary>
	public int GetIntValue (int lv)
	{
		return tValue1 + (lv - 1) * tGrowUpRate;
	}
}


/// <summary>
/// A shop entry where tTableType together with tGoodsId names what is sold. QuickBuyPro looks rows
/// up by tShopProId in mShopProList.
/// </summary>
public class ShopPro
{
	public int tId;
	public TableType tTableType;
	public int tGoodsId;
	public PriceType tPriceType;
	public int tPrice;
	public ShopLimitType tLimitType;
	public int tBuyLimit;
	public int tIsShow;
	public int tVipLv;
	public int tIsControlByVip;
	public ShopShowType tShowType;
	public int tSort;
	public int tUserLvLimit;
	public ShopPro ()
	{

	}
}

public class BuildCdPricePro
{
	public int tNum;
	public int tCostGold;
	public BuildCdPricePro ()
	{

	}
}

/// <summary>
/// The number of times a given VIP level may buy the shop entry named by tShopProId.
/// </summary>
public class VipShopPro
{
	public int tVipLv;
	public int tShopProId;
	public int tCanBuyNum;
	public VipShopPro ()
	{

	}
}

/// <summary>
/// A named integer constant keyed by IntProEnum, with tDesc as its note. StrPro below is the string
/// counterpart.
/// </summary>
public class IntPro
{
	public IntProEnum tId;
	public int tValue;
	public string tDesc;
	public IntPro ()
	{

	}
}

public class StrPro
{
	public StrProEnum tId;
	public string tValue;
	public StrPro ()
	{

	}
}

// 品阶
public class WineLevelInfoPro
{
	/// <summary>
	/// Per-level rates for each quality colour from gray to gold, one row per tLv.
	/// </summary>
	public int tLv;
	public int tGrayRate;
	public int tGreenRate;
	public int tBlueRate;
	public int tPurpleRate;
	public int tGoldRate;
	public WineLevelInfoPro ()
	{

	}
}

/// <summary>
/// One cost of a hero colour change: tTurnTableType and tTurnCostId name the table and row, and
/// tTurnCostNum gives the amount.
/// </summary>
public class HeroTurnCost
{
	public TableType tTurnTableType;
	public int tTurnCostId;
	public int tTurnCostNum;
	public HeroTurnCost ()
	{
	}
}

public class HeroColorPro
{
	public HeroColorTypeEnum tColorType;
	public string tColorName;
	public int tColorAdd;
	public int tTurnCostSliver;
	public int tOpenSkillNum;
	/// <summary>
	/// A colour tier can need several costs in addition to tTurnCostSliver, so they are kept in a
	/// list that starts empty.
	/// </summary>
	public List<HeroTurnCost> mHeroTurnCostList = new List<HeroTurnCost> ();
	public CommonColorTypePro mCommonColorTypePro;
	public HeroColorPro ()
	{
	}
}


// 军师类技能
public class RankerTelentProListByType
{
	public RankerSkillTypeEnum tTelentType;
	public Dictionary<int, RankerTelentPro> mRankerTelentProList = new Dictionary<int, RankerTelentPro>();
	
	public RankerTelentProListByType ()
	{
		
	}

	/// <summary>
	/// Returns the talent row for the given level, or null when that level is absent, so callers
	/// must check for null rather than expect a missing-key exception.
	/// </summary>
	public RankerTelentPro GetRankerTelentPro (int lv)
	{
		if(mRankerTelentProList.ContainsKey(lv))
		{
			return mRankerTelentProList[lv];
		}
		return null;
	}
}

public class RankerTelentPro
{
	// 军师技能类型 主动还是被动
	public RankerSkillTypeEnum tTelentType;
	// 技能等级
	public int tLv;
	// 消费积分
	public int tCostPoint;
	// 增加值
	public int tIncValue;
	
	
	public RankerTelentPro ()
	{
		
	}
}
// 技能类型
public class RankerTelentTypeList
{
	// 军师技能类型 枚举类型
	public RankerTypeEnum mmRankerTypeEnum;
	// 放了pro列表
	public Dictionary<RankerSkillTypeEnum, RankerTelentTypePro> mRankerTelentTypeProList = new Dictionary<RankerSkillTypeEnum, RankerTelentTypePro>();
}

public class RankerTelentTypePro
{
	// 军师技能类型 枚举类型
	public RankerSkillTypeEnum mRankerSkillTypeEnum;
	// 军师技能类型 枚举类型
	public RankerTypeEnum mRankerTypeEnum;	
	// 图片
	public string tImg;
	// 名字
	public string tName;
	// 描述
	public string tDesc;
}


// 军师类
public class RankerTypeByLvPro
{
	// 军师类型
	public RankerTypeEnum tRankerType;
	// 等级
	public Dictionary<int, RankerTypePro> mRankerTypeProList = new Dictionary<int, RankerTypePro> ();
	public RankerTypeByLvPro ()
	{
		
	}
}

public class RankerTypePro
{
	// 军师类型
	public RankerTypeEnum tRankerType;
	// 需要人物等级
	public int UnLockLevel;
	// 军师pro
	public int tRankerProId;
	// 军师pro
	public RankerPro mRankerPro;
	public RankerTypePro ()
	{
		
	}
}


/// <summary>
/// An attribute row exposed as an ICard, whose id is the AttrType value cast to int.
/// </summary>
public class UserAttrPro : ICard
{
	public AttrType tId;
	public string tName;
	public string tImg;
	public string tDesc;

	public UserAttrPro ()
	{

	}
	
	#region ICard implement
	public TableType GetTableType ()
	{
		return TableType.TABLE_TYPE_ATTR;
	}
	public int GetId ()
	{
		return (int)(this.tId);
	}
	public string GetName ()
	{
		return this.tName;
	}
	public string GetImg ()
	{
		return this.tImg;
	}
	
	public string GetDesc ()
	{
		return this.tDesc;
	}
	
	/// <summary>
	/// Reports zero, unlike item and gem rows, which report one.
	/// </summary>
	public int GetNum ()
	{
		return 0;
	}
	/// <summary>
	/// Attribute rows carry no colour, so this logs an error and returns an empty string.
	/// </summary>
	public string GetColorRGB()
	{
		Debuger.LogError("userattrPro GetColorRGB");
		return string.Empty;
	}
	/// <summary>
	/// Logs an error but still returns the OOMMON_COLOR_GRAY entry, so display code gets a usable
	/// colour row.
	/// </summary>
	public CommonColorTypePro GetCommonColor()
	{
		Debuger.LogError("userattrPro GetCommonColor");
		return Singleton<UserDataManager>.Instance.downLoadDataManager.mCommonColorTypeList[CommonColorTypeEnum.OOMMON_COLOR_GRAY];
	}
	#endregion
}

public class SystemMailPro
{
	public int tId;
	public string tTitle;
	public string tSendName;
	public string tDesc;
	public string tTimeStr;
	public RewardGoodPro mRewardImg;
	public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro> ();

	public SystemMailPro ()
	{

	}
}

public class ChatMsgIncValue
{
	/// <summary>
	/// Payload of a notice of type mNoticeMsgTypeEnum, held in five int slots and two string slots
	/// that default to zero and null.
	/// </summary>
	public NoticeMsgTypeEnum mNoticeMsgTypeEnum;
	public int mValueInt1;
	public int mValueInt2;
	public int mValueInt3;
	public int mValueInt4;
	public int mValueInt5;

	public string mValueStr1;
	public string mValueStr2;

	public ChatMsgIncValue ()
	{

	}
}

public class ChatMsg
{
	public int mMsgId;
	public ChannelTypeEnum mChannelTypeEnum;
	public ChatMsgTypeEnum mChatMsgTypeEnum;
	public CountryTypeEnum mCountryTypeEnum;
	public int mUserId;
	public string mUserName;
	public string mMsgText;
	//系统信息
	public ChatMsgIncValue mChatMsgIncValue = new ChatMsgIncValue ();

	/// <summary>
	/// The text is not stored on the message. The chat data manager builds it from this message on
	/// each call, so it follows that manager's current state.
	/// </summary>
	public string GetMsgText ()
	{
		return Singleton<UserDataManager>.Instance.mChatDataManager.GetChatMsgText (this);
	}

	public ChatMsg ()
	{
		
	}
}
public class GemColorTypePro
{
	public GemColorType tColorType;
	public int tSendPrice;
	public GemColorTypePro ()
	{

	}
}

/// <summary>
/// Pairs one box reward with the ColorPro used to show it.
/// </summary>
public class ItemBoxRewardPro
{
	public ColorPro mColorPro;
	public RewardGoodPro mRewardGoodPro;
}

public class ItemBoxPro
{
	public int tId;
	public string tName;
	public string tDesc;
	public string tIconDesc;
	public string tImg;
	public int tOpenLv;
	public string tUnOpenStr;
	public int tNeedKeyId;
	public ItemPro mNeedKitPro;
	/// <summary>
	/// Possible box rewards, in a list that starts empty.
	/// </summary>
	public List<ItemBoxRewardPro> mItemBoxRewardPro = new List<ItemBoxRewardPro> ();
}

public class ColorPro
{
	public ColorEnum tId;
	public string tName;
	public string tRGB;

	/// <summary>
	/// Wraps the RGB text in square brackets, so tRGB ff0000 gives [ff0000]. ColorEnum_None gives
	/// an empty string, so no colour prefix is added.
	/// </summary>
	public string GetRGBLabel ()
	{
		if (tId == ColorEnum.ColorEnum_None) {
			return string.Empty;
		}
		string tEMP_Str = string.Empty;
		tEMP_Str += "[";
		tEMP_Str += this.tRGB;
		tEMP_Str += "]";

		return tEMP_Str;
	}
}

public class ArenaExchangePro
{
	public int tId;
	public string tTitle;
	public string tImg;
	public string tPriceStr;
	public string tDesc;
	public UserAttrPro mUserAttrPro;
	public int tCostNum;
	public int tIncPrestigeScore;
}

public class VipLvPro
{
	public int tLv;
	public int tNeedGold;
	public string tDesc;

	public int tSpeedLv;
	public int tBuyMuscleNum;
}

public class PaymentPro
{
	public int tId;
	public string tImg;
	public int tRmb;
	public int tAddGold;
	public int tExtraAddGold;
	public int tLimitBuyNum;
	public int tLimitAddGold;
	public int tSort;
}

public class SignInPro
{
	public int tId;
	public RewardGoodPro mRewardGoodPro;
}

public class EliteChapterPro
{
	public int tId;
	public string tName;
	public int tHeroProId;
	public HeroPro mHeroPro;
	/// <summary>
	/// Not initialised here, so this stays null until a dictionary is assigned.
	/// </summary>
	public Dictionary<int, ElitePro> mEliteProList;
}

public class FightingTimePro
{
	public int tId;
	public float tValue;
	public string tDesc;

	/// <summary>
	/// Reads the id, a value and a description. The value column is an integer in thousandths, so
	/// 1500 becomes 1.5f.
	/// </summary>
	public FightingTimePro (string info)
	{
		int columnNum = 3;
		string[] columnArr = info.Split ('\t');
		if (columnArr.Length < 3) {
			Debuger.LogError ("LoadEliteChapterPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + columnArr.Length);
		}
		int index = 0;
		tId = int.Parse (columnArr [index++].Trim ());
		tValue = int.Parse (columnArr [index++].Trim ()) * 0.001f;
		tDesc = columnArr [index++];

	}
}

public class FightingValuePowerPro
{
	public FightingValuePowerEnum tFightingValuePowerEnum;
	public float tValue;
	public string tDesc;

	/// <summary>
	/// Same layout as FightingTimePro except that the first column is cast to
	/// FightingValuePowerEnum. The value is also scaled by 0.001, so 250 becomes 0.25f.
	/// </summary>
	public FightingValuePowerPro (string info)
	{
		int columnNum = 3;
		string[] columnArr = info.Split ('\t');
		if (columnArr.Length < 3) {
			Debuger.LogError ("LoadEliteChapterPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + columnArr.Length);
		}
		int index = 0;
		tFightingValuePowerEnum = (FightingValuePowerEnum)(int.Parse (columnArr [index++].Trim ()));
		tValue = int.Parse (columnArr [index++].Trim ()) * 0.001f;
		tDesc = columnArr [index++];

	}
}

public class NoticeMsgTypePro
{
	public NoticeMsgTypeEnum tId;
	//体力不足，增加[$0]点体力，需要花费[$1]元宝。
	//$0,$1......
	public string tFormatMsg;
	/// <summary>
	/// Both arrays start null, so readers must check them before indexing.
	/// </summary>
	public int[] mIntValueArr = null;
	public string[] mStrValueArr = null;
	//需要替换的数据
}

public class NumPro
{
	public int tId;
	public string tName;
}

/// <summary>
/// Shared activity fields. The ActivityChild subclasses below extend this type, and the Advance
/// subclass adds its own table link.
/// </summary>
public class ActivityPro
{
	public int tId;
	public ActivityTypeEnum tType;
	public int tModuleId;
	public HeroPro mHeroPro;
	public string tName;	
	public int tIsNeedShow;
	public string tOpenStr;
	public string tRewardStr;
	public CountryTypeEnum tCountryNeed;
	public string tCannotEnterDesc;
	public int tSortId;
}

public class ActivityAdvanceElitePro
{
	public int tId;
	public HeroPro mHeroPro;
	public string tRewardStr;
	public ElitePro mElitePro;
	public int tCrossMaxNum;
	public string tRecommentStr;
}
public class ActivityAdvancePro
{
	public int tId;
	/// <summary>
	/// Elite stages of this advance activity keyed by int, in a dictionary that starts empty.
	/// </summary>
	public Dictionary<int, ActivityAdvanceElitePro> mActivityAdvanceEliteProList = new Dictionary<int, ActivityAdvanceElitePro>();
}

public class TaskMainTypePro
{	
	public TaskMainTypeEnum tId;	
	public int tSort;
	public string tIconImg;
}
public class TaskMainPro
{
	public int tId;
	public TaskMainTypeEnum tType;
	public string tDescForUser;
	public string tTitle;
	public RuleRewardPro mRuleRewardPro;
	public TaskMainTypePro mTaskMainTypePro;
}

public class TaskDailyTypePro
{	
	public TaskDailyTypeEnum tId;	
	public string tIconImg;
}
public class TaskDailyPro
{
	public int tId;
	public TaskDailyTypePro mTaskDailyTypePro;
	public string tDescForUser;
	public string tTitle;
	public int tSort;	
	public int tOpenLvMin;
	public int tOpenLvMax;
	public RuleRewardPro mRuleRewardPro;
	/// <summary>
	/// Seven fixed slots that are all zero until filled.
	/// </summary>
	public int[] tValue = new int[7];
}

	
public class ActivityChildAdvancePro:ActivityPro
{
	public ActivityAdvancePro mAdvancePro;
}

public class ActivityDevilPro
{
	public int tId;
	public int tLv;
	public ElitePro mElitePro;
	public string tRewardStr;
	public HeroPro mHeroPro;
}

public class ActivityChildDevilPro:ActivityPro
{
}

public class ActivityTreasurePro
{
	public int tId;	
	public string tRuleStr;	
}

public class ActivityChildTreasurePro:ActivityPro
{
}

public class ActivityTreasureSliverPro
{
	public int tId;
	public ActivityTreasurePro mActivityTreasurePro;
	public string tEnterLvStr;
	public int tEnterLv;
	public string tCostSliverStr;
	public int tCostSliver;
	public int tOverSearchNum;
	public int tOverDeadNum;
}

public class ActivityTreasureEventPro
{	
	public int tId;
	public TreasureEventEnum tType;
	public string tDescForUser;
}
	
public class StudentRewardPro
{
	public int tLv;
	public RewardGoodPro mRewardGoodPro;
}

public class MailPro
{
	public int tId;
	public MailTypeEnum tType;
	public MailShowTypeEnum tShowType;
	public string tStrFormat;
	public string tTitle;
	public string tInscriber;
}

public class HeroSpeakPro
{
	public int tId;
	public List<string> heroSpeakNameList;
	
	public HeroSpeakPro ()
	{
		heroSpeakNameList = new List<string> ();
	}
	
	/// <summary>
	/// Column 0 is the id. Every later column is kept as a speech entry unless its trimmed text is
	/// 0, so the columns id, a, 0, b keep a and b. Kept entries are stored untrimmed.
	/// </summary>
	public HeroSpeakPro (string data)
	{
		heroSpeakNameList = new List<string> ();
		string[] tEMP_Arr = data.Split ('\t');//拆分 
		int tEMP_I = 0;//下标
		tId = int.Parse (tEMP_Arr [tEMP_I++].Trim ());	//id
		for (int i = tEMP_I; i < tEMP_Arr.Length; i++) {//下标	
			if (tEMP_Arr [i].Trim () != "0") {
				heroSpeakNameList.Add (tEMP_Arr [i]);
			}
		}
	}
}

public class CustomGatePro
{
	public int tId;
	public int[] mSeatHeroList;
	public int[] mSelfSeatList;
	
	public CustomGatePro ()
	{
	}

	/// <summary>
	/// Needs at least fourteen columns: the id, nine seat values for mSeatHeroList, then four
	/// values for mSelfSeatList, all read in that order by one running index.
	/// </summary>
	public CustomGatePro (string data)
	{
		string[] tEMP_Arr = data.Split ('\t');//拆分
		int tEMP_I = 0;//下标
		tId = int.Parse (tEMP_Arr [tEMP_I++].Trim ());//id
		
		mSeatHeroList = new int[9];
		for (int i = 0; i < 9; i++) {//第几行
			mSeatHeroList [i] = int.Parse (tEMP_Arr [tEMP_I++].Trim ());//第几行	0是空，>0是英雄
		}

		mSelfSeatList = new int[4];
		for (int i = 0; i < 4; i++) {//第几行
			mSelfSeatList [i] = int.Parse (tEMP_Arr [tEMP_I++].Trim ());//第几行
		}

		
	}
}

public class QuickBuyPro
{
	public int tId;
	public int tBuyType;
	public int tShopProId;
	public TableType tTableType;
	public int tGoodsId;
	public int tUnitNum;
	public int tUnitPrice;
	public ShopPro mShopPro;
	public QuickBuyPro ()
	{
		
	}
	
	/// <summary>
	/// Reads id, buy type and shop id, then table type, goods id, unit count and unit price. The
	/// shop row is resolved at once from mShopProList, so the shop table must already be loaded. A
	/// shop id of 0 means no link and leaves mShopPro null, and an unknown id is logged and also
	/// leaves it null.
	/// </summary>
	public QuickBuyPro (string text)
	{
		string[] tEMP_Arr = text.Split ('\t');
		int tEMP_I = 0;
		
		tId = int.Parse (tEMP_Arr [tEMP_I++].Trim ());
		tBuyType = int.Parse (tEMP_Arr [tEMP_I++].Trim ());
		tShopProId = int.Parse (tEMP_Arr [tEMP_I++].Trim ());
		if (tShopProId != 0) {
			if (Singleton<UserDataManager>.Instance.downLoadDataManager.mShopProList.ContainsKey (tShopProId)) {
				mShopPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mShopProList [tShopProId];
			} else {
				Debuger.LogError ("Load QuickBuyPro Err, ShopProID not exist id = " + tShopProId);
			}
		}
		tTableType = (TableType)(int.Parse (tEMP_Arr [tEMP_I++].Trim ()));
		tGoodsId = int.Parse (tEMP_Arr [tEMP_I++].Trim ());
		tUnitNum = int.Parse (tEMP_Arr [tEMP_I++].Trim ());
		tUnitPrice = int.Parse (tEMP_Arr [tEMP_I++].Trim ());
	}
}


public class FloorPro
{
	public int tId;
	public bool isVip;
	public int tUnlockLevel;
	public int tFloorType;
	/// <summary>
	/// Four columns in order: id, VIP flag, unlock level and floor type. The flag is true only when
	/// the trimmed text is exactly 1, so 2 or true count as false.
	/// </summary>
	public FloorPro (string text)
	{
		string[] tEMP_Arr = text.Split ('\t');//拆分 
		int tEMP_I = 0;//下标		
		tId = int.Parse (tEMP_Arr [tEMP_I++].Trim ());//第几列	
		isVip = tEMP_Arr [tEMP_I++].Trim () == "1";
		tUnlockLevel = int.Parse (tEMP_Arr [tEMP_I++].Trim ());
		tFloorType = int.Parse (tEMP_Arr [tEMP_I++].Trim ());
	}
}

public class CountryPro
{
	public CountryTypeEnum tId;
	public string tName;
	public string tChatColor;
	public CountryPro ()
	{
		
	}
}

public class RoleSelectHeroPro
{
	public int tId;
	public CountryPro mCountryPro;
	public HeroPro mHeroPro;
	public RoleSelectHeroPro ()
	{
		
	}
}

public class SecretShopPro
{
	public int tId;
	public RewardGoodPro mRewardGoodPro;
	public PriceType tPriceType;
	public int tPrice;
	public int tCanBuyNum;
}

public class SecretShopRefreshPro
{
	public int tId;
	public string tRefreshTimeStr;
}

public class PayFirstRewardGoodPro
{
	public RewardGoodPro mRewardGoodPro;
	public string tWorthStr;
}
public class PayFirstRewardPro
{
	public int tId;
	public string tTitle;
	public string tUserDesc;
	/// <summary>
	/// First-pay reward goods, each paired with its worth text, in a list that starts empty.
	/// </summary>
	public List<PayFirstRewardGoodPro> mPayFirstRewardGoodProList = new List<PayFirstRewardGoodPro>();
}

public class GuidePro : IComparable
{
	public GuildeProIdEnum tId;
	public int tStepId;
	public string tGameObject;
	public int[] mValue;
	public string[] mValueStr;
	public GuideTypeEnum tType;
	public GuideSendTypeEnum mGuideSendTypeEnum;
	/// <summary>
	/// Orders guide steps by guide id, then by step id within the same guide, so (2,1) comes before
	/// (2,3), which comes before (3,0). The argument must be a GuidePro.
	/// </summary>
	public int CompareTo (object obj)
	{
		GuidePro temp = obj as GuidePro;
		int flag = tId.CompareTo (temp.tId);
		if (flag != 0) {
			return flag;
		} else {
			flag = tStepId.CompareTo (temp.tStepId);
			return flag;
		}	
	}
}

public class GuideTriggerPro
{
	public GuideTriggerIdEnum tId;
	public GuideTriggerTypeEnum tType;
	public int tTriggerId;
	/// <summary>
	/// The guide that this trigger refers to, as a GuildeProIdEnum value matching GuidePro.tId.
	/// </summary>
	public GuildeProIdEnum tGuideProId;
}

public class ExchangeCardPro
{
	public int tId;
	public string tDescForUser;
}

public class SkillAdditionDescPro
{
	public AdditionType tId;
	public string addStr;
	public string subStr;
	/// <summary>
	/// Reads an addition type and its two texts, trimmed. With fewer than three columns it logs and
	/// returns, leaving tId at its default and both strings null.
	/// </summary>
	public SkillAdditionDescPro(string str)
	{
		string[] tEMP_Arr = str.Split('\t');
		int length = 3;
		if(tEMP_Arr.Length < length)
		{
			Debuger.LogError("Length not enough ,length :" + tEMP_Arr.Length + "needLenth:" + length);
			return;
		}
		int index = 0;
		tId = (AdditionType)(int.Parse(tEMP_Arr[index++].Trim()));
		addStr = tEMP_Arr[index++].Trim();
		subStr = tEMP_Arr[index++].Trim();
	}
}

//等级背包使用的行动类型
public class ItemUseNumData
{
	public int tActionType;
	public int tNum;
}

public class PrestigeShopPro
{
	public int tId;
	public int tShowType;
	/// <summary>
	/// Two levels of show grouping, each an int with its display name.
	/// </summary>
	public string tShowTypeName;
	public int tShowType2;
	public string tShowType2Name;
	public int tCostPrestige;
	public int tBuyLimit;
	public int tIsNeedShow;
	public RewardGoodPro mRewardGoodPro;
}

public class PayOneRewardPro
{
	public int tId;
	public PaymentPro mPaymentPro;
	public string tUserSeeDesc;
	public string tRewardDesc;
	public RuleRewardPro mRuleRewardPro;
}

public class PaySumRewardPro
{
	public int tId;
	public string tUserSeeDesc;
	public string tRewardDesc;
	public RuleRewardPro mRuleRewardPro;
	public int tPayGold;
}

//战力和积分的比率
public class FightingScorePro
{
	public int tTotalNum;
	public int tDieNum;
	public int tScore;

	public FightingScorePro() {}

	/// <summary>
	/// Needs three columns: total count, death count and score. Each is parsed with TryParse, so a
	/// bad value is logged, its field is set to 0 and the remaining columns are still read. A short
	/// row is logged and leaves all three fields at 0.
	/// </summary>
	public FightingScorePro(string text) {
		string[] tEMP_Arr = text.Split ('\t');//拆分 
		int tEMP_Length = 3;//下标
		if(tEMP_Arr.Length < tEMP_Length)
		{
			Debuger.LogError(" FightingScorePro Error need " + tEMP_Length + "row but only " + tEMP_Arr.Length);
		}
		else
		{
			int index = 0;//下标		
			string ERRINFO = "Load FightingScroePro error where {0} : {1} not {2}";
			if(!int.TryParse(tEMP_Arr[index++].Trim(),out tTotalNum))
			{
				Debuger.LogError(string.Format(ERRINFO , "tTotalNum" , tEMP_Arr[index-1] , "int"));
			}
			if(!int.TryParse(tEMP_Arr[index++].Trim(),out tDieNum))
			{
				Debuger.LogError(string.Format(ERRINFO , "tDieNum" , tEMP_Arr[index-1].Trim() , "int"));
			}
			if(!int.TryParse(tEMP_Arr[index++].Trim(),out tScore))
			{
				Debuger.LogError(string.Format(ERRINFO , "tScore" , tEMP_Arr[index-1].Trim() , "int"));
			}
		}
	}
}
