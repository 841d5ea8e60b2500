/*
 * Checks the payment, VIP and recharge-reward screens against a billing side that never completes
 * a payment, so each purchase must leave paid gold, VIP level and reward counters untouched. Most
 * tests go to the Lobby on a new account and click through the VIP and recharge panels, while the
 * Android test logs in through the 91 path and watches the SDK's answer in the error log. The last
 * two tests set values on the client's own data directly and call the status and progress methods
 * without involving the server.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Payment, VIP, recharge rewards. The billing side never takes money: every purchase ends unpaid.</summary>
    public class PaymentTests
    {
        /// <summary>
        /// A shorthand for the client's data singleton, read again on each access.
        /// </summary>
        static UserDataManager Data { get { return Singleton<UserDataManager>.Instance; } }

        [Fact]
        public void RechargeFromTheVipPanelIsAnsweredUnpaid()
        {
            using (Client c = Client.NewUserInLobby("payer01"))
            {
                c.Click("LobbyManager/payAndVipPanel");
                string screen = c.UntilShown("PopViewManager/VipPanel/payGrid/pay1/priceLabel \"6元\"");
                Assert.Contains("PopViewManager/VipPanel/payGrid/pay2/addLabel \"另赠300元宝(限购1次)\"", screen);
                // At VIP 0 with nothing paid, 100 gold remains to the next level.
                Assert.Contains("PopViewManager/VipPanel/nextLvLabel \"再充值100元宝升级\"", screen);
                c.Click("PopViewManager/VipPanel/rightBtn");
                c.UntilShown("PopViewManager/VipPanel/vipScript/DescriptionLab \"VIP1特权\"");
                c.Click("PopViewManager/VipPanel/payGrid/pay2");
                c.UntilShown("充值未完成");
                // An unpaid recharge leaves paid gold and VIP level at 0.
                Assert.Equal(0, Data.mUserAttr.GetAttr(AttrType.ATTR_PAY_GOLD));
                Assert.Equal(0, Data.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV));
            }
        }

        [Fact]
        public void FirstRechargeLeadsAnUnpaidUserToTheRechargePage()
        {
            using (Client c = Client.NewUserInLobby("payer02"))
            {
                c.Click("LobbyManager/menuScrollView/FirstPayBtn");
                c.UntilShown("PopViewManager/RechargePanel/firstPay/buyLab \"前往充值\"");
                c.UntilShown("PopViewManager/RechargePanel/firstPay/tipsBtn");
                c.Click("PopViewManager/RechargePanel/firstPay/buyBtn");
                string screen = c.UntilShown("PopViewManager/VipPanel/payGrid/pay1");
                // The recharge panel is closed once the VIP panel opens.
                Assert.DoesNotContain("PopViewManager/RechargePanel/", screen);
            }
        }

        [Fact]
        public void MonthCardPurchaseIsAnsweredUnpaid()
        {
            using (Client c = Client.NewUserInLobby("payer03"))
            {
                c.Click("LobbyManager/menuScrollView/FirstPayBtn");
                c.UntilShown("PopViewManager/RechargePanel/monthCard/descLab \"购买月卡(25)元\\n每天领取100元宝!\"");
                c.Click("PopViewManager/RechargePanel/monthCard/buyBtn");
                string screen = c.UntilShown("充值未完成");
                Assert.Contains("PopViewManager/RechargePanel/monthCard/buyBtnLab \"购买月卡\"", screen);
                // The month card's status reads as not held after the failed purchase.
                Assert.Equal(MonthCardStatusEnum.MonthCardStatusEnumHasNot, Data.mMonthCardDataManager.GetMonthCardStatusEnum());
            }
        }

        [Fact]
        public void RechargeRewardsAreListedAndNotClaimableUnpaid()
        {
            using (Client c = Client.NewUserInLobby("payer04"))
            {
                c.Click("LobbyManager/menuScrollView/FirstPayBtn");
                string screen = c.UntilShown("PopViewManager/RechargePanel/dGrid/dailyBtn(Clone)/nameLab \"单笔充值6元\"");
                Assert.Contains("PopViewManager/RechargePanel/mGrid/dailyBtn(Clone)#2/nameLab \"累计充值500元宝\"", screen);
                Assert.Contains("PopViewManager/RechargePanel/goldNum \"该活动已充值0元宝\"", screen);
                // With nothing paid, no reward row shows its go button.
                Assert.DoesNotContain("GoBtn", screen);
                c.Click("PopViewManager/RechargePanel/dGrid/dailyBtn(Clone)");
                c.Click("PopViewManager/RechargePanel/mGrid/dailyBtn(Clone)");
                c.Run("wait 10");
                Assert.DoesNotContain("完成:", c.Run("show"));
                // Clicking the reward rows claims nothing: the one-off and the total counters
                // together are 0.
                Assert.Equal(0, Data.mPayOneRewardDataManager.GetOnePay + Data.mPayOneRewardDataManager.GetSumPay);
            }
        }

        /// <summary>The 91 SDK path signs in through the Android bridge and a recharge ends in the SDK's unpaid answer.</summary>
        [Fact]
        public void AndroidSignsInThrough91AndItsRechargeEndsUnpaid()
        {
            using (Client c = new Client("Android"))
            {
                Assert.True(c.Until(() => PlayerPrefs.GetString("Account") != "", 10000), "LOGIN_91 answers");
                Assert.Contains("LoginManager/accountLabel \"LOGIN_91_91000001\"", c.Run("show"));
                c.Click("LoginManager/enterGameBtn");
                Assert.True(c.Until(() => LobbyManager.Instance != null && GlobalModule.Instance.currentScene == "Lobby", 20000), "the Lobby loads");
                c.Run("wait 10");
                c.Click("LobbyManager/payAndVipPanel");
                // On Android the price label uses a different unit from the Lobby's default.
                c.UntilShown("PopViewManager/VipPanel/payGrid/pay1/priceLabel \"6豆\"");
                TextWriter stderr = System.Console.Error;
                StringWriter log = new StringWriter();
                // Debug output is redirected into the StringWriter, so the SDK's callback line can
                // be searched; stderr is restored in finally.
                System.Console.SetError(log);
                Debuger.EnableLog = true;
                try
                {
                    c.Click("PopViewManager/VipPanel/payGrid/pay1");
                    Assert.True(c.Until(() => log.ToString().Contains("回调：用户取消支付")), "the SDK answers the payment");
                }
                finally { System.Console.SetError(stderr); }
                PayGetOrderIdMsg order = Data.mPaymentDataManager.mPayGetOrderIdMsg;
                Assert.Equal(1, order.mPaymentProId);
                // The callback line carries the server id and the order id, each followed by a t,
                // so the log must name this order.
                Assert.Contains("回调：用户取消支付" + PlayerPrefs.GetInt("serverId") + "t" + order.mOrderId + "t", log.ToString());
                Assert.Equal(0, Data.mUserAttr.GetAttr(AttrType.ATTR_PAY_GOLD));
            }
        }

        [Fact]
        public void VipProgressCountsTheGoldStillToPay()
        {
            using (Client c = Client.NewUserInLobby("payer05"))
            {
                Data.mUserAttr.SetAttr(AttrType.ATTR_PAY_GOLD, 150);
                Data.mUserAttr.SetAttr(AttrType.ATTR_VIP_LV, 1);
                // 150 paid at VIP 1 leaves 50 to pay; 600 paid at VIP 5 leaves 0.
                Assert.Equal(50, Data.mVipDataManager.GetNextLvNeedGold());
                Data.mUserAttr.SetAttr(AttrType.ATTR_PAY_GOLD, 600);
                Data.mUserAttr.SetAttr(AttrType.ATTR_VIP_LV, 5);
                Assert.Equal(0, Data.mVipDataManager.GetNextLvNeedGold());
            }
        }

        [Fact]
        public void FirstPayAndMonthCardStatesFollowTheServersData()
        {
            using (Client c = Client.NewUserInLobby("payer06"))
            {
                Assert.Equal(PayFirstStatusEnum.PAY_FIRST_STATUS_NOT_PAY, Data.mPaymentDataManager.GetPayFirstStatus());
                // Any paid gold counts as a first payment that has not yet been rewarded; the
                // reward flag then moves it on.
                Data.mUserAttr.SetAttr(AttrType.ATTR_PAY_GOLD, 60);
                Assert.Equal(PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_PAY_NOT_REWARD, Data.mPaymentDataManager.GetPayFirstStatus());
                Data.mUserAttr.tIsGetPayFirstReward = 1;
                Assert.Equal(PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_GET_REWARD, Data.mPaymentDataManager.GetPayFirstStatus());

                MonthCardDataManager card = Data.mMonthCardDataManager;
                // An end time one day (86400 seconds) after the synced now gives a claimable card
                // with 2 days remaining.
                card.tMonthCardTime = TimeManager.GetEpochSyn() + 86400;
                Assert.Equal(MonthCardStatusEnum.MonthCardStatusEnumCanGetReward, card.GetMonthCardStatusEnum());
                Assert.Equal(2, card.GetRemainDay());
                card.tIsGetMonthCardReward = 1;
                Assert.Equal(MonthCardStatusEnum.MonthCardStatusEnumHasGetReward, card.GetMonthCardStatusEnum());
                // An end time equal to now reads as no card, even with the claim flag still set to
                // 1.
                card.tMonthCardTime = TimeManager.GetEpochSyn();
                Assert.Equal(MonthCardStatusEnum.MonthCardStatusEnumHasNot, card.GetMonthCardStatusEnum());
            }
        }
    }
}
