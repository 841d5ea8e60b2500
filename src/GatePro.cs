/*
 * Holds one stage row: name, description, chapter id, seat layout, cost, sweep limit, background
 * images, and both the regular and the first-clear reward lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class GatePro {
	public int tId;
	public string tName;
	public List<RewardGoodPro> mRewardGoodList = new List<RewardGoodPro>();
	public string tDesc;
	public string tMainHeroName;
	public int tChapterId;
	public int tMainHeroSeatId;
	public int[] mSeatHeroList;
	public int tCustomGateProId;
	public int tCostMuscle;
	public int tRuleId;

	public int tMaxSweepNum;


	public string tBGUp;
	public string tBGDown;

	public int tFirstRewardProId;
	public List<RewardGoodPro> mFirstRewardGoodList = new List<RewardGoodPro>();
}
