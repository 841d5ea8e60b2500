/*
 * 配置表管理器（挂在 GlobalModule 上）。GetData 按顺序从 recommendServerManager.tTableUrl 用 WWW 读取每张表：
 * 每张表一个 UTF-8、制表符分隔的文本文件（表名.txt），一行一条记录，空行跳过。自带解析函数的行类直接拿整行；
 * 其余的按下面各表注释里的列顺序逐列读取。缺少的尾列读作 0 或空串；一列里的列表用 '|' 分隔，
 * 一个奖励写作 "表类型:id:数量"。读完后设 isFinishDownload 并继续进入游戏。
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Holds every configuration table in memory. Row loaders run in the fixed order built in
/// InitLoader, and each loader links its row to objects from tables read before it, so a table's
/// place in that order decides which lookups can succeed. After the last table, FinishLoad derives
/// maxima and cross-links, and PacketManager is then notified through OnTableLoaded.
/// </summary>
public class DownLoadDataManger : MonoBehaviour
{
	/// <summary>
	/// Set false by GetData and set true only at the end of the coroutine, after FinishLoad has run
	/// and before PacketManager.OnTableLoaded is called.
	/// </summary>
	public bool isFinishDownload = false;

	/// <summary>
	/// Filled only by LoadErrcodeLocal from the bundled Resources file. ClearAllTable skips this
	/// field by its name, so error texts survive a table reload.
	/// </summary>
	public Dictionary<Errcode, ErrCodePro> mErrCodeProList = new Dictionary<Errcode, ErrCodePro>();

	public Dictionary<CommonColorTypeEnum, CommonColorTypePro> mCommonColorTypeList = new Dictionary<CommonColorTypeEnum, CommonColorTypePro>();
	public Dictionary<ColorEnum, ColorPro> mColorProList = new Dictionary<ColorEnum, ColorPro>();
	public Dictionary<AttrType, UserAttrPro> mUserAttrProList = new Dictionary<AttrType, UserAttrPro>();
	public Dictionary<CountryTypeEnum, CountryPro> mCountryProList = new Dictionary<CountryTypeEnum, CountryPro>();
	public Dictionary<IntProEnum, IntPro> mIntProList = new Dictionary<IntProEnum, IntPro>();
	public Dictionary<StrProEnum, StrPro> mStrProList = new Dictionary<StrProEnum, StrPro>();
	public Dictionary<int, NumPro> mNumProList = new Dictionary<int, NumPro>();
	public Dictionary<string, SceneStrPro> mSceneStrProDic = new Dictionary<string, SceneStrPro>();
	public Dictionary<int, GemEffectPro> mGemEffectProList = new Dictionary<int, GemEffectPro>();
	public Dictionary<int, SkillEffectPro> mSkillEffectProList = new Dictionary<int, SkillEffectPro>();
	public Dictionary<int, SkillTimePro> mSkillTimePro = new Dictionary<int, SkillTimePro>();
	public Dictionary<int, SkillPro> skillProList = new Dictionary<int, SkillPro>();
	public Dictionary<AdditionType, SkillAdditionDescPro> mSkillAdditionDescProDic = new Dictionary<AdditionType, SkillAdditionDescPro>();
	public Dictionary<int, HeroSpeakPro> mHeroSpeakProList = new Dictionary<int, HeroSpeakPro>();
	public Dictionary<int, RankerPro> rankerProList = new Dictionary<int, RankerPro>();
	public Dictionary<RankerTypeEnum, RankerTypeByLvPro> mRankerTypeProList = new Dictionary<RankerTypeEnum, RankerTypeByLvPro>();
	public Dictionary<RankerSkillTypeEnum, RankerTelentProListByType> mRankerTelentProList = new Dictionary<RankerSkillTypeEnum, RankerTelentProListByType>();
	public Dictionary<RankerTypeEnum, RankerTelentTypeList> mRankerTelentTypeProList = new Dictionary<RankerTypeEnum, RankerTelentTypeList>();
	public Dictionary<HeroColorTypeEnum, HeroColorPro> mHeroColorProList = new Dictionary<HeroColorTypeEnum, HeroColorPro>();
	public Dictionary<int, ItemPro> mItemProList = new Dictionary<int, ItemPro>();
	public Dictionary<GemColorType, GemColorTypePro> mGemColorTypeProList = new Dictionary<GemColorType, GemColorTypePro>();
	public Dictionary<int, GemPro> mGemProList = new Dictionary<int, GemPro>();
	public Dictionary<int, EquipPro> mEquipProList = new Dictionary<int, EquipPro>();
	public Dictionary<int, OfficerPro> mOfficerProList = new Dictionary<int, OfficerPro>();
	public Dictionary<int, BanneretPro> mBanneretProList = new Dictionary<int, BanneretPro>();
	public Dictionary<int, OfficerStarPro> mOfficerStarProList = new Dictionary<int, OfficerStarPro>();
	public Dictionary<int, HeroPro> heroProList = new Dictionary<int, HeroPro>();
	public Dictionary<int, HeroNamePro> mHeroNameProList = new Dictionary<int, HeroNamePro>();
	public Dictionary<int, RoleSelectHeroPro> mRoleSelectHeroProList = new Dictionary<int, RoleSelectHeroPro>();
	public Dictionary<int, LevelInfoPro> mLevelInfoProList = new Dictionary<int, LevelInfoPro>();
	public Dictionary<int, WineLevelInfoPro> mWineLevelInfoPro = new Dictionary<int, WineLevelInfoPro>();
	public Dictionary<int, VipLvPro> mVipLvProList = new Dictionary<int, VipLvPro>();
	public Dictionary<int, ShopPro> mShopProList = new Dictionary<int, ShopPro>();
	/// <summary>
	/// Keyed first by the ShopPro id, then by VIP level, one VipShopPro per pair.
	/// </summary>
	public Dictionary<int, Dictionary<int, VipShopPro>> mVipShopProList = new Dictionary<int, Dictionary<int, VipShopPro>>();
	public List<QuickBuyPro> mQuickBuyProList = new List<QuickBuyPro>();
	public Dictionary<int, BuildCdPricePro> mBuildCdPriceProList = new Dictionary<int, BuildCdPricePro>();
	public Dictionary<BuildProIdEnum, BuildPro> mBuildProList = new Dictionary<BuildProIdEnum, BuildPro>();
	public Dictionary<int, FloorPro> mFloorProList = new Dictionary<int, FloorPro>();
	public Dictionary<int, RuleRewardPro> mRuleRewardProList = new Dictionary<int, RuleRewardPro>();
	public Dictionary<int, GatePro> gateProList = new Dictionary<int, GatePro>();
	public Dictionary<int, GateChapterPro> gateChapterProList = new Dictionary<int, GateChapterPro>();
	/// <summary>
	/// Keyed by the first column of GateHeroPro, holding HeroData objects built straight from table
	/// columns rather than from a player's own heroes.
	/// </summary>
	public Dictionary<int, HeroData> gateHeroProData = new Dictionary<int, HeroData>();
	public Dictionary<int, CustomGatePro> mCustomGateProList = new Dictionary<int, CustomGatePro>();
	/// <summary>
	/// Every ElitePro row, including activity dungeons whose chapter id is 0; activity loaders look
	/// elites up here.
	/// </summary>
	public Dictionary<int, ElitePro> mAllEliteProList = new Dictionary<int, ElitePro>();
	/// <summary>
	/// Only elites whose chapter id matches an EliteChapterPro row; filled by LoadEliteChapterPro,
	/// and FinishLoad scans only this dictionary.
	/// </summary>
	public Dictionary<int, ElitePro> mEliteProList = new Dictionary<int, ElitePro>();
	public Dictionary<int, EliteChapterPro> mEliteChapterPro = new Dictionary<int, EliteChapterPro>();
	public Dictionary<int, ArenaExchangePro> mArenaExchangeProList = new Dictionary<int, ArenaExchangePro>();
	public Dictionary<int, PaymentPro> mPaymentProList = new Dictionary<int, PaymentPro>();
	public Dictionary<int, PayOneRewardPro> mPayOneRewardProDic = new Dictionary<int, PayOneRewardPro>();
	public Dictionary<int, PaySumRewardPro> mPaySumRewardProDic = new Dictionary<int, PaySumRewardPro>();
	/// <summary>
	/// A single object; if the table has several rows, the last one read is kept.
	/// </summary>
	public PayFirstRewardPro mPayFirstRewardPro;
	public Dictionary<int, SignInPro> mSignInProList = new Dictionary<int, SignInPro>();
	public Dictionary<int, SystemMailPro> mSystemMailProList = new Dictionary<int, SystemMailPro>();
	public Dictionary<int, MailPro> mMailProList = new Dictionary<int, MailPro>();
	public Dictionary<int, ItemBoxPro> mItemBoxProList = new Dictionary<int, ItemBoxPro>();
	public Dictionary<int, LuckyBoxPro> mLuckyBoxProDic = new Dictionary<int, LuckyBoxPro>();
	public Dictionary<int, ActivityAdvancePro> mActivityAdvanceProList = new Dictionary<int, ActivityAdvancePro>();
	public Dictionary<int, ActivityPro> mActivityProList = new Dictionary<int, ActivityPro>();
	/// <summary>
	/// Keyed by devil id, then by layer number.
	/// </summary>
	public Dictionary<int, Dictionary<int, ActivityDevilPro>> mActivityDevilProList = new Dictionary<int, Dictionary<int, ActivityDevilPro>>();
	public Dictionary<int, ActivityTreasurePro> mActivityTreasureProList = new Dictionary<int, ActivityTreasurePro>();
	public Dictionary<int, ActivityTreasureSliverPro> mActivityTreasureSliverProList = new Dictionary<int, ActivityTreasureSliverPro>();
	public Dictionary<int, ActivityTreasureEventPro> mActivityTreasureEventProList = new Dictionary<int, ActivityTreasureEventPro>();
	public Dictionary<TaskMainTypeEnum, TaskMainTypePro> mTaskMainTypeProList = new Dictionary<TaskMainTypeEnum, TaskMainTypePro>();
	public Dictionary<int, TaskMainPro> mTaskMainProList = new Dictionary<int, TaskMainPro>();
	public Dictionary<TaskDailyTypeEnum, TaskDailyTypePro> mTaskDailyTypeProList = new Dictionary<TaskDailyTypeEnum, TaskDailyTypePro>();
	public Dictionary<int, TaskDailyPro> mTaskDailyProList = new Dictionary<int, TaskDailyPro>();
	public Dictionary<int, SecretShopPro> mSecretShopProList = new Dictionary<int, SecretShopPro>();
	public Dictionary<int, SecretShopRefreshPro> mSecretShopRefreshPro = new Dictionary<int, SecretShopRefreshPro>();
	public Dictionary<int, PrestigeShopPro> mPrestigeShopProDic = new Dictionary<int, PrestigeShopPro>();
	/// <summary>
	/// Keeps every row in file order, duplicates included, while mPrestigeShopProDic keeps only the
	/// last row per id.
	/// </summary>
	public List<PrestigeShopPro> mPrestigeShopProList = new List<PrestigeShopPro>();
	public Dictionary<int, ExchangeCardPro> mExchangeCardProList = new Dictionary<int, ExchangeCardPro>();
	public Dictionary<int, StudentRewardPro> mStudentRewardProList = new Dictionary<int, StudentRewardPro>();
	public List<GuidePro> mGuideProList = new List<GuidePro>();
	/// <summary>
	/// These three dictionaries split GuideTriggerPro rows by trigger type, each keyed by its
	/// trigger value.
	/// </summary>
	public Dictionary<int, GuideTriggerPro> mGuideTriggerProLvList = new Dictionary<int, GuideTriggerPro>();
	public Dictionary<int, GuideTriggerPro> mGuideTriggerProGateList = new Dictionary<int, GuideTriggerPro>();
	public Dictionary<int, GuideTriggerPro> mGuideTriggerProTaskMainList = new Dictionary<int, GuideTriggerPro>();
	public Dictionary<int, OnlineRewardPro> mOnlineRewardProDic = new Dictionary<int, OnlineRewardPro>();
	public Dictionary<int, NewRewardPro> mNewRewardProDic = new Dictionary<int, NewRewardPro>();
	public Dictionary<int, GoldExchangePro> mGoldExchangeProDic = new Dictionary<int, GoldExchangePro>();
	public List<GoldExchangeNumPro> mGoldExchangeNumProList = new List<GoldExchangeNumPro>();
	public List<LoadingShowHeroPro> mLoadingShowHeroProList = new List<LoadingShowHeroPro>();
	public List<LoadingShowTipsPro> mLoadingShowTipsProList = new List<LoadingShowTipsPro>();
	public List<FightDialoguePro> mFightDialogueProList = new List<FightDialoguePro>();
	public List<FightingScorePro> mFightingScoreProList = new List<FightingScorePro>();
	public Dictionary<FightingTimeTypeEnum, FightingTimePro> mFightingTimePro = new Dictionary<FightingTimeTypeEnum, FightingTimePro>();
	public Dictionary<FightingValuePowerEnum, FightingValuePowerPro> mFightingValuePowerDic = new Dictionary<FightingValuePowerEnum, FightingValuePowerPro>();
	public Dictionary<int, StarSoulPro> mStarSoulProDic = new Dictionary<int, StarSoulPro>();
	public Dictionary<int, StarSoulLinePro> mStarSoulLineProDic = new Dictionary<int, StarSoulLinePro>();
	/// <summary>
	/// File-ordered copy of the rows that mStarSoulLineProDic keys by id.
	/// </summary>
	public List<StarSoulLinePro> mStarSoulLineProList = new List<StarSoulLinePro>();
	public Dictionary<int, StarSoulLayerPro> mStarSoulLayerProDic = new Dictionary<int, StarSoulLayerPro>();
	public Dictionary<int, AnnouncementPro> mAnnouncementProDic = new Dictionary<int, AnnouncementPro>();
	public Dictionary<int, RaidersPro> mRaidersProDic = new Dictionary<int, RaidersPro>();
	public Dictionary<int, ExplanationPro> mExplanationProDic = new Dictionary<int, ExplanationPro>();
	public List<PropsLootPro> LootList = new List<PropsLootPro>();

	// 由表计算出的值
	public int mUserMaxLv;
	/// <summary>
	/// The highest GuidePro id, recomputed by FinishLoad on each load.
	/// </summary>
	public GuildeProIdEnum mMaxGuideProId;
	/// <summary>
	/// Largest tPayGold among PaySumRewardPro rows, or 0 when that table is empty.
	/// </summary>
	public int mMaxPaySumGold;
	/// <summary>
	/// Stays null when no chapter-linked elite's open condition names a known gate.
	/// </summary>
	public GatePro mFirstEliteOpenGate;

	/// <summary>
	/// One parser per table; it receives a single non-empty line and stores what it parses into
	/// this object's fields.
	/// </summary>
	private delegate void LineLoader(string line);
	/// <summary>
	/// mTableNameArr and mLoaderArr are parallel: the loader at index i parses the table named at
	/// index i. Both are built once by InitLoader.
	/// </summary>
	private string[] mTableNameArr;
	private LineLoader[] mLoaderArr;

	/// <summary>
	/// 读取本地错误码文字表 Resources/Table/ErrCode（每行: id \t 文字）
	/// </summary>
	public void LoadErrcodeLocal()
	{
		// Cleared first so a repeated call does not keep ids that are no longer in the file.
		mErrCodeProList.Clear();
		// Resources.Load returns null when the asset is absent or not text; the dictionary then
		// stays empty and GetErrCodeStr falls back to its numeric text.
		TextAsset textAsset = Resources.Load("Table/ErrCode") as TextAsset;
		if (textAsset == null)
		{
			Debuger.LogError("LoadErrcodeLocal Table/ErrCode not found");
			return;
		}
		foreach (string line in SplitLines(textAsset.text))
		{
			string[] arr = line.Split('\t');
			ErrCodePro pro = new ErrCodePro();
			// Unlike LoadTable there is no per-row catch here, so a first column that int.Parse
			// rejects throws out of this method and the remaining rows are not read.
			pro.mErrcodeId = (Errcode)int.Parse(arr[0].Trim());
			// A row with no tab keeps its id but gets an empty text.
			pro.mErrCodeStr = arr.Length > 1 ? arr[1].Trim() : string.Empty;
			// Indexer assignment, so a repeated id keeps the last row's text.
			mErrCodeProList[pro.mErrcodeId] = pro;
		}
	}

	/// <summary>
	/// 错误码对应的文字，没有时返回 "错误码:id"
	/// </summary>
	public string GetErrCodeStr(int errCode)
	{
		ErrCodePro pro;
		if (mErrCodeProList.TryGetValue((Errcode)errCode, out pro))
		{
			return pro.mErrCodeStr;
		}
		// Example: with no entry for 1005 the result is "错误码:1005".
		return "错误码:" + errCode;
	}

	public void GetData()
	{
		// Reset before starting so anything polling the flag sees the reload as unfinished.
		isFinishDownload = false;
		// The download runs as a Unity coroutine on this component, one table per yield.
		StartCoroutine(DownLoadAllTable());
	}

	IEnumerator DownLoadAllTable()
	{
		// Starting from empty collections means a second GetData rebuilds the tables instead of
		// merging new rows into old ones.
		ClearAllTable();
		string url = Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl;
		// Guarantees a separator before the file name: a base of "abc" becomes "abc/", so the
		// request is "abc/ItemPro.txt".
		if (!url.EndsWith("/"))
		{
			url += "/";
		}
		string[] nameArr = GetTableNameArr();
		// Tables are requested one at a time in name-array order, because loaders resolve
		// references against tables already read.
		for (int i = 0; i < nameArr.Length; i++)
		{
			WWW www = new WWW(url + nameArr[i] + ".txt");
			// Yielding the WWW object suspends the coroutine until that request finishes.
			yield return www;
			// A failed download is logged and that table is left empty; loading continues, and
			// later loaders that look into it log not-found and keep null links.
			if (!string.IsNullOrEmpty(www.error))
			{
				Debuger.LogError("DownLoad table err, table = " + nameArr[i] + " err = " + www.error);
			}
			else
			{
				LoadTable(nameArr[i], www.text);
			}
			if (LoadingManger.Instance != null)
			{
				// Progress counts finished tables, e.g. after the 10th of 90 the bar gets 10/90,
				// about 0.111, and the last table gives exactly 1.
				LoadingManger.Instance.UpdateBar((i + 1) / (float)nameArr.Length);
				// 第一次进入时 Loading 界面还没有提示表，读到后补一条
				if (nameArr[i] == "LoadingShowTipsPro" && mLoadingShowTipsProList.Count > 0)
				{
					// Random.Range with int arguments excludes the upper bound, so the index is
					// always within 0 to Count-1.
					LoadingManger.Instance.tipsLabel.text = mLoadingShowTipsProList[UnityEngine.Random.Range(0, mLoadingShowTipsProList.Count)].tDesc;
				}
			}
		}
		// Derived values need every table, so FinishLoad runs before the flag is set and before
		// PacketManager is told.
		FinishLoad();
		isFinishDownload = true;
		Debuger.Log("DownLoad table finish, table num = " + nameArr.Length);
		PacketManager.Instance.OnTableLoaded();
	}

	/// <summary>
	/// 全部表名，按加载顺序（后面的表会用到前面的表）
	/// </summary>
	public string[] GetTableNameArr()
	{
		// InitLoader builds the arrays on first use, so this can be called before any download.
		InitLoader();
		return mTableNameArr;
	}

	/// <summary>
	/// 解析一张表的文本。出错的行记录日志后跳过
	/// </summary>
	public void LoadTable(string tableName, string text)
	{
		// Needed because LoadTable can be called directly, without GetData having built the
		// arrays.
		InitLoader();
		int index = Array.IndexOf(mTableNameArr, tableName);
		// A name not registered in InitLoader is logged and its text ignored.
		if (index < 0)
		{
			Debuger.LogError("LoadTable unknown table = " + tableName);
			return;
		}
		// lineNo counts only non-empty lines, so the row number in an error log is the position
		// among non-empty lines, not the raw file line.
		int lineNo = 0;
		foreach (string line in SplitLines(text))
		{
			lineNo++;
			// Each row is parsed in its own try, so one bad row is logged and skipped while the
			// rest of the table still loads.
			try
			{
				// A row whose loader throws before its final dictionary assignment is not stored;
				// loaders that store early and then throw leave that row stored.
				mLoaderArr[index](line);
			}
			catch (Exception e)
			{
				Debuger.LogError("LoadTable " + tableName + " row " + lineNo + " err: " + e.Message);
			}
		}
	}

	/// <summary>
	/// Splits table text into rows: a null or empty text gives an empty list.
	/// </summary>
	private static List<string> SplitLines(string text)
	{
		List<string> lineList = new List<string>();
		if (string.IsNullOrEmpty(text))
		{
			return lineList;
		}
		// A leading UTF-8 byte order mark is removed so the first row's first column parses as a
		// number.
		foreach (string src in text.TrimStart('\uFEFF').Split('\n'))
		{
			// Removing a trailing '\r' lets files with CRLF line ends parse the same as LF files.
			string line = src.TrimEnd('\r');
			// Lines of only whitespace are dropped, but kept lines keep their leading and inner
			// spaces; TableRow trims each column itself.
			if (line.Trim().Length > 0)
			{
				lineList.Add(line);
			}
		}
		return lineList;
	}

	/// <summary>
	/// Adding name and loader in one call keeps the two lists index-aligned.
	/// </summary>
	private void AddLoader(List<string> nameList, List<LineLoader> loaderList, string name, LineLoader loader)
	{
		nameList.Add(name);
		loaderList.Add(loader);
	}

	private void InitLoader()
	{
		// Non-null name array means both arrays are already built, so repeated calls are cheap and
		// registration happens once.
		if (mTableNameArr != null)
		{
			return;
		}
		List<string> n = new List<string>();
		List<LineLoader> l = new List<LineLoader>();
		// The order below is the download and parse order. For example SkillPro follows
		// SkillTimePro and SkillEffectPro, HeroPro follows HeroColorPro, RankerPro, SkillPro and
		// HeroSpeakPro, and RuleRewardPro follows every table its rewards can name; moving a table
		// ahead of one it reads leaves its links null with not-found logs.
		AddLoader(n, l, "CommonColorTypePro", LoadCommonColorTypePro);
		AddLoader(n, l, "ColorPro", LoadColorPro);
		AddLoader(n, l, "UserAttrPro", LoadUserAttrPro);
		AddLoader(n, l, "CountryPro", LoadCountryPro);
		AddLoader(n, l, "IntPro", LoadIntPro);
		AddLoader(n, l, "StrPro", LoadStrPro);
		AddLoader(n, l, "NumPro", LoadNumPro);
		// Tables whose row class parses its own line use inline loaders; each stores the row under
		// a key taken from the parsed object, so a repeated key keeps the last row.
		AddLoader(n, l, "SceneStrPro", delegate(string s) { SceneStrPro p = new SceneStrPro(s); mSceneStrProDic[p.tStrName] = p; });
		AddLoader(n, l, "GemEffectPro", delegate(string s) { GemEffectPro p = new GemEffectPro(s); mGemEffectProList[p.tId] = p; });
		AddLoader(n, l, "SkillEffectPro", delegate(string s) { SkillEffectPro p = new SkillEffectPro(s); mSkillEffectProList[p.tId] = p; });
		AddLoader(n, l, "SkillTimePro", delegate(string s) { SkillTimePro p = new SkillTimePro(s); mSkillTimePro[p.tSkillId] = p; });
		AddLoader(n, l, "SkillAdditionDescPro", delegate(string s) { SkillAdditionDescPro p = new SkillAdditionDescPro(s); mSkillAdditionDescProDic[p.tId] = p; });
		AddLoader(n, l, "SkillPro", LoadSkillPro);
		AddLoader(n, l, "HeroSpeakPro", delegate(string s) { HeroSpeakPro p = new HeroSpeakPro(s); mHeroSpeakProList[p.tId] = p; });
		AddLoader(n, l, "RankerPro", LoadRankerPro);
		AddLoader(n, l, "RankerTypePro", LoadRankerTypePro);
		AddLoader(n, l, "RankerTelentPro", LoadRankerTelentPro);
		AddLoader(n, l, "RankerTelentTypePro", LoadRankerTelentTypePro);
		AddLoader(n, l, "HeroColorPro", LoadHeroColorPro);
		AddLoader(n, l, "ItemPro", LoadItemPro);
		AddLoader(n, l, "GemColorTypePro", LoadGemColorTypePro);
		AddLoader(n, l, "GemPro", LoadGemPro);
		AddLoader(n, l, "EquipPro", LoadEquipPro);
		AddLoader(n, l, "OfficerPro", LoadOfficerPro);
		AddLoader(n, l, "BanneretPro", LoadBanneretPro);
		AddLoader(n, l, "OfficerStarPro", LoadOfficerStarPro);
		AddLoader(n, l, "HeroPro", LoadHeroPro);
		AddLoader(n, l, "HeroNamePro", LoadHeroNamePro);
		AddLoader(n, l, "RoleSelectHeroPro", LoadRoleSelectHeroPro);
		AddLoader(n, l, "LevelInfoPro", LoadLevelInfoPro);
		AddLoader(n, l, "WineLevelInfoPro", LoadWineLevelInfoPro);
		AddLoader(n, l, "VipLvPro", LoadVipLvPro);
		AddLoader(n, l, "ShopPro", LoadShopPro);
		AddLoader(n, l, "VipShopPro", LoadVipShopPro);
		// List-backed tables keep every row in file order with no key and no duplicate check.
		AddLoader(n, l, "QuickBuyPro", delegate(string s) { mQuickBuyProList.Add(new QuickBuyPro(s)); });
		AddLoader(n, l, "BuildCdPricePro", LoadBuildCdPricePro);
		AddLoader(n, l, "BuildPro", LoadBuildPro);
		AddLoader(n, l, "FloorPro", delegate(string s) { FloorPro p = new FloorPro(s); mFloorProList[p.tId] = p; });
		AddLoader(n, l, "RuleRewardPro", LoadRuleRewardPro);
		AddLoader(n, l, "GatePro", LoadGatePro);
		AddLoader(n, l, "GateChapterPro", LoadGateChapterPro);
		AddLoader(n, l, "GateHeroPro", LoadGateHeroPro);
		AddLoader(n, l, "CustomGatePro", delegate(string s) { CustomGatePro p = new CustomGatePro(s); mCustomGateProList[p.tId] = p; });
		AddLoader(n, l, "ElitePro", LoadElitePro);
		AddLoader(n, l, "EliteChapterPro", LoadEliteChapterPro);
		AddLoader(n, l, "ArenaExchangePro", LoadArenaExchangePro);
		AddLoader(n, l, "PaymentPro", LoadPaymentPro);
		AddLoader(n, l, "PayOneRewardPro", LoadPayOneRewardPro);
		AddLoader(n, l, "PaySumRewardPro", LoadPaySumRewardPro);
		AddLoader(n, l, "PayFirstRewardPro", LoadPayFirstRewardPro);
		AddLoader(n, l, "SignInPro", LoadSignInPro);
		AddLoader(n, l, "SystemMailPro", LoadSystemMailPro);
		AddLoader(n, l, "MailPro", LoadMailPro);
		AddLoader(n, l, "ItemBoxPro", LoadItemBoxPro);
		AddLoader(n, l, "LuckyBoxPro", LoadLuckyBoxPro);
		// Requested under the file name ActivityAdvanceElitePro but fills mActivityAdvanceProList;
		// it must precede ActivityPro, whose advance rows look up that dictionary.
		AddLoader(n, l, "ActivityAdvanceElitePro", LoadActivityAdvanceElitePro);
		AddLoader(n, l, "ActivityPro", LoadActivityPro);
		AddLoader(n, l, "ActivityDevilPro", LoadActivityDevilPro);
		AddLoader(n, l, "ActivityTreasurePro", LoadActivityTreasurePro);
		AddLoader(n, l, "ActivityTreasureSliverPro", LoadActivityTreasureSliverPro);
		AddLoader(n, l, "ActivityTreasureEventPro", LoadActivityTreasureEventPro);
		AddLoader(n, l, "TaskMainTypePro", LoadTaskMainTypePro);
		AddLoader(n, l, "TaskMainPro", LoadTaskMainPro);
		AddLoader(n, l, "TaskDailyTypePro", LoadTaskDailyTypePro);
		AddLoader(n, l, "TaskDailyPro", LoadTaskDailyPro);
		AddLoader(n, l, "SecretShopPro", LoadSecretShopPro);
		AddLoader(n, l, "SecretShopRefreshPro", LoadSecretShopRefreshPro);
		AddLoader(n, l, "PrestigeShopPro", LoadPrestigeShopPro);
		AddLoader(n, l, "ExchangeCardPro", LoadExchangeCardPro);
		AddLoader(n, l, "StudentRewardPro", LoadStudentRewardPro);
		AddLoader(n, l, "GuidePro", LoadGuidePro);
		AddLoader(n, l, "GuideTriggerPro", LoadGuideTriggerPro);
		AddLoader(n, l, "OnlineRewardPro", delegate(string s) { OnlineRewardPro p = new OnlineRewardPro(s); mOnlineRewardProDic[p.tId] = p; });
		AddLoader(n, l, "NewRewardPro", delegate(string s) { NewRewardPro p = new NewRewardPro(s); mNewRewardProDic[p.tId] = p; });
		AddLoader(n, l, "GoldExchangePro", delegate(string s) { GoldExchangePro p = new GoldExchangePro(s); mGoldExchangeProDic[p.tUserAttrId] = p; });
		AddLoader(n, l, "GoldExchangeNumPro", delegate(string s) { mGoldExchangeNumProList.Add(new GoldExchangeNumPro(s)); });
		AddLoader(n, l, "LoadingShowHeroPro", delegate(string s) { mLoadingShowHeroProList.Add(new LoadingShowHeroPro(s)); });
		AddLoader(n, l, "LoadingShowTipsPro", delegate(string s) { mLoadingShowTipsProList.Add(new LoadingShowTipsPro(s)); });
		AddLoader(n, l, "FightDialoguePro", delegate(string s) { mFightDialogueProList.Add(new FightDialoguePro(s)); });
		AddLoader(n, l, "FightingScorePro", delegate(string s) { mFightingScoreProList.Add(new FightingScorePro(s)); });
		// The dictionary key is the row's tId cast to FightingTimeTypeEnum.
		AddLoader(n, l, "FightingTimePro", delegate(string s) { FightingTimePro p = new FightingTimePro(s); mFightingTimePro[(FightingTimeTypeEnum)p.tId] = p; });
		AddLoader(n, l, "FightingValuePowerPro", delegate(string s) { FightingValuePowerPro p = new FightingValuePowerPro(s); mFightingValuePowerDic[p.tFightingValuePowerEnum] = p; });
		AddLoader(n, l, "StarSoulPro", delegate(string s) { StarSoulPro p = new StarSoulPro(s); mStarSoulProDic[p.tId] = p; });
		// Each star soul line is stored twice: by id in the dictionary and in file order in the
		// list.
		AddLoader(n, l, "StarSoulLinePro", delegate(string s) { StarSoulLinePro p = new StarSoulLinePro(s); mStarSoulLineProDic[p.tId] = p; mStarSoulLineProList.Add(p); });
		AddLoader(n, l, "StarSoulLayerPro", delegate(string s) { StarSoulLayerPro p = new StarSoulLayerPro(s); mStarSoulLayerProDic[p.tId] = p; });
		AddLoader(n, l, "AnnouncementPro", delegate(string s) { AnnouncementPro p = new AnnouncementPro(s); mAnnouncementProDic[p.tId] = p; });
		AddLoader(n, l, "RaidersPro", delegate(string s) { RaidersPro p = new RaidersPro(s); mRaidersProDic[p.tId] = p; });
		AddLoader(n, l, "ExplanationPro", delegate(string s) { ExplanationPro p = new ExplanationPro(s); mExplanationProDic[p.tId] = p; });
		AddLoader(n, l, "PropsLootPro", delegate(string s) { LootList.Add(new PropsLootPro(s)); });
		// The lists become arrays only after every registration, so the two arrays always have the
		// same length.
		mTableNameArr = n.ToArray();
		mLoaderArr = l.ToArray();
	}

	/// <summary>
	/// 清空所有表（重新登录时重新读取）
	/// </summary>
	public void ClearAllTable()
	{
		// Type.GetFields with no flags returns public fields only, so every public dictionary and
		// list is emptied here, while private fields and the loader arrays stay as they are.
		foreach (System.Reflection.FieldInfo field in GetType().GetFields())
		{
			object value = field.GetValue(this);
			if (value is IDictionary)
			{
				// The skip is by field name; renaming the error code field would make a reload
				// clear it.
				if (field.Name != "mErrCodeProList")
				{
					((IDictionary)value).Clear();
				}
			}
			else if (value is IList)
			{
				((IList)value).Clear();
			}
		}
		// Private, so the reflection loop above never sees it and it is cleared by hand.
		mHeroIdOfItem.Clear();
		// Plain object fields are not collections, so they are reset here; the derived ints are
		// recomputed by FinishLoad instead.
		mPayFirstRewardPro = null;
		mFirstEliteOpenGate = null;
	}

	/// <summary>
	/// 所有表读完后：计算各个最大值、首个精英关卡等
	/// </summary>
	public void FinishLoad()
	{
		// Highest key of LevelInfoPro; 0 when that table is empty or failed.
		mUserMaxLv = 0;
		foreach (int lv in mLevelInfoProList.Keys)
		{
			mUserMaxLv = Math.Max(mUserMaxLv, lv);
		}
		// Sorting uses GuidePro's own comparison, so the list order afterwards depends on that
		// type, not on file order.
		mGuideProList.Sort();
		// Stays 0 when there are no guide rows, since only larger ids replace it.
		mMaxGuideProId = 0;
		foreach (GuidePro pro in mGuideProList)
		{
			if (pro.tId > mMaxGuideProId)
			{
				mMaxGuideProId = pro.tId;
			}
		}
		// 道具使用所得（RuleRewardPro 在道具表之后读）
		foreach (ItemPro pro in mItemProList.Values)
		{
			// Each item gets its own copy of its rule's rewards; a rule id of 0 or an unknown id
			// gives an empty list.
			pro.mRewardGoodProList = GetRuleRewardList(pro.tRuleId);
		}
		mMaxPaySumGold = 0;
		foreach (PaySumRewardPro pro in mPaySumRewardProDic.Values)
		{
			mMaxPaySumGold = Math.Max(mMaxPaySumGold, pro.tPayGold);
		}
		// 精英副本从开启条件（关卡id）最小的那一关开放
		mFirstEliteOpenGate = null;
		// Example: elites opening at gates 1010 and 1005 give gate 1005. Elites whose open
		// condition is not a gate id are skipped.
		foreach (ElitePro pro in mEliteProList.Values)
		{
			GatePro gatePro;
			if (gateProList.TryGetValue(pro.tOpenCondition, out gatePro) && (mFirstEliteOpenGate == null || gatePro.tId < mFirstEliteOpenGate.tId))
			{
				mFirstEliteOpenGate = gatePro;
			}
		}
		if (mFirstEliteOpenGate == null)
		{
			// The field stays null after this log, so readers of mFirstEliteOpenGate must handle
			// null.
			Debuger.LogError("FinishLoad first elite open gate not found");
		}
	}

	#region 查询
	public int GetIntProValue(IntProEnum id)
	{
		IntPro pro;
		if (mIntProList.TryGetValue(id, out pro))
		{
			// Missing ids return 0 after a log, so callers cannot tell a missing row from a
			// configured 0.
			return pro.tValue;
		}
		Debuger.LogError("GetIntProValue not found, id = " + id);
		return 0;
	}

	public string GetStrProValue(StrProEnum id)
	{
		StrPro pro;
		if (mStrProList.TryGetValue(id, out pro))
		{
			return pro.tValue;
		}
		Debuger.LogError("GetStrProValue not found, id = " + id);
		// Missing ids give an empty string after an error log.
		return string.Empty;
	}

	/// <summary>
	/// 章节、关卡的中文数字，没有配置时用阿拉伯数字
	/// </summary>
	public string GetNumStr(int num)
	{
		NumPro pro;
		if (mNumProList.TryGetValue(num, out pro))
		{
			// Example: 3 returns its configured name when NumPro has row 3, otherwise "3".
			return pro.tName;
		}
		return num.ToString();
	}

	public string GetSceneLanguageProStr(string strName)
	{
		SceneStrPro pro;
		// The null check comes first because Dictionary.TryGetValue throws on a null key; unknown
		// names give an empty string with no log.
		if (strName != null && mSceneStrProDic.TryGetValue(strName, out pro))
		{
			return pro.tValue;
		}
		return string.Empty;
	}

	public HeroPro GetHeroPro(int heroProId)
	{
		// Same lookup as GetHeroProNotErr, plus an error log when the id is absent; both return
		// null then.
		HeroPro pro = GetHeroProNotErr(heroProId);
		if (pro == null)
		{
			Debuger.LogError("GetHeroPro not found, heroProId = " + heroProId);
		}
		return pro;
	}

	public HeroPro GetHeroProNotErr(int heroProId)
	{
		HeroPro pro;
		// Silent variant for columns where 0 or an unknown id legitimately means no hero.
		heroProList.TryGetValue(heroProId, out pro);
		return pro;
	}

	/// <summary>
	/// 生成奖励：按表类型找到道具、装备、宝石、武将或属性，找不到时返回 null
	/// </summary>
	public RewardGoodPro CreateRewardPro(TableType tableType, int id, int num)
	{
		ICard card = null;
		switch (tableType)
		{
		// Each case checks the matching table; an id absent from it leaves card null.
		case TableType.TABLE_TYPE_NORMA_ITEM:
			if (mItemProList.ContainsKey(id)) card = mItemProList[id];
			break;
		case TableType.TABLE_TYPE_EQUIP:
			if (mEquipProList.ContainsKey(id)) card = mEquipProList[id];
			break;
		case TableType.TABLE_TYPE_GEM:
			if (mGemProList.ContainsKey(id)) card = mGemProList[id];
			break;
		case TableType.TABLE_TYPE_HERO:
			if (heroProList.ContainsKey(id)) card = heroProList[id];
			break;
		case TableType.TABLE_TYPE_ATTR:
			// For attribute rewards the id is cast to AttrType and looked up in the user attribute
			// table.
			if (mUserAttrProList.ContainsKey((AttrType)id)) card = mUserAttrProList[(AttrType)id];
			break;
		}
		// Any other table type, or an unknown id, is logged and yields null; Rewards() drops such
		// entries and Reward() returns them as null.
		if (card == null)
		{
			Debuger.LogError("CreateRewardPro not found, tableType = " + tableType + " id = " + id);
			return null;
		}
		// At load time this only finds cards in tables already read, which is why reward columns
		// depend on table order.
		return new RewardGoodPro(num, card);
	}

	/// <summary>
	/// 下一档徒弟等级奖励：等级高于已领取等级的最低一档，没有时返回 null
	/// </summary>
	public StudentRewardPro GetStudentRewardPro(int lv, int getRewardLv)
	{
		StudentRewardPro result = null;
		// Picks the lowest tLv strictly above getRewardLv; with rows 10, 20 and 30 and getRewardLv
		// 10 the result is the 20 row. When every level is claimed the result is null.
		foreach (StudentRewardPro pro in mStudentRewardProList.Values)
		{
			if (pro.tLv > getRewardLv && (result == null || pro.tLv < result.tLv))
			{
				result = pro;
			}
		}
		return result;
	}

	public bool IsCanGetStudentReward(int lv, int getRewardLv)
	{
		StudentRewardPro pro = GetStudentRewardPro(lv, getRewardLv);
		// Example: rows 10 and 20, claimed 10, lv 25 gives true; lv 15 gives false because 15 is
		// below 20. No next row gives false.
		return pro != null && lv >= pro.tLv;
	}

	/// <summary>
	/// 第 seatId 个阵位开放的玩家等级
	/// </summary>
	public int GetTroopOpenLv(int seatId)
	{
		int result = 0;
		// Lowest level whose unlocked troop count reaches seatId. Example: rows lv1 unlocking 2,
		// lv5 unlocking 3, lv10 unlocking 4 give 5 for seat 3.
		foreach (LevelInfoPro pro in mLevelInfoProList.Values)
		{
			if (pro.tUnLockTroopNum >= seatId && (result == 0 || pro.tLv < result))
			{
				result = pro.tLv;
			}
		}
		// 0 means no level unlocks that many seats.
		return result;
	}
	#endregion

	#region 列读取
	/// <summary>
	/// 一行的列读取器：按顺序逐列读，缺少的列读作 0 或空串
	/// </summary>
	public class TableRow
	{
		/// <summary>
		/// Reader over one row's tab-separated columns; mIndex is a cursor that every read advances
		/// by exactly one column.
		/// </summary>
		private string[] mColArr;
		private int mIndex;
		private DownLoadDataManger mManager;

		public TableRow(string line, DownLoadDataManger manager)
		{
			// string.Split keeps empty columns, so two adjacent tabs still count as one column.
			mColArr = line.Split('\t');
			mManager = manager;
		}

		public string Str()
		{
			// Reading past the last column yields an empty string, which is how missing trailing
			// columns become 0 or empty.
			string s = mIndex < mColArr.Length ? mColArr[mIndex].Trim() : string.Empty;
			mIndex++;
			return s;
		}

		public int Int()
		{
			// An empty column gives 0; non-numeric text makes int.Parse throw, and LoadTable's
			// per-row catch then drops the row.
			return ParseInt(Str());
		}

		public bool Bool()
		{
			// Only the value 1 is true; 2, 0 or an empty column are false.
			return Int() == 1;
		}

		/// <summary>
		/// Empty parts are skipped: "3|5||7" gives [3, 5, 7], and an empty column gives an empty
		/// array.
		/// </summary>
		public int[] Ints()
		{
			List<int> list = new List<int>();
			foreach (string s in Str().Split('|'))
			{
				if (s.Trim().Length > 0)
				{
					list.Add(ParseInt(s));
				}
			}
			return list.ToArray();
		}

		public string[] Strs()
		{
			string s = Str();
			// Unlike Ints, empty parts are kept: "a||b" gives three entries with an empty middle
			// one.
			return s.Length == 0 ? new string[0] : s.Split('|');
		}

		// 表类型:id:数量
		public RewardGoodPro Reward()
		{
			// Parses one "type:id:count" column; returns null when it has fewer than three parts
			// or the card is not found.
			return ParseReward(Str());
		}

		public List<RewardGoodPro> Rewards()
		{
			List<RewardGoodPro> list = new List<RewardGoodPro>();
			// An empty column splits to one empty part, which ParseReward turns into null, so the
			// result is an empty list.
			foreach (string s in Str().Split('|'))
			{
				// Malformed entries and unknown cards are skipped, so the list can be shorter than
				// the column's part count and indexes can shift against parallel columns.
				RewardGoodPro pro = ParseReward(s);
				if (pro != null)
				{
					list.Add(pro);
				}
			}
			return list;
		}

		private RewardGoodPro ParseReward(string s)
		{
			string[] arr = s.Split(':');
			// Fewer than three parts, for example an empty column, means no reward and no log.
			if (arr.Length < 3)
			{
				return null;
			}
			// Parts after the third are ignored; "1:1001:5" asks table type 1 for id 1001 with
			// count 5.
			return mManager.CreateRewardPro((TableType)ParseInt(arr[0]), ParseInt(arr[1]), ParseInt(arr[2]));
		}

		private static int ParseInt(string s)
		{
			s = s.Trim();
			// Invariant culture keeps parsing independent of device locale; an empty or blank
			// string reads as 0.
			return s.Length == 0 ? 0 : int.Parse(s, CultureInfo.InvariantCulture);
		}
	}

	private TableRow Row(string line)
	{
		// Every loader builds a fresh reader, so each row starts at column 0.
		return new TableRow(line, this);
	}

	private static V Get<K, V>(Dictionary<K, V> dic, K key, string what) where V : class
	{
		V value;
		// Logs the missing key and returns null (V must be a class), so loaders store a null link
		// and continue.
		if (!dic.TryGetValue(key, out value))
		{
			Debuger.LogError(what + " not found, id = " + key);
		}
		return value;
	}

	private List<RewardGoodPro> GetRuleRewardList(int ruleId)
	{
		RuleRewardPro pro;
		// Rule id 0 means no rewards and is not looked up; an unknown id also gives an empty list,
		// without a log.
		if (ruleId != 0 && mRuleRewardProList.TryGetValue(ruleId, out pro))
		{
			// Copying means each gate or item owns its list, so changing one does not change the
			// shared RuleRewardPro.
			return new List<RewardGoodPro>(pro.mRewardGoodProList);
		}
		return new List<RewardGoodPro>();
	}
	#endregion

	#region 各表
	// CommonColorTypePro: 颜色类型, 名字, RGB, 底图, 底图2
	void LoadCommonColorTypePro(string line)
	{
		TableRow r = Row(line);
		CommonColorTypePro p = new CommonColorTypePro();
		p.tCommonColorTypeEnum = (CommonColorTypeEnum)r.Int();
		p.tName = r.Str();
		p.tRGBColor = r.Str();
		p.tBgSpriteName = r.Str();
		p.tBgSpriteName2 = r.Str();
		mCommonColorTypeList[p.tCommonColorTypeEnum] = p;
	}

	// ColorPro: id, 名字, RGB
	void LoadColorPro(string line)
	{
		TableRow r = Row(line);
		ColorPro p = new ColorPro();
		p.tId = (ColorEnum)r.Int();
		p.tName = r.Str();
		p.tRGB = r.Str();
		mColorProList[p.tId] = p;
	}

	// UserAttrPro: 属性id(AttrType), 名字, 图片, 描述
	void LoadUserAttrPro(string line)
	{
		TableRow r = Row(line);
		UserAttrPro p = new UserAttrPro();
		p.tId = (AttrType)r.Int();
		p.tName = r.Str();
		p.tImg = r.Str();
		p.tDesc = r.Str();
		mUserAttrProList[p.tId] = p;
	}

	// CountryPro: 国家id, 名字, 聊天颜色
	void LoadCountryPro(string line)
	{
		TableRow r = Row(line);
		CountryPro p = new CountryPro();
		p.tId = (CountryTypeEnum)r.Int();
		p.tName = r.Str();
		p.tChatColor = r.Str();
		mCountryProList[p.tId] = p;
	}

	// IntPro: id(IntProEnum), 值, 说明
	void LoadIntPro(string line)
	{
		TableRow r = Row(line);
		IntPro p = new IntPro();
		p.tId = (IntProEnum)r.Int();
		p.tValue = r.Int();
		p.tDesc = r.Str();
		mIntProList[p.tId] = p;
	}

	// StrPro: id(StrProEnum), 文字
	void LoadStrPro(string line)
	{
		TableRow r = Row(line);
		StrPro p = new StrPro();
		p.tId = (StrProEnum)r.Int();
		p.tValue = r.Str();
		mStrProList[p.tId] = p;
	}

	// NumPro: 数字, 中文数字
	void LoadNumPro(string line)
	{
		TableRow r = Row(line);
		NumPro p = new NumPro();
		p.tId = r.Int();
		p.tName = r.Str();
		mNumProList[p.tId] = p;
	}

	// SkillPro: id, 消耗能量, 名字, 使用CD, 图片, 音效, 描述, 效果id列表(|), 技能表现id列表(|, SkillTimePro)
	void LoadSkillPro(string line)
	{
		TableRow r = Row(line);
		SkillPro p = new SkillPro();
		p.tId = r.Int();
		p.tCostEnergy = r.Int();
		p.tSkillName = r.Str();
		p.tUseCd = r.Int();
		p.tImg = r.Str();
		p.tAudioStr = r.Str();
		p.tDesc = r.Str();
		// Effect ids are stored raw here and handed to InitSkillEffectPro below together with the
		// effect table.
		p.effectProIdList.AddRange(r.Ints());
		// Timing ids resolve against SkillTimePro, loaded earlier; unknown ids are logged and
		// skipped, so the list can be shorter than the column.
		foreach (int timeId in r.Ints())
		{
			if (mSkillTimePro.ContainsKey(timeId))
			{
				p.skillTimeProList.Add(mSkillTimePro[timeId]);
			}
			else
			{
				Debuger.LogError("LoadSkillPro skillTimePro not found, id = " + timeId);
			}
		}
		p.InitSkillEffectPro(mSkillEffectProList);
		skillProList[p.tId] = p;
	}

	// RankerPro: id, 名字, 血, 攻, 防, 消耗军粮, CD, 军师类型, 图片, 开放武将颜色, 图标
	void LoadRankerPro(string line)
	{
		TableRow r = Row(line);
		RankerPro p = new RankerPro();
		p.tId = r.Int();
		p.tName = r.Str();
		p.tHp = r.Int();
		p.tAtk = r.Int();
		p.tDefend = r.Int();
		p.tCostForage = r.Int();
		p.tCd = r.Int();
		p.tRankerType = (RankerTypeEnum)r.Int();
		p.tImg = r.Str();
		p.tOpenHeroColor = (HeroColorTypeEnum)r.Int();
		p.tIcon = r.Str();
		rankerProList[p.tId] = p;
	}

	// RankerTypePro: 军师类型, 需要人物等级, 军师id(RankerPro)
	void LoadRankerTypePro(string line)
	{
		TableRow r = Row(line);
		RankerTypePro p = new RankerTypePro();
		p.tRankerType = (RankerTypeEnum)r.Int();
		p.UnLockLevel = r.Int();
		p.tRankerProId = r.Int();
		// RankerPro is loaded just before, so this link resolves unless the id is absent.
		p.mRankerPro = Get(rankerProList, p.tRankerProId, "RankerTypePro rankerPro");
		// Rows are grouped per ranker type, and inside a group keyed by unlock level; a repeated
		// type and level keeps the last row.
		if (!mRankerTypeProList.ContainsKey(p.tRankerType))
		{
			RankerTypeByLvPro byLv = new RankerTypeByLvPro();
			byLv.tRankerType = p.tRankerType;
			mRankerTypeProList[p.tRankerType] = byLv;
		}
		mRankerTypeProList[p.tRankerType].mRankerTypeProList[p.UnLockLevel] = p;
	}

	// RankerTelentPro: 天赋类型, 等级, 消耗积分, 增加值
	void LoadRankerTelentPro(string line)
	{
		TableRow r = Row(line);
		RankerTelentPro p = new RankerTelentPro();
		p.tTelentType = (RankerSkillTypeEnum)r.Int();
		p.tLv = r.Int();
		p.tCostPoint = r.Int();
		p.tIncValue = r.Int();
		// One group per talent type, keyed by talent level, created on the first row of that type.
		if (!mRankerTelentProList.ContainsKey(p.tTelentType))
		{
			RankerTelentProListByType byType = new RankerTelentProListByType();
			byType.tTelentType = p.tTelentType;
			mRankerTelentProList[p.tTelentType] = byType;
		}
		mRankerTelentProList[p.tTelentType].mRankerTelentProList[p.tLv] = p;
	}

	// RankerTelentTypePro: 天赋类型, 军师类型, 图片, 名字, 描述
	void LoadRankerTelentTypePro(string line)
	{
		TableRow r = Row(line);
		RankerTelentTypePro p = new RankerTelentTypePro();
		p.mRankerSkillTypeEnum = (RankerSkillTypeEnum)r.Int();
		p.mRankerTypeEnum = (RankerTypeEnum)r.Int();
		p.tImg = r.Str();
		p.tName = r.Str();
		p.tDesc = r.Str();
		// Grouped by ranker type, then keyed by talent type within the group.
		if (!mRankerTelentTypeProList.ContainsKey(p.mRankerTypeEnum))
		{
			RankerTelentTypeList typeList = new RankerTelentTypeList();
			typeList.mmRankerTypeEnum = p.mRankerTypeEnum;
			mRankerTelentTypeProList[p.mRankerTypeEnum] = typeList;
		}
		mRankerTelentTypeProList[p.mRankerTypeEnum].mRankerTelentTypeProList[p.mRankerSkillTypeEnum] = p;
	}

	// HeroColorPro: 颜色类型, 颜色名, 颜色加成, 转生消耗银两, 开放技能数, 通用颜色类型, 转生消耗列表(表类型:id:数量|...)
	void LoadHeroColorPro(string line)
	{
		TableRow r = Row(line);
		HeroColorPro p = new HeroColorPro();
		p.tColorType = (HeroColorTypeEnum)r.Int();
		p.tColorName = r.Str();
		p.tColorAdd = r.Int();
		p.tTurnCostSliver = r.Int();
		p.tOpenSkillNum = r.Int();
		p.mCommonColorTypePro = Get(mCommonColorTypeList, (CommonColorTypeEnum)r.Int(), "HeroColorPro commonColor");
		// Turn costs keep raw table type, id and count rather than a resolved card; a part with
		// fewer than three fields throws and LoadTable drops the whole row.
		foreach (string cost in r.Strs())
		{
			string[] arr = cost.Split(':');
			HeroTurnCost turnCost = new HeroTurnCost();
			turnCost.tTurnTableType = (TableType)int.Parse(arr[0]);
			turnCost.tTurnCostId = int.Parse(arr[1]);
			turnCost.tTurnCostNum = int.Parse(arr[2]);
			p.mHeroTurnCostList.Add(turnCost);
		}
		mHeroColorProList[p.tColorType] = p;
	}

	// ItemPro: id, 名字, 描述, 背包使用描述, 图片, 类型, 规则类型, 规则id, 出售价, 背包使用类型, 合成需要碎片数, 通用颜色类型, 获得途径, 可否出售, 碎片对应武将id(HeroPro, 0=无)
	void LoadItemPro(string line)
	{
		TableRow r = Row(line);
		ItemPro p = new ItemPro();
		p.tId = r.Int();
		p.tName = r.Str();
		p.tDesc = r.Str();
		p.tKitUseDesc = r.Str();
		p.tImg = r.Str();
		p.tType = (ItemTypeEnum)r.Int();
		p.tRuleType = (RuleTypeEnum)r.Int();
		p.tRuleId = r.Int();
		p.tSendPrice = r.Int();
		p.tKitBagUseType = (KitBagUseTypeEnum)r.Int();
		p.tNeedChipNum = r.Int();
		p.mCommonColorTypePro = Get(mCommonColorTypeList, (CommonColorTypeEnum)r.Int(), "ItemPro commonColor");
		p.tGetPath = r.Str();
		p.tIsCanSale = r.Int();
		// The hero id column is kept aside because HeroPro is read later; LoadHeroPro uses this
		// map to link the item to its hero.
		mHeroIdOfItem[p.tId] = r.Int();
		mItemProList[p.tId] = p;
	}
	// 碎片道具对应的武将id，武将表读完后连上
	private Dictionary<int, int> mHeroIdOfItem = new Dictionary<int, int>();

	// GemColorTypePro: 宝石颜色, 出售价
	void LoadGemColorTypePro(string line)
	{
		TableRow r = Row(line);
		GemColorTypePro p = new GemColorTypePro();
		p.tColorType = (GemColorType)r.Int();
		p.tSendPrice = r.Int();
		mGemColorTypeProList[p.tColorType] = p;
	}

	// GemPro: id, 名字, 描述, 图片, 等级, 转换消耗道具id, 转换消耗道具数, 转换消耗宝石数, 镶嵌价格类型, 镶嵌价格, 宝石类型, 宝石颜色, 效果id列表(|, GemEffectPro)
	void LoadGemPro(string line)
	{
		TableRow r = Row(line);
		GemPro p = new GemPro();
		p.tId = r.Int();
		p.tName = r.Str();
		p.tDesc = r.Str();
		p.tImg = r.Str();
		p.tLevel = r.Int();
		p.tTurnCostItemId = r.Int();
		p.tTurnCostNum = r.Int();
		p.tTurnCostGemNum = r.Int();
		p.tInlayCostPriceType = r.Int();
		p.tInlayCostPriceNum = r.Int();
		p.tGemTypeId = (GemTypeEnum)r.Int();
		p.tGemColorType = (GemColorType)r.Int();
		p.mGemColorTypePro = Get(mGemColorTypeProList, p.tGemColorType, "GemPro gemColor");
		// Unknown effect ids are logged and skipped, so the gem keeps only the effects that
		// resolved.
		foreach (int effectId in r.Ints())
		{
			GemEffectPro effect = Get(mGemEffectProList, effectId, "GemPro gemEffect");
			if (effect != null) p.mGemEffectProList.Add(effect);
		}
		// Runs after the effect list is filled, so it sees every resolved effect.
		p.ResetAdditionData();
		mGemProList[p.tId] = p;
	}

	// EquipPro: id, 名字, 描述, 图片, 类型, 初始值, 成长, 最高等级, 升级系数, 进阶id, 进阶价格类型, 进阶价格, 宝石孔数, 出售系数, 通用颜色类型, 宝石类型1, 宝石类型2, 宝石类型3, 效果id列表(|), 进阶消耗(表类型:id:数量|...)
	void LoadEquipPro(string line)
	{
		TableRow r = Row(line);
		EquipPro p = new EquipPro();
		p.tId = r.Int();
		p.tName = r.Str();
		p.tDesc = r.Str();
		p.tImg = r.Str();
		p.tType = (EquipType)r.Int();
		p.tInitValueRate = r.Int();
		p.tLvGrowUpRate = r.Int();
		p.tMaxLv = r.Int();
		p.tLvUpArgs = r.Int();
		p.tNextId = r.Int();
		p.tTurnPriceType = (PriceType)r.Int();
		p.tTurnCostPrice = r.Int();
		p.tMaxGemNum = r.Int();
		p.tSendPriceArgs = r.Int();
		p.mCommonColorTypePro = Get(mCommonColorTypeList, (CommonColorTypeEnum)r.Int(), "EquipPro commonColor");
		p.tGemId1Type1 = r.Int();
		p.tGemId1Type2 = r.Int();
		p.tGemId1Type3 = r.Int();
		// The three gem slot types are also kept as an array in column order.
		p.tGemIdType = new int[] { p.tGemId1Type1, p.tGemId1Type2, p.tGemId1Type3 };
		foreach (int effectId in r.Ints())
		{
			GemEffectPro effect = Get(mGemEffectProList, effectId, "EquipPro gemEffect");
			if (effect != null) p.mGemEffectProList.Add(effect);
		}
		// Each cost is stored as an OfferPro with its card resolved now; only tables read before
		// EquipPro can resolve, so an unresolved cost keeps a null card but stays in the list.
		foreach (string cost in r.Strs())
		{
			string[] arr = cost.Split(':');
			OfferPro offer = new OfferPro((TableType)int.Parse(arr[0]), int.Parse(arr[1]), int.Parse(arr[2]));
			RewardGoodPro card = CreateRewardPro(offer.tTableType, offer.tGoodsId, offer.tNum);
			offer.mCard = card == null ? null : card.mCard;
			p.mOfferProList.Add(offer);
		}
		mEquipProList[p.tId] = p;
	}

	// OfficerPro: id, 名字, 攻击加成, 血量加成, 防御加成
	void LoadOfficerPro(string line)
	{
		TableRow r = Row(line);
		OfficerPro p = new OfficerPro();
		p.tId = r.Int();
		p.tName = r.Str();
		p.tAtkIncRate = r.Int();
		p.tHpIncRate = r.Int();
		p.tDefendIncRate = r.Int();
		mOfficerProList[p.tId] = p;
	}

	// BanneretPro: id, 最小积分, 最大积分, 名字, 解锁星级, 官职id列表(|, OfficerPro)
	void LoadBanneretPro(string line)
	{
		TableRow r = Row(line);
		BanneretPro p = new BanneretPro();
		p.tId = r.Int();
		p.tMinScore = r.Int();
		p.tMaxScore = r.Int();
		p.tName = r.Str();
		p.tUnlockStartNum = r.Int();
		// Officers resolve against OfficerPro, read just before; unknown ids are logged and
		// skipped.
		foreach (int officerId in r.Ints())
		{
			OfficerPro officer = Get(mOfficerProList, officerId, "BanneretPro officer");
			if (officer != null) p.mOfficerProList.Add(officer);
		}
		mBanneretProList[p.tId] = p;
	}

	// OfficerStarPro: 星级, 攻击加成, 血量加成, 防御加成, 升级所需经验, 通用颜色类型, 出售加碎片
	void LoadOfficerStarPro(string line)
	{
		TableRow r = Row(line);
		OfficerStarPro p = new OfficerStarPro();
		p.tId = r.Int();
		p.tAtkIncRate = r.Int();
		p.tHpIncRate = r.Int();
		p.tDefendIncRate = r.Int();
		p.tUplvNeedExp = r.Int();
		p.mCommonColorTypePro = Get(mCommonColorTypeList, (CommonColorTypeEnum)r.Int(), "OfficerStarPro commonColor");
		p.tSaleAddChip = r.Int();
		mOfficerStarProList[p.tId] = p;
	}

	// HeroPro: id, 国家, 名字, 图片, 国家名, 技能id, 军师id, 统率, 攻, 血, 防, 出手速度, 颜色类型, 颜色图片, 消耗贡献, 可否购买, 头像X, 头像Y, 性别,
	//          颜色加成文字, 颜色加成, 台词id, 每级统率, 命中, 暴击, 闪避, 技能暴击, 最小伤害, 格挡, 反击, 下一阶id, 上一阶id, 最高等级, 最低等级, 可否转生, 武将名id, 出售碎片数, 描述
	void LoadHeroPro(string line)
	{
		TableRow r = Row(line);
		HeroPro p = new HeroPro();
		p.tId = r.Int();
		p.tCountryID = (CountryTypeEnum)r.Int();
		p.tName = r.Str();
		p.tImgName = r.Str();
		p.tCountryName = r.Str();
		p.tSkillId = r.Int();
		p.tRankerId = r.Int();
		p.tLeader = r.Int();
		p.tAtk = r.Int();
		p.tHp = r.Int();
		p.tDefend = r.Int();
		p.tAtkSort = r.Int();
		p.tColorType = (HeroColorTypeEnum)r.Int();
		p.tColorTypeImg = r.Str();
		p.tCostOffer = r.Int();
		p.tIsCanBuy = r.Int();
		p.tHeadPixelX = r.Int();
		p.tHeadPixelY = r.Int();
		p.tSex = (SexType)r.Int();
		p.tColorAddStr = r.Str();
		p.tColorAdd = r.Int();
		p.tHeroSpeakProId = r.Int();
		p.tLvIncRankerNum = r.Int();
		p.tHitRate = r.Int();
		p.tCritRate = r.Int();
		p.tAvoidRate = r.Int();
		p.tSkillCritRate = r.Int();
		p.tMinHurt = r.Int();
		p.tBlockRateRate = r.Int();
		p.tTurnAtkRate = r.Int();
		p.tNextProId = r.Int();
		p.tBeforeProId = r.Int();
		p.tMaxLv = r.Int();
		p.tMinLv = r.Int();
		p.tIsCanTurn = r.Int();
		p.tHeroNameProId = r.Int();
		p.tSaleNum = r.Int();
		p.tHeroDesc = r.Str();
		p.mHeroColorPro = Get(mHeroColorProList, p.tColorType, "HeroPro heroColor");
		p.mRankerPro = Get(rankerProList, p.tRankerId, "HeroPro rankerPro");
		p.mSkillPro = Get(skillProList, p.tSkillId, "HeroPro skillPro");
		// Speech and country links use TryGetValue, so an id of 0 or an unknown id leaves them
		// null without a log.
		mHeroSpeakProList.TryGetValue(p.tHeroSpeakProId, out p.mHeroSpeakPro);
		mCountryProList.TryGetValue(p.tCountryID, out p.mCountryPro);
		heroProList[p.tId] = p;
		// Links every already-read item whose hero column equals this hero's id. Example: item
		// 5001 with column 201 gets mHeroPro when hero 201 is read.
		foreach (KeyValuePair<int, int> kv in mHeroIdOfItem)
		{
			if (kv.Value == p.tId)
			{
				// The indexer is safe to use here because LoadItemPro adds each key to
				// mHeroIdOfItem and mItemProList together.
				mItemProList[kv.Key].mHeroPro = p;
			}
		}
	}

	// HeroNamePro: id, 名字, 碎片道具id, 升星吃自己经验, 升星吃别人经验, 图鉴是否显示, 升阶碎片(颜色类型:碎片数|...)
	void LoadHeroNamePro(string line)
	{
		TableRow r = Row(line);
		HeroNamePro p = new HeroNamePro();
		p.tId = r.Int();
		p.tName = r.Str();
		p.tChipProId = r.Int();
		p.tStarEatSelfExp = r.Int();
		p.tStarEatOtherExp = r.Int();
		p.tIsIllustrationsShow = r.Int();
		// On a match the fragment item also points back to this name row.
		if (mItemProList.TryGetValue(p.tChipProId, out p.mChipPro))
		{
			p.mChipPro.mHeroNamePro = p;
		}
		// Gathers every hero already read that names this row, so HeroPro must load before
		// HeroNamePro.
		foreach (HeroPro hero in heroProList.Values)
		{
			if (hero.tHeroNameProId == p.tId)
			{
				hero.mHeroNamePro = p;
				p.mHeroProList.Add(hero);
			}
		}
		// Each cost is "colour:count"; int.Parse needs both parts, and a failure drops the whole
		// row.
		foreach (string cost in r.Strs())
		{
			string[] arr = cost.Split(':');
			HeroChipPro chip = new HeroChipPro();
			chip.mHeroColorTypeEnum = (HeroColorTypeEnum)int.Parse(arr[0]);
			chip.mNeedChipNum = int.Parse(arr[1]);
			// Picks the first hero of this name group with that colour, or null when none has it.
			chip.mHeroPro = p.mHeroProList.Find(o => o.tColorType == chip.mHeroColorTypeEnum);
			p.mChipCostList[chip.mHeroColorTypeEnum] = chip;
		}
		mHeroNameProList[p.tId] = p;
	}

	// RoleSelectHeroPro: id(101/201/301), 国家, 武将id
	void LoadRoleSelectHeroPro(string line)
	{
		TableRow r = Row(line);
		RoleSelectHeroPro p = new RoleSelectHeroPro();
		p.tId = r.Int();
		p.mCountryPro = Get(mCountryProList, (CountryTypeEnum)r.Int(), "RoleSelectHeroPro country");
		p.mHeroPro = Get(heroProList, r.Int(), "RoleSelectHeroPro hero");
		mRoleSelectHeroProList[p.tId] = p;
	}

	// LevelInfoPro: 等级, 升级经验, 开放阵位数, 体力初始, 体力系数, 武将升级消耗功勋, 装备升级消耗银两
	void LoadLevelInfoPro(string line)
	{
		TableRow r = Row(line);
		LevelInfoPro p = new LevelInfoPro();
		p.tLv = r.Int();
		p.tExp = r.Int();
		p.tUnLockTroopNum = r.Int();
		p.tMuscleInit = r.Int();
		p.tMuscleArgs = r.Int();
		p.tHeroLvUpCostExploit = r.Int();
		p.tEquipLvUpCostSliver = r.Int();
		// Keyed by level; GetTroopOpenLv and FinishLoad's maximum level both read this dictionary.
		mLevelInfoProList[p.tLv] = p;
	}

	// WineLevelInfoPro: 等级, 灰, 绿, 蓝, 紫, 金 概率
	void LoadWineLevelInfoPro(string line)
	{
		TableRow r = Row(line);
		WineLevelInfoPro p = new WineLevelInfoPro();
		p.tLv = r.Int();
		p.tGrayRate = r.Int();
		p.tGreenRate = r.Int();
		p.tBlueRate = r.Int();
		p.tPurpleRate = r.Int();
		p.tGoldRate = r.Int();
		mWineLevelInfoPro[p.tLv] = p;
	}

	// VipLvPro: vip等级, 需要元宝, 描述, 战斗加速等级, 可购买体力次数
	void LoadVipLvPro(string line)
	{
		TableRow r = Row(line);
		VipLvPro p = new VipLvPro();
		p.tLv = r.Int();
		p.tNeedGold = r.Int();
		p.tDesc = r.Str();
		p.tSpeedLv = r.Int();
		p.tBuyMuscleNum = r.Int();
		mVipLvProList[p.tLv] = p;
	}

	// ShopPro: id, 表类型, 物品id, 价格类型, 价格, 限购类型, 限购数, 是否显示, vip等级, 是否受vip控制, 显示类型, 排序, 玩家等级限制
	void LoadShopPro(string line)
	{
		TableRow r = Row(line);
		ShopPro p = new ShopPro();
		p.tId = r.Int();
		p.tTableType = (TableType)r.Int();
		p.tGoodsId = r.Int();
		p.tPriceType = (PriceType)r.Int();
		p.tPrice = r.Int();
		p.tLimitType = (ShopLimitType)r.Int();
		p.tBuyLimit = r.Int();
		p.tIsShow = r.Int();
		p.tVipLv = r.Int();
		p.tIsControlByVip = r.Int();
		p.tShowType = (ShopShowType)r.Int();
		p.tSort = r.Int();
		p.tUserLvLimit = r.Int();
		mShopProList[p.tId] = p;
	}

	// VipShopPro: vip等级, 商品id(ShopPro), 可购买次数
	void LoadVipShopPro(string line)
	{
		TableRow r = Row(line);
		VipShopPro p = new VipShopPro();
		p.tVipLv = r.Int();
		p.tShopProId = r.Int();
		p.tCanBuyNum = r.Int();
		if (!mVipShopProList.ContainsKey(p.tShopProId))
		{
			mVipShopProList[p.tShopProId] = new Dictionary<int, VipShopPro>();
		}
		// The per-shop inner dictionary is created on that shop's first row.
		mVipShopProList[p.tShopProId][p.tVipLv] = p;
	}

	// BuildCdPricePro: 第几个建造队列, 消耗元宝
	void LoadBuildCdPricePro(string line)
	{
		TableRow r = Row(line);
		BuildCdPricePro p = new BuildCdPricePro();
		p.tNum = r.Int();
		p.tCostGold = r.Int();
		mBuildCdPriceProList[p.tNum] = p;
	}

	// BuildPro: id(BuildProIdEnum), 名字, 描述, 升级系数, 升级条件, CD系数, 开始显示数, 楼层id, 升级经验增长系数, 升级经验初始,
	//           产量上限系数1, 产量上限系数2, 产量上限初始, 产出系数, 产出初始, 产出间隔, 产出属性(AttrType), 仓库上限系数, 仓库上限初始
	void LoadBuildPro(string line)
	{
		TableRow r = Row(line);
		BuildPro p = new BuildPro();
		p.tId = (BuildProIdEnum)r.Int();
		p.tName = r.Str();
		p.tDesc = r.Str();
		p.tLvUpArgs = r.Int();
		p.tLvUpCondition = (BuildConditionEnum)r.Int();
		p.tCdArgs = r.Int();
		p.tStartShowNum = r.Int();
		p.tFloorId = r.Int();
		p.tLvUpExpIncArgs = r.Int();
		p.tLvUpExpIncInit = r.Int();
		p.tProductLimitArgs1 = r.Int();
		p.tProductLimitArgs2 = r.Int();
		p.tProductLimitInit = r.Int();
		p.tProductArgs = r.Int();
		p.tProductInit = r.Int();
		p.tProductGap = r.Int();
		p.tProductAttrId = (AttrType)r.Int();
		p.tStoreLimitArgs = r.Int();
		p.tStoreLimitInit = r.Int();
		mBuildProList[p.tId] = p;
	}

	// RuleRewardPro: id, 奖励列表(表类型:id:数量|...)
	void LoadRuleRewardPro(string line)
	{
		TableRow r = Row(line);
		RuleRewardPro p = new RuleRewardPro();
		p.tId = r.Int();
		// Rewards are resolved now against item, equip, gem, hero and attribute tables, all read
		// earlier.
		p.mRewardGoodProList.AddRange(r.Rewards());
		mRuleRewardProList[p.tId] = p;
	}

	// GatePro: id, 名字, 描述, 主将名, 章节id, 主将阵位(1起), 9个阵位武将(|, GateHeroPro, 0=空), 自定义阵容id, 消耗体力, 奖励规则id(RuleRewardPro), 最大扫荡次数, 背景上, 背景下, 首通奖励规则id
	void LoadGatePro(string line)
	{
		TableRow r = Row(line);
		GatePro p = new GatePro();
		p.tId = r.Int();
		p.tName = r.Str();
		p.tDesc = r.Str();
		p.tMainHeroName = r.Str();
		p.tChapterId = r.Int();
		p.tMainHeroSeatId = r.Int();
		// Ints drops empty parts but keeps zeros, so empty seats written as 0 keep their
		// positions.
		p.mSeatHeroList = r.Ints();
		p.tCustomGateProId = r.Int();
		p.tCostMuscle = r.Int();
		p.tRuleId = r.Int();
		p.tMaxSweepNum = r.Int();
		p.tBGUp = r.Str();
		p.tBGDown = r.Str();
		p.tFirstRewardProId = r.Int();
		// Both lists are copies resolved from RuleRewardPro, which is read before GatePro.
		p.mRewardGoodList = GetRuleRewardList(p.tRuleId);
		p.mFirstRewardGoodList = GetRuleRewardList(p.tFirstRewardProId);
		gateProList[p.tId] = p;
		// 掉落此道具的关卡
		foreach (RewardGoodPro reward in p.mRewardGoodList)
		{
			ItemPro item = reward.mCard as ItemPro;
			if (item != null && !item.mGetGateProList.Contains(p))
			{
				item.mGetGateProList.Add(p);
			}
		}
	}

	// GateChapterPro: id, 名字, 开放等级, 扫荡奖励规则id, 星数1, 星奖励规则1, 星数2, 星奖励规则2, 星数3, 星奖励规则3, 武将id
	void LoadGateChapterPro(string line)
	{
		TableRow r = Row(line);
		GateChapterPro p = new GateChapterPro();
		p.tId = r.Int();
		p.tName = r.Str();
		p.tOpenLv = r.Int();
		p.tSweepRuleRewardProId = r.Int();
		p.tNeedStarNum1 = r.Int();
		p.tStarReward1 = r.Int();
		p.tNeedStarNum2 = r.Int();
		p.tStarReward2 = r.Int();
		p.tNeedStarNum3 = r.Int();
		p.tStarReward3 = r.Int();
		p.tHeroProId = r.Int();
		p.mHeroPro = GetHeroProNotErr(p.tHeroProId);
		int[] needStar = { p.tNeedStarNum1, p.tNeedStarNum2, p.tNeedStarNum3 };
		int[] ruleId = { p.tStarReward1, p.tStarReward2, p.tStarReward3 };
		for (int i = 0; i < 3; i++)
		{
			// Writes into the chapter's three star reward slots in column order; an unknown rule
			// id leaves that slot's mRuleRewardPro null.
			p.mStarRewardArr[i].tNeedStar = needStar[i];
			p.mStarRewardArr[i].tRuleId = ruleId[i];
			mRuleRewardProList.TryGetValue(ruleId[i], out p.mStarRewardArr[i].mRuleRewardPro);
		}
		p.gateProPool = new Dictionary<int, GatePro>();
		// Collects the chapter's gates from GatePro, read earlier, and keeps the one with the
		// highest id as mMaxGatePro.
		foreach (GatePro gate in gateProList.Values)
		{
			if (gate.tChapterId == p.tId)
			{
				p.gateProPool[gate.tId] = gate;
				if (p.mMaxGatePro == null || gate.tId > p.mMaxGatePro.tId)
				{
					p.mMaxGatePro = gate;
				}
			}
		}
		gateChapterProList[p.tId] = p;
		// 章节按 id 顺序相连
		foreach (GateChapterPro chapter in gateChapterProList.Values)
		{
			if (chapter.tId < p.tId && (chapter.mNextGateChapterPro == null || chapter.mNextGateChapterPro.tId > p.tId))
			{
				chapter.mNextGateChapterPro = p;
			}
		}
	}

	// GateHeroPro（关卡武将）: id, 武将id(HeroPro), 等级, 技能id, 军师id, 统率, 攻, 血, 防, 出手速度, 命中, 暴击, 闪避, 技能暴击, 最小伤害, 格挡, 反击
	void LoadGateHeroPro(string line)
	{
		TableRow r = Row(line);
		HeroData p = new HeroData();
		p.tHeroId = r.Int();
		p.tHeroProId = r.Int();
		p.tLv = r.Int();
		p.tSkillId = r.Int();
		p.tRankerId = r.Int();
		p.tLeader = r.Int();
		p.tAtk = r.Int();
		p.tHp = r.Int();
		p.tDefend = r.Int();
		p.tAtkSort = r.Int();
		p.tHitRate = r.Int();
		p.tCritRate = r.Int();
		p.tAvoidRate = r.Int();
		p.tSkillCritRate = r.Int();
		p.tMinHurt = r.Int();
		p.tBlockRateRate = r.Int();
		p.tTurnAtkRate = r.Int();
		// Marks the data as a table-defined gate hero and not the player's own.
		p.mHeroDataType = HeroDataType.HERO_DATA_TYPE_GATE;
		p.mIsSelf = false;
		// Logs when the hero id is not in HeroPro and stores null.
		p.heroPro = GetHeroPro(p.tHeroProId);
		p.mRankerPro = Get(rankerProList, p.tRankerId, "GateHeroPro rankerPro");
		gateHeroProData[p.tHeroId] = p;
	}

	// ElitePro: id, 名字, 描述, 主将名, 章节id(EliteChapterPro, 活动副本为0), 主将阵位, 9个阵位武将(|), 奖励规则id, 每日可胜次数, 每日元宝挑战次数, 开启条件(关卡id), 规则类型, 类型, 消耗体力, 背景上, 背景下
	void LoadElitePro(string line)
	{
		TableRow r = Row(line);
		ElitePro p = new ElitePro();
		p.tId = r.Int();
		p.tName = r.Str();
		p.tDesc = r.Str();
		p.tMainHeroName = r.Str();
		p.tChapterId = r.Int();
		p.tMainHeroSeatId = r.Int();
		p.mSeatHeroList = r.Ints();
		// Only the resolved reward list is kept; the rule id itself is not stored on the row.
		p.mRewardGoodList = GetRuleRewardList(r.Int());
		p.tDailyWinNum = r.Int();
		p.tDailyGoldAtkNum = r.Int();
		p.tOpenCondition = r.Int();
		p.tRuleType = (RuleTypeEnum)r.Int();
		p.tType = (EliteTypeEnum)r.Int();
		p.tCostMuscle = r.Int();
		p.tBGUp = r.Str();
		p.tBGDown = r.Str();
		// Stored only in the full list here; chapter membership is decided later by
		// EliteChapterPro.
		mAllEliteProList[p.tId] = p;
	}

	// EliteChapterPro: id, 名字, 武将id；精英副本 = 章节id属于此表的 ElitePro
	void LoadEliteChapterPro(string line)
	{
		TableRow r = Row(line);
		EliteChapterPro p = new EliteChapterPro();
		p.tId = r.Int();
		p.tName = r.Str();
		p.tHeroProId = r.Int();
		p.mHeroPro = GetHeroProNotErr(p.tHeroProId);
		p.mEliteProList = new Dictionary<int, ElitePro>();
		// Elites with this chapter id go into both the chapter's own dictionary and mEliteProList;
		// activity elites with chapter 0 match no chapter unless one has id 0.
		foreach (ElitePro elite in mAllEliteProList.Values)
		{
			if (elite.tChapterId == p.tId)
			{
				p.mEliteProList[elite.tId] = elite;
				mEliteProList[elite.tId] = elite;
			}
		}
		mEliteChapterPro[p.tId] = p;
	}

	// ArenaExchangePro: id, 标题, 图片, 价格文字, 描述, 消耗属性(AttrType), 消耗数量, 增加威望
	void LoadArenaExchangePro(string line)
	{
		TableRow r = Row(line);
		ArenaExchangePro p = new ArenaExchangePro();
		p.tId = r.Int();
		p.tTitle = r.Str();
		p.tImg = r.Str();
		p.tPriceStr = r.Str();
		p.tDesc = r.Str();
		p.mUserAttrPro = Get(mUserAttrProList, (AttrType)r.Int(), "ArenaExchangePro attr");
		p.tCostNum = r.Int();
		p.tIncPrestigeScore = r.Int();
		mArenaExchangeProList[p.tId] = p;
	}

	// PaymentPro: id, 图片, 人民币, 获得元宝, 额外元宝, 限购次数, 限购额外元宝, 排序
	void LoadPaymentPro(string line)
	{
		TableRow r = Row(line);
		PaymentPro p = new PaymentPro();
		p.tId = r.Int();
		p.tImg = r.Str();
		p.tRmb = r.Int();
		p.tAddGold = r.Int();
		p.tExtraAddGold = r.Int();
		p.tLimitBuyNum = r.Int();
		p.tLimitAddGold = r.Int();
		p.tSort = r.Int();
		mPaymentProList[p.tId] = p;
	}

	// PayOneRewardPro: id, 充值项id(PaymentPro), 玩家看到的描述, 奖励描述, 奖励规则id
	void LoadPayOneRewardPro(string line)
	{
		TableRow r = Row(line);
		PayOneRewardPro p = new PayOneRewardPro();
		p.tId = r.Int();
		p.mPaymentPro = Get(mPaymentProList, r.Int(), "PayOneRewardPro payment");
		p.tUserSeeDesc = r.Str();
		p.tRewardDesc = r.Str();
		p.mRuleRewardPro = Get(mRuleRewardProList, r.Int(), "PayOneRewardPro rule");
		mPayOneRewardProDic[p.tId] = p;
	}

	// PaySumRewardPro: id, 玩家看到的描述, 奖励描述, 奖励规则id, 累计充值元宝
	void LoadPaySumRewardPro(string line)
	{
		TableRow r = Row(line);
		PaySumRewardPro p = new PaySumRewardPro();
		p.tId = r.Int();
		p.tUserSeeDesc = r.Str();
		p.tRewardDesc = r.Str();
		// Column order here puts the rule id before the paid gold amount.
		p.mRuleRewardPro = Get(mRuleRewardProList, r.Int(), "PaySumRewardPro rule");
		p.tPayGold = r.Int();
		mPaySumRewardProDic[p.tId] = p;
	}

	// PayFirstRewardPro（一行）: id, 标题, 描述, 奖励列表(表类型:id:数量|...), 价值文字列表(|, 与奖励一一对应)
	void LoadPayFirstRewardPro(string line)
	{
		TableRow r = Row(line);
		PayFirstRewardPro p = new PayFirstRewardPro();
		p.tId = r.Int();
		p.tTitle = r.Str();
		p.tUserDesc = r.Str();
		List<RewardGoodPro> rewardList = r.Rewards();
		string[] worthArr = r.Strs();
		// Rewards pair with worth texts by index; extra texts are ignored and missing ones become
		// empty. A reward dropped by Rewards() shifts every later pair.
		for (int i = 0; i < rewardList.Count; i++)
		{
			PayFirstRewardGoodPro good = new PayFirstRewardGoodPro();
			good.mRewardGoodPro = rewardList[i];
			good.tWorthStr = i < worthArr.Length ? worthArr[i] : string.Empty;
			p.mPayFirstRewardGoodProList.Add(good);
		}
		// Each row replaces the previous one, so only the last row read is kept.
		mPayFirstRewardPro = p;
	}

	// SignInPro: id, 奖励(表类型:id:数量)
	void LoadSignInPro(string line)
	{
		TableRow r = Row(line);
		SignInPro p = new SignInPro();
		p.tId = r.Int();
		// May be null when the column is malformed or names an unknown card.
		p.mRewardGoodPro = r.Reward();
		mSignInProList[p.tId] = p;
	}

	// SystemMailPro: id, 标题, 发件人, 内容, 时间文字, 图标奖励(表类型:id:数量), 奖励列表(表类型:id:数量|...)
	void LoadSystemMailPro(string line)
	{
		TableRow r = Row(line);
		SystemMailPro p = new SystemMailPro();
		p.tId = r.Int();
		p.tTitle = r.Str();
		p.tSendName = r.Str();
		p.tDesc = r.Str();
		p.tTimeStr = r.Str();
		p.mRewardImg = r.Reward();
		p.mRewardGoodProList = r.Rewards();
		mSystemMailProList[p.tId] = p;
	}

	// MailPro: id, 类型, 显示类型, 内容格式, 标题, 落款
	void LoadMailPro(string line)
	{
		TableRow r = Row(line);
		MailPro p = new MailPro();
		p.tId = r.Int();
		p.tType = (MailTypeEnum)r.Int();
		p.tShowType = (MailShowTypeEnum)r.Int();
		p.tStrFormat = r.Str();
		p.tTitle = r.Str();
		p.tInscriber = r.Str();
		mMailProList[p.tId] = p;
	}

	// ItemBoxPro: id, 名字, 描述, 图标描述, 图片, 开启等级, 未开启文字, 钥匙道具id, 奖励列表(表类型:id:数量|...), 奖励颜色列表(|, ColorPro)
	void LoadItemBoxPro(string line)
	{
		TableRow r = Row(line);
		ItemBoxPro p = new ItemBoxPro();
		p.tId = r.Int();
		p.tName = r.Str();
		p.tDesc = r.Str();
		p.tIconDesc = r.Str();
		p.tImg = r.Str();
		p.tOpenLv = r.Int();
		p.tUnOpenStr = r.Str();
		p.tNeedKeyId = r.Int();
		// The key item link is silent: 0 or an unknown id leaves it null.
		mItemProList.TryGetValue(p.tNeedKeyId, out p.mNeedKitPro);
		List<RewardGoodPro> rewardList = r.Rewards();
		int[] colorArr = r.Ints();
		// The list is created only when the row object arrives without one.
		if (p.mItemBoxRewardPro == null)
		{
			p.mItemBoxRewardPro = new List<ItemBoxRewardPro>();
		}
		// Colours pair with rewards by index; a reward without a colour entry, or with an unknown
		// colour id, keeps a null colour.
		for (int i = 0; i < rewardList.Count; i++)
		{
			ItemBoxRewardPro reward = new ItemBoxRewardPro();
			reward.mRewardGoodPro = rewardList[i];
			if (i < colorArr.Length)
			{
				mColorProList.TryGetValue((ColorEnum)colorArr[i], out reward.mColorPro);
			}
			p.mItemBoxRewardPro.Add(reward);
		}
		mItemBoxProList[p.tId] = p;
	}

	// LuckyBoxPro: id, 名字, 必得奖励描述, 消耗属性(AttrType), 单抽价格, 十连折扣, 免费CD, 每日免费次数
	void LoadLuckyBoxPro(string line)
	{
		TableRow r = Row(line);
		LuckyBoxPro p = new LuckyBoxPro();
		p.tId = r.Int();
		p.tName = r.Str();
		p.tSureRewardDesc = r.Str();
		p.mUserAttrPro = Get(mUserAttrProList, (AttrType)r.Int(), "LuckyBoxPro attr");
		p.tOnePrice = r.Int();
		p.tTenDiscountRate = r.Int();
		p.tFreeCd = r.Int();
		p.tDailySendFreeNum = r.Int();
		mLuckyBoxProDic[p.tId] = p;
	}

	// ActivityAdvanceElitePro: id, 进阶活动id(=活动的模块id), 武将id, 奖励文字, 副本id(ElitePro), 最多通关次数, 推荐文字
	void LoadActivityAdvanceElitePro(string line)
	{
		TableRow r = Row(line);
		ActivityAdvanceElitePro p = new ActivityAdvanceElitePro();
		p.tId = r.Int();
		// The advance activity id is not stored on the row; it only selects the group the row
		// joins.
		int advanceId = r.Int();
		p.mHeroPro = GetHeroProNotErr(r.Int());
		p.tRewardStr = r.Str();
		p.mElitePro = Get(mAllEliteProList, r.Int(), "ActivityAdvanceElitePro elite");
		p.tCrossMaxNum = r.Int();
		p.tRecommentStr = r.Str();
		// The group is created on its first row, so an ActivityAdvancePro exists only for ids that
		// have at least one elite row.
		if (!mActivityAdvanceProList.ContainsKey(advanceId))
		{
			ActivityAdvancePro advance = new ActivityAdvancePro();
			advance.tId = advanceId;
			mActivityAdvanceProList[advanceId] = advance;
		}
		mActivityAdvanceProList[advanceId].mActivityAdvanceEliteProList[p.tId] = p;
	}

	// ActivityPro: id, 类型, 模块id, 武将id, 名字, 是否显示, 开启文字, 奖励文字, 需要国家, 不能进入描述, 排序
	void LoadActivityPro(string line)
	{
		TableRow r = Row(line);
		int id = r.Int();
		ActivityTypeEnum type = (ActivityTypeEnum)r.Int();
		int moduleId = r.Int();
		ActivityPro p;
		// The row's class is chosen by its type; advance rows also resolve their module id against
		// advance groups built from the earlier table. Unlisted types get the base ActivityPro.
		if (type == ActivityTypeEnum.ACTIVITY_TYPE_ADVANCE)
		{
			ActivityChildAdvancePro advance = new ActivityChildAdvancePro();
			advance.mAdvancePro = Get(mActivityAdvanceProList, moduleId, "ActivityPro advance");
			p = advance;
		}
		else if (type == ActivityTypeEnum.ACTIVITY_TYPE_DEVIL)
		{
			p = new ActivityChildDevilPro();
		}
		else if (type == ActivityTypeEnum.ACTIVITY_TYPE_TREASURE)
		{
			p = new ActivityChildTreasurePro();
		}
		else
		{
			p = new ActivityPro();
		}
		// Common columns are read only after the type switch, in the same order for every
		// subclass.
		p.tId = id;
		p.tType = type;
		p.tModuleId = moduleId;
		p.mHeroPro = GetHeroProNotErr(r.Int());
		p.tName = r.Str();
		p.tIsNeedShow = r.Int();
		p.tOpenStr = r.Str();
		p.tRewardStr = r.Str();
		p.tCountryNeed = (CountryTypeEnum)r.Int();
		p.tCannotEnterDesc = r.Str();
		p.tSortId = r.Int();
		mActivityProList[p.tId] = p;
	}

	// ActivityDevilPro: 魔王id(=活动的模块id), 层数(1起), 副本id(ElitePro), 奖励文字, 武将id
	void LoadActivityDevilPro(string line)
	{
		TableRow r = Row(line);
		ActivityDevilPro p = new ActivityDevilPro();
		p.tId = r.Int();
		p.tLv = r.Int();
		p.mElitePro = Get(mAllEliteProList, r.Int(), "ActivityDevilPro elite");
		p.tRewardStr = r.Str();
		p.mHeroPro = GetHeroProNotErr(r.Int());
		// Devil layers are grouped under the devil id and keyed by layer, so a repeated pair keeps
		// the last row.
		if (!mActivityDevilProList.ContainsKey(p.tId))
		{
			mActivityDevilProList[p.tId] = new Dictionary<int, ActivityDevilPro>();
		}
		mActivityDevilProList[p.tId][p.tLv] = p;
	}

	// ActivityTreasurePro: id, 规则文字
	void LoadActivityTreasurePro(string line)
	{
		TableRow r = Row(line);
		ActivityTreasurePro p = new ActivityTreasurePro();
		p.tId = r.Int();
		p.tRuleStr = r.Str();
		mActivityTreasureProList[p.tId] = p;
	}

	// ActivityTreasureSliverPro: id, 夺宝id(ActivityTreasurePro), 进入等级文字, 进入等级, 消耗银两文字, 消耗银两, 搜索次数上限, 死亡次数上限
	void LoadActivityTreasureSliverPro(string line)
	{
		TableRow r = Row(line);
		ActivityTreasureSliverPro p = new ActivityTreasureSliverPro();
		p.tId = r.Int();
		p.mActivityTreasurePro = Get(mActivityTreasureProList, r.Int(), "ActivityTreasureSliverPro treasure");
		p.tEnterLvStr = r.Str();
		p.tEnterLv = r.Int();
		p.tCostSliverStr = r.Str();
		p.tCostSliver = r.Int();
		p.tOverSearchNum = r.Int();
		p.tOverDeadNum = r.Int();
		mActivityTreasureSliverProList[p.tId] = p;
	}

	// ActivityTreasureEventPro: id, 事件类型, 描述
	void LoadActivityTreasureEventPro(string line)
	{
		TableRow r = Row(line);
		ActivityTreasureEventPro p = new ActivityTreasureEventPro();
		p.tId = r.Int();
		p.tType = (TreasureEventEnum)r.Int();
		p.tDescForUser = r.Str();
		mActivityTreasureEventProList[p.tId] = p;
	}

	// TaskMainTypePro: 类型, 排序, 图标
	void LoadTaskMainTypePro(string line)
	{
		TableRow r = Row(line);
		TaskMainTypePro p = new TaskMainTypePro();
		p.tId = (TaskMainTypeEnum)r.Int();
		p.tSort = r.Int();
		p.tIconImg = r.Str();
		mTaskMainTypeProList[p.tId] = p;
	}

	// TaskMainPro: id, 类型(TaskMainTypePro), 描述, 标题, 奖励规则id
	void LoadTaskMainPro(string line)
	{
		TableRow r = Row(line);
		TaskMainPro p = new TaskMainPro();
		p.tId = r.Int();
		p.tType = (TaskMainTypeEnum)r.Int();
		p.tDescForUser = r.Str();
		p.tTitle = r.Str();
		p.mRuleRewardPro = Get(mRuleRewardProList, r.Int(), "TaskMainPro rule");
		p.mTaskMainTypePro = Get(mTaskMainTypeProList, p.tType, "TaskMainPro type");
		mTaskMainProList[p.tId] = p;
	}

	// TaskDailyTypePro: 类型, 图标
	void LoadTaskDailyTypePro(string line)
	{
		TableRow r = Row(line);
		TaskDailyTypePro p = new TaskDailyTypePro();
		p.tId = (TaskDailyTypeEnum)r.Int();
		p.tIconImg = r.Str();
		mTaskDailyTypeProList[p.tId] = p;
	}

	// TaskDailyPro: id, 类型(TaskDailyTypePro), 描述, 标题, 排序, 最低等级, 最高等级, 奖励规则id, 参数列表(|, 最多7个)
	void LoadTaskDailyPro(string line)
	{
		TableRow r = Row(line);
		TaskDailyPro p = new TaskDailyPro();
		p.tId = r.Int();
		p.mTaskDailyTypePro = Get(mTaskDailyTypeProList, (TaskDailyTypeEnum)r.Int(), "TaskDailyPro type");
		p.tDescForUser = r.Str();
		p.tTitle = r.Str();
		p.tSort = r.Int();
		p.tOpenLvMin = r.Int();
		p.tOpenLvMax = r.Int();
		p.mRuleRewardPro = Get(mRuleRewardProList, r.Int(), "TaskDailyPro rule");
		int[] valueArr = r.Ints();
		// Copies as many values as fit: values beyond p.tValue's length are dropped, and with
		// fewer values the remaining slots keep their prior contents.
		Array.Copy(valueArr, p.tValue, Math.Min(valueArr.Length, p.tValue.Length));
		mTaskDailyProList[p.tId] = p;
	}

	// SecretShopPro: id, 商品(表类型:id:数量), 价格类型, 价格, 可购买次数
	void LoadSecretShopPro(string line)
	{
		TableRow r = Row(line);
		SecretShopPro p = new SecretShopPro();
		p.tId = r.Int();
		p.mRewardGoodPro = r.Reward();
		p.tPriceType = (PriceType)r.Int();
		p.tPrice = r.Int();
		p.tCanBuyNum = r.Int();
		mSecretShopProList[p.tId] = p;
	}

	// SecretShopRefreshPro: id, 刷新时间文字
	void LoadSecretShopRefreshPro(string line)
	{
		TableRow r = Row(line);
		SecretShopRefreshPro p = new SecretShopRefreshPro();
		p.tId = r.Int();
		p.tRefreshTimeStr = r.Str();
		mSecretShopRefreshPro[p.tId] = p;
	}

	// PrestigeShopPro: id, 显示类型, 显示类型名, 显示类型2, 显示类型2名, 消耗威望, 限购数, 是否显示, 商品(表类型:id:数量)
	void LoadPrestigeShopPro(string line)
	{
		TableRow r = Row(line);
		PrestigeShopPro p = new PrestigeShopPro();
		p.tId = r.Int();
		p.tShowType = r.Int();
		p.tShowTypeName = r.Str();
		p.tShowType2 = r.Int();
		p.tShowType2Name = r.Str();
		p.tCostPrestige = r.Int();
		p.tBuyLimit = r.Int();
		p.tIsNeedShow = r.Int();
		p.mRewardGoodPro = r.Reward();
		mPrestigeShopProDic[p.tId] = p;
		// Stored both by id and in file order, so a repeated id appears once in the dictionary but
		// twice in the list.
		mPrestigeShopProList.Add(p);
	}

	// ExchangeCardPro: id, 描述
	void LoadExchangeCardPro(string line)
	{
		TableRow r = Row(line);
		ExchangeCardPro p = new ExchangeCardPro();
		p.tId = r.Int();
		p.tDescForUser = r.Str();
		mExchangeCardProList[p.tId] = p;
	}

	// StudentRewardPro: 徒弟等级, 奖励(表类型:id:数量)
	void LoadStudentRewardPro(string line)
	{
		TableRow r = Row(line);
		StudentRewardPro p = new StudentRewardPro();
		p.tLv = r.Int();
		p.mRewardGoodPro = r.Reward();
		// Keyed by student level, which GetStudentRewardPro compares against the claimed level.
		mStudentRewardProList[p.tLv] = p;
	}

	// GuidePro: 引导id, 步骤, 对象路径, 整数参数(|), 文字参数(|), 引导类型, 发送类型
	void LoadGuidePro(string line)
	{
		TableRow r = Row(line);
		GuidePro p = new GuidePro();
		p.tId = (GuildeProIdEnum)r.Int();
		p.tStepId = r.Int();
		p.tGameObject = r.Str();
		p.mValue = r.Ints();
		p.mValueStr = r.Strs();
		p.tType = (GuideTypeEnum)r.Int();
		p.mGuideSendTypeEnum = (GuideSendTypeEnum)r.Int();
		// Rows are appended in file order; FinishLoad sorts the list after all tables are read.
		mGuideProList.Add(p);
	}

	// GuideTriggerPro: id, 触发类型(等级/关卡/主线任务), 触发值(等级、关卡id或主线任务id), 引导id
	void LoadGuideTriggerPro(string line)
	{
		TableRow r = Row(line);
		GuideTriggerPro p = new GuideTriggerPro();
		p.tId = (GuideTriggerIdEnum)r.Int();
		p.tType = (GuideTriggerTypeEnum)r.Int();
		p.tTriggerId = r.Int();
		p.tGuideProId = (GuildeProIdEnum)r.Int();
		// 触发类型: 1 等级, 2 关卡, 3 主线任务
		switch ((int)p.tType)
		{
		case 1:
			mGuideTriggerProLvList[p.tTriggerId] = p;
			break;
		case 2:
			mGuideTriggerProGateList[p.tTriggerId] = p;
			break;
		case 3:
			mGuideTriggerProTaskMainList[p.tTriggerId] = p;
			break;
		}
	}
	#endregion
}
