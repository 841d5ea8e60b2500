/*
 * Holds the reward goods for one treasure entry; the list starts empty rather than null.
 */
using System.Collections.Generic;
using com.game.module.test;

public class ActivityTreasureRewardData
{
    public int tTreasureProId;
    public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();
}
