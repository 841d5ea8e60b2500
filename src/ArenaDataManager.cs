/*
 * Arena state on the client. InitArenaShowData reads every entry from one server message, splits
 * entries into the ranking list or the opponent list by their mIsRank flag, sorts each by ranking,
 * and keeps the player's own entry in selfArenaShowData. Exchange items come straight from the
 * downloaded config, and SetArenaExchangeMsg stores the one gem config the server names. The
 * countdown helpers pass stored reward and attack times through TimeManager.GetFitureSyn.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One deployed hero of an arena entry, with its seat.
/// </summary>
public class ArenaHero
{
	public HeroPro mHeroPro;
	public int mHeroLv;
	public int mStarLv;
	public int mSeatId;
}

/// <summary>
/// 竞技场列表展示LIst中的  每一个 Item 展示的信息  竞技场对手信息~
/// </summary>
public class ArenaShowData
{
	public int tUserId;
	public string tNickName;
	public int tRoleType;
	public int tLv;
	public int tScore;//战斗力
	public int tBattleEffect;

	public int tBanneretProId = 0;//官衔

	public int mRanking;
	public List<int> mTroopHeroList = new List<int>();//兵法ID
	public List<ArenaHero> mArenaHeroList = new List<ArenaHero>();//布阵武将信息

	public List<HeroPro> mHeroProList = new List<HeroPro>();//这不是对手信息显示 具体实现细节 而是  玩家自己布阵后 服务器给的 选择布阵武将信息~
	public int mRewardSliver = 0;
	public int mRewardPrestige = 0;
	public int mRewardExploit = 0;
	public int mIsRank = 0;
	public int mRewardCd = 0;
}

public class ArenaExchangeMsg
{
	public GemPro mGemPro;
}

public class ArenaExchangeShowData
{
	public ArenaExchangePro mArenaExchangePro;

	/// <summary>
	/// A second line is added only when tIncPrestigeScore is above zero, filled with that count and
	/// the name of the ATTR_PRESTIGE_SCORE attribute; for example 20 gives the config text, a
	/// newline, then the sentence with 20 and that name.
	/// </summary>
	public string GetDesc()
	{
		if (mArenaExchangePro.tIncPrestigeScore <= 0)
			return mArenaExchangePro.tDesc;

		string desc = mArenaExchangePro.tDesc;
		desc += "\n";

		string attrName = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserAttrProList[AttrType.ATTR_PRESTIGE_SCORE].tName;
		string prestigeDesc = "每次兑换可以获得{0:D}点{1:S}。";
		desc += string.Format(prestigeDesc, mArenaExchangePro.tIncPrestigeScore, attrName);

		return desc;
	}
}

public class ArenaDataManager
{
	//c 自己的北京参数 在本地缓存的 排名信息  用户刷新 (复位 开始布阵) 来发布实时信息到 竞技场排名列表中
	public ArenaShowData selfArenaShowData = null;

	public List<ArenaShowData> mArenaShowData = new List<ArenaShowData>();//这个是 每次拉取 前50名 实际对手信息 而 ArenaShowData selfArenaShowData 则 是服务器 给的 自己某个实时排名处 布置了军队 缓存本地 留给刷新的时候 上传的 就一份信息
	public ArenaExchangeMsg mArenaExchangeMsg = new ArenaExchangeMsg();
	public List<ArenaShowData> mArenaRankShowDataList = new List<ArenaShowData>();
	/// <summary>
	/// No method here writes it; only GetAtkCdCoundDown reads it.
	/// </summary>
	public int mArenaAtkNumCd = 0;
	/// <summary>
	/// Puts a lower mRanking first; both lists use it.
	/// </summary>
	int SortById(ArenaShowData a1, ArenaShowData a2)
	{
		return a1.mRanking.CompareTo(a2.mRanking);
	}

	/// <summary>
	/// Builds a new wrapper for every config entry on each call, in the dictionary's enumeration
	/// order.
	/// </summary>
	public List<ArenaExchangeShowData> GetArenaExchangeShowDataList()
	{
		List<ArenaExchangeShowData> list = new List<ArenaExchangeShowData>();

		Dictionary<int, ArenaExchangePro> arenaExchangeProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mArenaExchangeProList;

		foreach (var temp in arenaExchangeProList.Values)
		{
			ArenaExchangeShowData showData = new ArenaExchangeShowData();
			showData.mArenaExchangePro = temp;

			list.Add(showData);
		}

		return list;
	}

	/// <summary>
	/// An unknown gem id is logged and leaves mGemPro null, so readers of mArenaExchangeMsg must
	/// allow for null.
	/// </summary>
	public void SetArenaExchangeMsg(BinaryReader br)
	{
		int gemProId = br.ReadInt32();
		if (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.ContainsKey(gemProId))
		{
			mArenaExchangeMsg.mGemPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList[gemProId];
		}
		else
		{
			Debuger.LogError("SetArenaExchangeMsg gemPro not found, gemProId = " + gemProId);
			mArenaExchangeMsg.mGemPro = null;
		}
	}

	/// <summary>
	/// Per entry: user id, rank flag, nickname string, eleven ints, then a hero count followed by
	/// four ints per hero (seat, hero id, level, star). Both lists are cleared first, but
	/// selfArenaShowData is not, so it keeps its old value when no entry qualifies.
	/// </summary>
	public void InitArenaShowData(BinaryReader br)
	{
		int tArenaShowDataCount = br.ReadInt32();

		mArenaRankShowDataList.Clear();
		mArenaShowData.Clear();

		Dictionary<int, HeroPro> heroProList = Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList;
		for (int i = 0; i < tArenaShowDataCount; ++i)
		{
			ArenaShowData showData = new ArenaShowData();
			showData.tUserId = br.ReadInt32();
			showData.mIsRank = br.ReadInt32();
			showData.tNickName = Singleton<PacketManager>.Instance.GetString(br);
			showData.tRoleType = br.ReadInt32();
			showData.tLv = br.ReadInt32();
			showData.tScore = br.ReadInt32();
			showData.tBattleEffect = br.ReadInt32();
			showData.tBanneretProId = br.ReadInt32();
			showData.mRanking = br.ReadInt32();
			showData.mRewardSliver = br.ReadInt32();
			showData.mRewardPrestige = br.ReadInt32();
			showData.mRewardExploit = br.ReadInt32();
			showData.mRewardCd = br.ReadInt32();
			
			// An entry with a nonzero reward cd outside the ranking list is taken as the player's
			// own; if several match, the last one read is kept.
			if (showData.mRewardCd != 0 && showData.mIsRank == 0)
			{
				selfArenaShowData = showData;
			}

			int tHeroDeploySize = br.ReadInt32();
			for (int j = 0; j < tHeroDeploySize; ++j)
			{
				ArenaHero arenaHero = new ArenaHero();

				int seatId = br.ReadInt32();
				int heroProId = br.ReadInt32();
				int heroLv = br.ReadInt32();
				int starLv = br.ReadInt32();

				arenaHero.mHeroLv = heroLv;
				arenaHero.mStarLv = starLv;
				arenaHero.mSeatId = seatId;

				// An unknown hero id is logged and the hero left out, but its four ints have
				// already been read, so the stream stays aligned.
				if (heroProList.ContainsKey(heroProId))
				{
					arenaHero.mHeroPro = heroProList[heroProId];
					showData.mArenaHeroList.Add(arenaHero);
				}
				else
					Debuger.LogError("arenaData heroPro not found, heroProId = " + heroProId);
			}

			List<ArenaShowData> list;//这个List 放的是排名在 50名以内的 组织下数据 而前50名之外组织后的数据放在 selfArenaShowData 这个单独 
			if (showData.mIsRank == 1)
				list = mArenaRankShowDataList;
			else
				list = mArenaShowData;
			list.Add(showData);
		}

		// Sorted only after every entry has been read.
		mArenaRankShowDataList.Sort(SortById);
		mArenaShowData.Sort(SortById);
	}

	

	public int GetRewardCoundDown()
	{
		// Uses selfArenaShowData, so InitArenaShowData must have set it first.
		return TimeManager.GetFitureSyn(selfArenaShowData.mRewardCd);
	}

	/// <summary>
	/// 竞技场挑战 CD 倒计时  即上一次攻击时间 + 攻击CD冷却时间 距离现在的时间差值
	/// </summary>
	/// <returns></returns>
	public int GetAtkCdCoundDown()
	{
		return TimeManager.GetFitureSyn(mArenaAtkNumCd);
	}
}
