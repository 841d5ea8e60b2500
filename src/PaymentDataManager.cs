/*
 * Manages the player's purchase records and starts payments. Purchase counts arrive through
 * InitUserPay and ChangeUserPay and are joined with the payment configuration to build the sorted
 * shop list. A purchase starts at PayBtnClick, which either buys directly or requests an order id.
 * PayGetOrderIdMsgInit reads an order message, builds an order string and hands it to whichever
 * platform SDK the current platform selects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class PaymentDataManager
{
    public Dictionary<int, UserPay> mUserPayList = new Dictionary<int, UserPay>();
    public PayBuyMsg mPayBuyMsg = new PayBuyMsg();
    public PayGetOrderIdMsg mPayGetOrderIdMsg = new PayGetOrderIdMsg();

    public PaymentDataManager()
    {
	}

    /// <summary>
    /// Comparison for List.Sort that orders by tSort descending, so a higher tSort comes first.
    /// </summary>
    public int Sort(PaymentShowData p1, PaymentShowData p2)
    {
        if (p1.mPaymentPro.tSort > p2.mPaymentPro.tSort)
        {
            return -1;
        }
        if (p1.mPaymentPro.tSort < p2.mPaymentPro.tSort)
        {
            return 1;
        }
        return 0;
    }

    public List<PaymentShowData> GetPaymentShowDataList()
    {
        List<PaymentShowData> resultList = new List<PaymentShowData>();
        Dictionary<int, PaymentPro> payProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mPaymentProList;
        // One row per configured payment; mUserPay stays null for never-bought items, which
        // IsNeedRecomment treats as not yet bought.
        foreach (PaymentPro pro in payProList.Values)
        {
            PaymentShowData ShowData = new PaymentShowData();

            ShowData.mPaymentPro = pro;

            if (mUserPayList.ContainsKey(pro.tId))
            {
                ShowData.mUserPay = mUserPayList[pro.tId];
            }
            else
            {
                ShowData.mUserPay = null;
            }

            resultList.Add(ShowData);
        }
        // List.Sort is not stable, so rows with equal tSort may come back in any order.
        resultList.Sort(Sort);
        return resultList;
    }

    public void InitUserPay(BinaryReader br)
    {
        mUserPayList.Clear();

        ChangeUserPay(br);
    }

    public void ChangeUserPay(BinaryReader br)
    {
        // Message layout: a count followed by (payment id, purchase count) int pairs. Existing
        // records are updated, unknown ids create new ones, and ids are not checked against the
        // configuration.
        int wNum = br.ReadInt32();
        for (int i = 0; i < wNum; i++)
        {
            int tid = br.ReadInt32();
            int num = br.ReadInt32();

            UserPay data = null;
            if (mUserPayList.ContainsKey(tid))
            {
                data = mUserPayList[tid];
            }
            else
            {
                data = new UserPay();
                mUserPayList[tid] = data;
            }

            data.tPaymentProId = tid;
            data.tNum = num;
        }
    }

    public void PayGetOrderIdMsgInit(BinaryReader br)
    {
        
        // Reads order id, payment id and price in this order; the price goes to the SDKs as read,
        // except in the LengJing branch below.
        mPayGetOrderIdMsg.mOrderId = br.ReadInt32();
        mPayGetOrderIdMsg.mPaymentProId = br.ReadInt32();
        int price = br.ReadInt32();
        // PlayerPrefs.GetInt returns 0 when serverId was never saved.
        int serverId = UnityEngine.PlayerPrefs.GetInt("serverId");
        // The order string joins server id, order id and current synchronized time with 't'; for
        // example, server 3, order 15 and time 500 give "3t15t500".
        string orderStr = serverId.ToString() + "t" + mPayGetOrderIdMsg.mOrderId.ToString() + "t" + TimeManager.GetEpochSyn().ToString();

        Debuger.Log("orderId = " + mPayGetOrderIdMsg.mOrderId + " paymentId = " + mPayGetOrderIdMsg.mPaymentProId);

        // Throws if the payment id has no configuration entry, before any SDK is called.
        PaymentPro pro = Singleton<UserDataManager>.Instance.downLoadDataManager.mPaymentProList[mPayGetOrderIdMsg.mPaymentProId];

        int showGold = pro.tAddGold;
        string showDesc = showGold.ToString() + "元宝";
        // Payment 7, which ClickMonthCardBtn buys, shows the configured card description instead
        // of a gold amount.
        if (pro.tId == 7)
        {
            showDesc = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_MONTH_CARD_DESC);
        }

        // Platform checks run in this order and only the first match starts a payment; if none
        // matches, the message is read but no SDK is called.
        if (GlobalModule.Instance.mPlatDataManager.IsIos91())
        {
            SdkConector.NdUniPayAsyn(orderStr, pro.tId.ToString(), showDesc, price, 1, "描述");

            Debuger.Log("IsIos91 orderStr = " + orderStr);
        }
        else if (GlobalModule.Instance.mPlatDataManager.IsTbt())
        {
            TbtSdkAPI.TBPayRMB(price, orderStr, showDesc);

            Debuger.Log("IsTbt orderStr = " + orderStr);
        }
        else if(GlobalModule.Instance.mPlatDataManager.IsUC())
        {
            string wNickName = Singleton<UserDataManager>.Instance.mUserAttr.tNickName;
            UCGameSdk.pay(false, price, serverId, Singleton<UserDataManager>.Instance.mUserAttr.tUserId.ToString(), wNickName, Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV).ToString(), orderStr, UCConfig.notifyUrl);

            Debuger.Log("IsUC orderStr = " + orderStr);
        }
        else if (GlobalModule.Instance.mPlatDataManager.IsLengJing())
        {
            // LengJing receives the amount multiplied by 100, so 6 becomes 600; the PlatMi
            // sub-platform is sent 1 instead.
            price *= 100; 
            if (GlobalModule.Instance.mPlatDataManager.mPlatLengJingSubEnum == PlatLengJingSubEnum.PlatMi)
            {
                price = 1;
            }

            Debuger.Log("call LengJing Pay " + orderStr + Singleton<UserDataManager>.Instance.recommendServerManager.tLengJingCallBackUrl);
            Singleton<XMGameProxy>.Instance.Pay(price, showDesc, 1, orderStr, Singleton<UserDataManager>.Instance.recommendServerManager.tLengJingCallBackUrl);

        }
        else if (GlobalModule.Instance.mPlatDataManager.IsKaiying())
        {
            // The order string fills both extra fields and the callback URL is left empty; server
            // id and user id are passed as strings.
            KaiYingConnect.KaiyingPay(serverId.ToString(), Singleton<UserDataManager>.Instance.mUserAttr.tUserId.ToString(), "applestore_tw", orderStr, orderStr, string.Empty, 1);
        }
    }

    public PayFirstStatusEnum GetPayFirstStatus()
    {
        // Checked in this order: a claimed reward wins, then a non-positive paid-gold attribute
        // means not yet paid, and otherwise the player has paid but not claimed.
        if (Singleton<UserDataManager>.Instance.mUserAttr.tIsGetPayFirstReward == 1)
        {
            return PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_GET_REWARD;
        }

        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_GOLD) <= 0)
        {
            return PayFirstStatusEnum.PAY_FIRST_STATUS_NOT_PAY;
        }

        return PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_PAY_NOT_REWARD;
    }

    public void ClickMonthCardBtn()
    {
        PayBtnClick(7);
    }

    public void PayBtnClick(int paymentProId)
    {
        // On LengJing, role and server data are sent ahead of the purchase request on every click.
        if (GlobalModule.Instance.mPlatDataManager.IsLengJing())
        {
            int serverId = UnityEngine.PlayerPrefs.GetInt("serverId");
            string serverName = UnityEngine.PlayerPrefs.GetString("serverName");
            Singleton<XMGameProxy>.Instance.SetRoleData(Singleton<UserDataManager>.Instance.mUserAttr.tUserId.ToString(), Singleton<UserDataManager>.Instance.mUserAttr.tNickName, Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV).ToString(), serverId.ToString(), serverName);
        }

        // These four platforms request an order id from the server first; every other platform
        // sends a direct buy request.
        if (GlobalModule.Instance.mPlatDataManager.IsIos91() || GlobalModule.Instance.mPlatDataManager.IsTbt() 
            || GlobalModule.Instance.mPlatDataManager.IsLengJing() || GlobalModule.Instance.mPlatDataManager.IsKaiying())
        {
            Singleton<SendPacket>.Instance.PAY_GET_ORDER_ID(paymentProId);
        }
        else
        {
            Singleton<SendPacket>.Instance.PAY_BUY(paymentProId);
        }
    }
}
