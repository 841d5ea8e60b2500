/*
 * Carries the message payloads for a treasure event. TreasureEventMsg pairs an event definition
 * with one payload object per reward kind, and all three are created up front so callers can fill
 * or read any of them without allocating.
 */
using com.game.module.test;

public class TreasureEventAddSliverMsg
{
    public int mAddSliverNum;
}

public class TreasureEventAddSliverRateMsg 
{
    public int mAddSliverRate;
    public int mAddSliverNum;
}

public class TreasureEventRandomRewardMsg
{
	public RewardGoodPro mRewardGoodPro;
}

public class TreasureEventMsg
{
    public int mIsUseSelf;
    public ActivityTreasureEventPro mEventPro;
    public TreasureEventAddSliverMsg mTreasureEventAddSliverMsg = new TreasureEventAddSliverMsg();
    public TreasureEventAddSliverRateMsg mTreasureEventAddSliverRateMsg = new TreasureEventAddSliverRateMsg();
    public TreasureEventRandomRewardMsg mTreasureEventRandomRewardMsg = new TreasureEventRandomRewardMsg();
}
