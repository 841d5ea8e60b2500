/*
 * One online reward's server state, linked to its configuration entry, with checks against the
 * synchronized clock.
 */
using UnityEngine;

public class OnlineRewardData
{
    //在线奖励id
    public int tOnlineRewardProId;
    //0-没有领取；1-已经领取
    public int tIsGetReward;
    //可领取的时间
    public int tGetRewardTime;

    public OnlineRewardPro mOnlineRewardPro;

    public OnlineRewardData()
	{

	}

    public bool IsCanGetReward()
    {
        if (tIsGetReward == 1)
        {
            return false;
        }

        int wEpochSyn = TimeManager.GetEpochSyn();
        // Claimable only strictly after tGetRewardTime, so at equality GetCountDown already
        // reports 0 while this still returns false.
        if (wEpochSyn <= tGetRewardTime)
        {
            return false;
        }

        return true;
    }

    public int GetCountDown()
    {
        int wEpochSyn = TimeManager.GetEpochSyn();
        int wResult = tGetRewardTime - wEpochSyn;
        if (wResult < 0)
        {
            wResult = 0;
        }

        return wResult;
    }
}
