/*
 * One cumulative pay-reward record: config id, claimed flag and linked config.
 */
using UnityEngine;

public class PaySumRewardData
{
    //累冲表id
    public int tPaySumRewardProId;
    //领取状态 0-没有领取；1-已经领取
    public int tIsGetReward;

    public PaySumRewardPro mPaySumRewardPro;

    public PaySumRewardData()
	{

	}
}
