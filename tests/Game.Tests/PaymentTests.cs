using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>K: payment, VIP, recharge rewards. The billing side never takes money: every purchase ends unpaid.</summary>
    public class PaymentTests
    {
        static UserDataManager Data { get { return Singleton<UserDataManager>.Instance; } }

        [Fact]
        public void RechargeFromTheVipPanelIsAnsweredUnpaid()
        {
            using (Client c = Client.NewUserInLobby("payer01"))
            {
                c.Click("LobbyManager/payAndVipPanel");
                string screen = c.UntilShown("PopViewManager/VipPanel/payGrid/pay1/priceLabel \"6元\"");
                Assert.Contains("PopViewManager/VipPanel/payGrid/pay2/addLabel \"另赠300元宝(限购1次)\"", screen);
                Assert.Contains("PopViewManager/VipPanel/nextLvLabel \"再充值100元宝升级\"", screen);
                c.Click("PopViewManager/VipPanel/payGrid/pay2");
                c.UntilShown("充值未完成");
                Assert.Equal(0, Data.mUserAttr.GetAttr(AttrType.ATTR_PAY_GOLD));
                Assert.Equal(0, Data.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV));
                File.WriteAllText("/tmp/kl/vip.txt", c.Run("show"));
            }
        }

        static void Dump(Transform t, string ind, System.Text.StringBuilder sb)
        {
            sb.AppendLine(ind + t.name + (t.gameObject.activeSelf ? "" : " (off)"));
            for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), ind + "  ", sb);
        }

        [Fact]
        public void Probe()
        {
            using (Client c = Client.NewUserInLobby("payer02"))
            {
                StringWriter err = new StringWriter();
                System.Console.SetError(err);
                c.Click("LobbyManager/menuScrollView/FirstPayBtn");
                c.UntilShown("RechargePanel/firstPay/buyLab");
                for (int i = 0; i < 6; i++) { c.Run("wait 1"); File.WriteAllText("/tmp/kl/s" + i + ".txt", c.Run("show") + err.ToString()); }
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                Dump(GameObject.Find("PopViewManager").transform, "", sb);
                File.WriteAllText("/tmp/kl/tree.txt", sb.ToString());
                File.WriteAllText("/tmp/kl/err.txt", err.ToString() + Data.mPayOneRewardDataManager.mPayOneRewardDic.Count + " " + Data.mPayOneRewardDataManager.mPaySumRewardDataDic.Count + " " + Data.downLoadDataManager.mPayOneRewardProDic.Count);
                File.WriteAllText("/tmp/kl/recharge.txt", c.Run("show"));
            }
        }
    }
}
