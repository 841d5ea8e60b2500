/*
 * Holds the month card expiry time and claim flag read from a server message. It derives the
 * card's status, remaining days, daily gold and purchase text from these values against the
 * synchronized clock.
 */
using UnityEngine;
using System.IO;

public class MonthCardDataManager
{
    public int tMonthCardTime = 0;
    public int tIsGetMonthCardReward = 0;

    public MonthCardDataManager()
    {

    }

    public void InitMonthCardData(BinaryReader br)
    {
        tMonthCardTime = br.ReadInt32();
        tIsGetMonthCardReward = br.ReadInt32();
    }

    public MonthCardStatusEnum GetMonthCardStatusEnum()
    {
        int wEpochSyn = TimeManager.GetEpochSyn();
        // Expiry is exclusive: at the exact expiry time the card already counts as not owned,
        // before the claim flag is looked at.
        if (wEpochSyn >= tMonthCardTime)
        {
            return MonthCardStatusEnum.MonthCardStatusEnumHasNot;
        }

        if (this.tIsGetMonthCardReward == 1)
        {
            return MonthCardStatusEnum.MonthCardStatusEnumHasGetReward;
        }

        return MonthCardStatusEnum.MonthCardStatusEnumCanGetReward;
    }

    public int GetRemainDay()
    {
        int wEpochSyn = TimeManager.GetEpochSyn();
        if (wEpochSyn >= tMonthCardTime)
        {
            return 0;
        }

        int wDistance = tMonthCardTime - wEpochSyn;

        // Partial days round up: 90000 left gives 90000 / 86400 + 1 = 2, and 10 left gives 1.
        return wDistance / 86400 + 1;
    }

    public int GetCanGetGold()
    {
        return Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_MONTH_CARD_ADD_GOLD);
    }

    public string GetMonthPriceStr()
    {
        // The price comes from payment entry 7, the same id ClickMonthCardBtn buys; a missing
        // entry makes the dictionary indexer throw.
        PaymentPro tPaymentPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mPaymentProList[7];
        string wDesc = "购买月卡({0:D})元\n每天领取{1:D}元宝!";
        string wResult = string.Format(wDesc, tPaymentPro.tRmb, this.GetCanGetGold());
        return wResult;
    }

    public int GetCanGetRewardNum()
    {
        if (GetMonthCardStatusEnum() == MonthCardStatusEnum.MonthCardStatusEnumCanGetReward)
        {
            return 1;
        }
        return 0;
    }
}
