/*
 * Holds a chapter's table row with its gates, highest gate, next chapter and hero links, plus
 * three star-count reward tiers, each pairing a required star count with a rule reward.
 */
using UnityEngine;
using System.Collections.Generic;

public class GateChapterStarRewardPro
{
	public int tRuleId;
	public RuleRewardPro mRuleRewardPro;
	public int tNeedStar;
}

public class GateChapterPro {
	public int tId;
	public string tName;
	public int tOpenLv;
	public int tSweepRuleRewardProId;
	public int tNeedStarNum1;
	public int tStarReward1;
	public int tNeedStarNum2;
	public int tStarReward2;
	public int tNeedStarNum3;
	public int tStarReward3;
	public int tHeroProId;
	public Dictionary<int, GatePro> gateProPool;
	public GateChapterPro mNextGateChapterPro;
	public GatePro mMaxGatePro;

	public HeroPro mHeroPro;

	public GateChapterStarRewardPro[] mStarRewardArr = new GateChapterStarRewardPro[3];

	public GateChapterPro()
	{
		// Filling all three slots up front means code reading mStarRewardArr never meets a null
		// element.
		for(int i=0; i<3; i++)
		{
			mStarRewardArr[i] = new GateChapterStarRewardPro();
		}
	}
}
