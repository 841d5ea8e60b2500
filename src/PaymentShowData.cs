/*
 * Pairs one payment configuration entry with the player's purchase record and builds the shop
 * row's texts, choosing currency and bonus wording by platform and by purchase-limit state.
 */
using LitJson;

public class PaymentShowData
{
    public UserPay mUserPay;
    public PaymentPro mPaymentPro;

    public PaymentShowData()
	{

	}

    /// <summary>
    /// A limit of 0 means unlimited and is never recommended; otherwise the item is recommended
    /// until the bought count reaches the limit. For example, limit 3 with 2 bought gives true, and
    /// 3 bought gives false.
    /// </summary>
    public bool IsNeedRecomment()
    {
        if (mPaymentPro.tLimitBuyNum == 0)
        {
            return false;
        }

        if (mUserPay == null)
        {
            return true;
        }

        if (mUserPay.tNum >= mPaymentPro.tLimitBuyNum)
        {
            return false;
        }

        return true;
    }

    public string GetPriceStr()
    {
        string wDesc = string.Empty;
        // The currency unit depends on the platform: one unit for IsIos91, one for the WanDouJia
        // LengJing sub-platform, and a default for all others.
        if (GlobalModule.Instance.mPlatDataManager.IsIos91())
        {
            wDesc = "{0:D}豆";
        }
        else if (GlobalModule.Instance.mPlatDataManager.IsLengJing() 
            && GlobalModule.Instance.mPlatDataManager.mPlatLengJingSubEnum == PlatLengJingSubEnum.PlatWanDouJia)
        {
            wDesc = "{0}豌豆币";
        }
        else
        {
            wDesc = "{0:D}元";
        }
        return string.Format(wDesc, mPaymentPro.tRmb);
    }

    public string GetGoldStr()
    {
        if (mPaymentPro.tId == 7)
        {
            return Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_MONTH_CARD_DESC);
        }

        string wDesc = "{0:D}元宝";
        return string.Format(wDesc, mPaymentPro.tAddGold);
    }

    public string GetAddtionGoldStr()
    {
        string wResult = string.Empty;

        if (mPaymentPro.tId == 7)
        {
            string wdesc = "连续{0:D}天可领取{1:D}元宝";
            return string.Format(wdesc, 30, 120);
        }

        // Bonus text priority: month card fixed text, then the limited bonus while still under the
        // limit, then the extra bonus. Once the limit is reached with no extra bonus, the text is
        // empty.
        if (mPaymentPro.tLimitBuyNum == 0 && mPaymentPro.tExtraAddGold == 0)
        {
            return wResult;
        }

        if (mPaymentPro.tLimitBuyNum > 0 && IsNeedRecomment())
        {
            string wDesc = "另赠{0:D}元宝(限购{1:D}次)";
            return string.Format(wDesc, mPaymentPro.tLimitAddGold, mPaymentPro.tLimitBuyNum); 
        }

        if (mPaymentPro.tExtraAddGold > 0)
        {
            string wDesc = "另赠{0:D}元宝";
            return string.Format(wDesc, mPaymentPro.tExtraAddGold);
        }

        return wResult;
    }
}
