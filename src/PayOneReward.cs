/*
 * One first-charge reward's paid amount, linked to its configuration entry.
 */
using UnityEngine;

public class PayOneReward
{
    //首充id
    public int payOneRewardProId;
    //充值金额
    public int tPayNum;

    public PayOneRewardPro mPayOneRewardPro;

    public PayOneReward()
	{

	}
}
