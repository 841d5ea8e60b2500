/*
 * Drives a new user through the lobby's reward screens (sign-in, main and daily tasks, the newbie
 * and online gifts, and mail) and checks each claim on two sides: the client's user data and the
 * server's World accounts. Each test owns a Client in a using block, so the client is disposed
 * even when an assertion throws. InLobby lets a test seed the server-side player and world before
 * the user enters the lobby. Shown waits for a text, then pauses before the next click. Panel
 * paths are built from the prefix constants plus child names.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Sign-in, tasks, online and newbie rewards, mail.</summary>
    public class RewardTests
    {
        /// <summary>
        /// Path prefixes of the pop-up panels; each ends in a slash so a child name can be appended
        /// directly.
        /// </summary>
        const string Sign = "PopViewManager/RegisterPanel/";
        const string Mission = "PopViewManager/MissionPanel/";
        const string Online = "PopViewManager/OnLineRewardPanel/";
        const string Mail = "PopViewManager/MailBoxPanel/";

        /// <summary>
        /// The getter reads the singleton on every access instead of caching it, so each assert
        /// sees the instance current at that moment.
        /// </summary>
        static UserDataManager Data { get { return Singleton<UserDataManager>.Instance; } }

        /// <summary>A new user whose state on the server is arranged before it enters the game.</summary>
        internal static Client InLobby(string account, System.Action<GameServer.Player, GameServer.World> arrange)
        {
            // ShopTests also calls this, so the helper is internal and shared across test classes;
            // the arrange callback is passed through unchanged.
            return Client.NewUserInLobby(account, arrange);
        }

        static string Shown(Client c, string text, int timeoutMs = 8000)
        {
            // The returned dump is the screen at the moment the text appeared, so callers can
            // assert on other objects seen alongside it.
            string screen = c.UntilShown(text, timeoutMs);
            c.Run("wait 2");   // the new objects start before the next click
            return screen;
        }

        [Fact]
        public void TodaysSignInIsClaimedAndOtherDaysAreNot()
        {
            using (Client c = Client.NewUserInLobby("rew0001"))
            {
                c.Click("LobbyManager/menuScrollView/RegisterBtn");
                // A new user's counter starts at zero, which also confirms the panel has loaded
                // before any tap.
                Shown(c, Sign + "continuousLab \"已连续签到0天\"");
                // Day 2 is not due yet: a tap sends nothing.
                c.Click(Sign + "grid/RewardBtn(Clone)#2");
                // The pause gives any request time to make the round trip, so the unchanged
                // attribute below means nothing was sent, not merely that the reply is late.
                c.Run("wait 30");
                Assert.Equal(0, Data.mUserAttr.GetAttr(AttrType.ATTR_IS_GET_SIGN_IN_REWARD));
                // Without a #n suffix the path names the first cloned reward button, the one that
                // is due.
                c.Click(Sign + "grid/RewardBtn(Clone)");
                string screen = Shown(c, Sign + "continuousLab \"已连续签到1天\"");
                Assert.Contains(Sign + "tips/tipsLab", screen);
                Assert.Equal(1, Data.mUserAttr.GetAttr(AttrType.ATTR_IS_GET_SIGN_IN_REWARD));
                // The server account is checked as well, so the claim is stored server-side and
                // not only in the client's attributes.
                Assert.Equal(1, c.Server.World.Accounts["rew0001"].Attr(AttrType.ATTR_IS_GET_SIGN_IN_REWARD));
                c.Click(Sign + "closeBtn");
                Assert.True(c.Until(() => !c.Run("show").Contains("RegisterPanel")), "the close tween's end closes the panel");
            }
        }

        [Fact]
        public void ADoneMainTaskPaysItsReward()
        {
            // Main task 1 is seeded on the server as {1, 1, 0} before entry; the test expects it
            // to be listed under mGrid as ready to claim.
            using (Client c = InLobby("rew0002", (p, w) => p.TaskMain[1] = new[] { 1, 1, 0 }))
            {
                int silver = Data.mUserAttr.GetAttr(AttrType.ATTR_SILVER);
                c.Click("LobbyManager/menuScrollView/MissionBtn");
                Shown(c, Mission + "mGrid/001/nameLab \"升级\"");
                c.Click(Mission + "mGrid/001");
                Shown(c, Mission + "missionTip/title \"完成:升级\"");
                c.Click(Mission + "missionTip/confirmBtn");
                // Polled because the silver changes only once the server's reply is handled; the
                // expected gain is 100 over the amount read before the claim.
                Assert.True(c.Until(() => Data.mUserAttr.GetAttr(AttrType.ATTR_SILVER) == silver + 100), "the reward arrives");
                Assert.Equal(1, Data.mTaskDataManager.mTaskMainDataList[TaskMainTypeEnum.TASK_MAIN_TYPE_USER_LV].tIsGetReward);
                // The claimed row is removed from the main grid, so no path under mGrid/001/ is
                // left in the dump.
                Assert.DoesNotContain(Mission + "mGrid/001/", c.Run("show"));
                c.Click(Mission + "closeBtn");
                Assert.True(c.Until(() => !c.Run("show").Contains("MissionPanel")), "the close tween's end closes the panel");
            }
        }

        [Fact]
        public void ADoneDailyTaskPaysItsReward()
        {
            // Daily task 1 is seeded on the server as {1, 0}.
            using (Client c = InLobby("rew0007", (p, w) => p.TaskDaily[1] = new[] { 1, 0 }))
            {
                c.Click("LobbyManager/menuScrollView/MissionBtn");
                Shown(c, Mission + "dGrid/001/nameLab \"关卡\"");
                c.Click(Mission + "dGrid/001");
                Shown(c, Mission + "missionTip/title \"完成:关卡\"");
                c.Click(Mission + "missionTip/confirmBtn");
                // Element [1] of the server's daily entry goes from the seeded 0 to 1 once the
                // reward is paid.
                Assert.True(c.Until(() => c.Server.World.Accounts["rew0007"].TaskDaily[1][1] == 1), "the server pays the task");
                Assert.True(c.Until(() => !c.Run("show").Contains(Mission + "dGrid/001/")), "the claimed task leaves the list");
            }
        }

        [Fact]
        public void ADailyTaskCanBeClaimedOnceItsCountIsReachedAndItsExperienceRaisesTheLevel()
        {
            using (Client c = InLobby("rew0009", (p, w) => p.SetAttr(AttrType.ATTR_EXP, 60)))
            {
                // 升级建筑2次: two upgrades of 110 experience each (level 2, 180 of its 200).
                TownTests.Upgrade(c, "504Floor", "twoBtn/BtnTips1");
                // After one upgrade the task must still be unclaimable, because its count needs
                // two.
                c.UntilShown("GameSceneManager/504Floor/lvLabel \"2\"");
                Assert.False(Data.mTaskDataManager.mTaskDailyDataList[3].IsCanGetReward());
                TownTests.Upgrade(c, "505Floor", "twoBtn/BtnTips1");
                Assert.True(c.Until(() => Data.mTaskDataManager.mTaskDailyDataList[3].IsCanGetReward()), "the second upgrade completes the task");
                // 60 seeded plus 110 twice gives 280; with the 100 of level 1 spent, the label
                // reads 180 at level 2.
                c.UntilShown("LobbyManager/expInfo/valueLabel \"180\"");
                c.Click("LobbyManager/menuScrollView/MissionBtn");
                Shown(c, Mission + "dGrid/001/nameLab \"建筑\"");
                c.Click(Mission + "dGrid/001");
                Shown(c, Mission + "missionTip/title \"完成:建筑\"");
                c.Click(Mission + "missionTip/confirmBtn");
                // The reward's 50 experience crosses level 2's 200.
                Shown(c, "LobbyManager/levelLabel \"3\"");
                // 180 + 50 = 230 passes level 2's 200, leaving 30 on the server; mSrcLv is
                // expected to still hold 2, the level before this reward.
                Assert.Equal(2, Data.mUserAttr.mSrcLv);
                Assert.Equal(30, c.Server.World.Accounts["rew0009"].Attr(AttrType.ATTR_EXP));
            }
        }

        [Fact]
        public void AnUnfinishedTaskOffersNoReward()
        {
            using (Client c = Client.NewUserInLobby("rew0003"))
            {
                c.Click("LobbyManager/menuScrollView/MissionBtn");
                Shown(c, Mission + "mGrid/002/explanLab \"主公等级达到5级\"");
                c.Click(Mission + "mGrid/002");
                // No Shown check is possible here since nothing should open, so a fixed wait
                // stands in before the dump is read.
                c.Run("wait 10");
                string screen = c.Run("show");
                Assert.DoesNotContain(Mission + "missionTip", screen);
                // An unfinished daily task goes to its place instead: the stage list, and the task panel closes.
                Assert.DoesNotContain(Mission + "mGrid/002/GoBtn", screen);
                // Daily task 003 carries a GoBtn, unlike main task 002.
                c.Click(Mission + "dGrid/003/GoBtn");
                c.UntilShown("PopViewManager/GateInPanel/MainLineBtn");
                Assert.True(c.Until(() => !c.Run("show").Contains("MissionPanel")), "the task panel closes");
            }
        }

        [Fact]
        public void TheNewbieGiftIsClaimedOnce()
        {
            using (Client c = Client.NewUserInLobby("rew0004"))
            {
                c.Click("LobbyManager/menuScrollView/OnlineRewardBtn");
                // The newbie row has no GoBtn in the dump, so it is claimable on the first day.
                Assert.DoesNotContain("GoBtn", Shown(c, Online + "dGrid/dailyBtn(Clone)/nameLab \"新手第一天\""));
                c.Click(Online + "dGrid/dailyBtn(Clone)");
                Shown(c, Online + "missionTip/title \"完成:新手第一天\"");
                c.Click(Online + "missionTip/confirmBtn");
                // The server's IsGetNewReward is checked last, after the list update shows the
                // reply has been handled.
                Assert.True(c.Until(() => Data.mNewRewardDataManager.tIsGetNewReward == 1));
                Assert.True(c.Until(() => !c.Run("show").Contains("新手第一天")), "the claimed gift leaves the list");
                Assert.Equal(1, c.Server.World.Accounts["rew0004"].IsGetNewReward);
            }
        }

        [Fact]
        public void AnOnlineRewardIsClaimedOnlyOnceItsTimeHasCome()
        {
            // Online reward 1 is seeded with World.Now - 10 as its second element, a time already
            // passed, so it can be claimed as soon as the user arrives.
            using (Client c = InLobby("rew0005", (p, w) => p.OnlineRewards[1] = new[] { 0, GameServer.World.Now - 10 }))
            {
                c.Click("LobbyManager/menuScrollView/OnlineRewardBtn");
                // The expected text leaves off its closing quote, so any label that begins with
                // this wording matches.
                Shown(c, Online + "mGrid/dailyBtn(Clone)#2/explanLab \"在线15分钟");
                // The 15-minute reward is not due: a tap offers nothing.
                c.Click(Online + "mGrid/dailyBtn(Clone)#2");
                c.Run("wait 10");
                Assert.DoesNotContain(Online + "missionTip", c.Run("show"));
                c.Click(Online + "mGrid/dailyBtn(Clone)");
                Shown(c, Online + "missionTip/title \"完成:银两经验\"");
                c.Click(Online + "missionTip/confirmBtn");
                Assert.True(c.Until(() => Data.mOnlineRewardDataManager.mOnlineRewardDataDic[1].tIsGetReward == 1));
                // Element [0] of the server entry goes from the seeded 0 to 1.
                Assert.Equal(1, c.Server.World.Accounts["rew0005"].OnlineRewards[1][0]);
            }
        }

        [Fact]
        public void TheSystemMailIsReadAndItsRewardTaken()
        {
            using (Client c = Client.NewUserInLobby("rew0006"))
            {
                c.Click("LobbyManager/menuScrollView/MailBtn");
                // A new user's system mail starts out unread; opening it changes both the colour
                // code and the label text.
                Shown(c, Mail + "sGrid/mailA(Clone)/isOpenLab \"[00FF00]未阅\"");
                c.Click(Mail + "sGrid/mailA(Clone)");
                string screen = Shown(c, Mail + "mailInfo/titleLab \"系统奖励\"");
                Assert.Contains(Mail + "sGrid/mailA(Clone)/isOpenLab \"[CCCCCC]已阅\"", screen);
                // The pattern matches mailA, mailB or mailC directly under MailBoxPanel followed
                // by a space or slash; cloned rows sit under a grid, so only bare templates would
                // match.
                Assert.DoesNotMatch("MailBoxPanel/mail[ABC][ /]", screen);   // the row templates are no rows
                c.Click(Mail + "mailInfo/receiveBtn");
                // The success text may appear anywhere on screen; by then the mail row is gone and
                // the server's SystemMails list is empty.
                screen = Shown(c, "领取成功");
                Assert.DoesNotContain(Mail + "sGrid/mailA(Clone)", screen);
                Assert.Empty(c.Server.World.Accounts["rew0006"].SystemMails);
            }
        }

        [Fact]
        public void ArenaAndPlunderBattlesLeaveAReportInTheDefendersMail()
        {
            // Assigned inside the arrange callback; the body needs it set before the packets below
            // are sent.
            GameServer.Player rival = null;
            using (Client c = InLobby("rew0010", (p, w) => rival = w.Create("rival002", "secret1")))
            {
                // The battle-over packets are sent straight through SendPacket rather than by
                // playing a battle in the UI; their arguments are passed as they stand.
                Singleton<SendPacket>.Instance.ARENA_BATTLE_OVER(0);
                Singleton<SendPacket>.Instance.PLUNDER_BATTLE_OVER(1, 2);
                Assert.True(c.Until(() => rival.Mails.Count == 2), "the rival gets both reports");
                GameServer.Player me = c.Server.World.Accounts["rew0010"];
                // 武力防守成功 from the attacker; 掠夺防守失败 with the silver and exploit taken.
                Assert.Equal(new[] { 1, me.UserId }, new[] { rival.Mails[0][1], rival.Mails[0][2] });
                // Index 1 holds the report kind, 4 for the plunder report, and indices 5 to 7 hold
                // 200, 0 and 20, the amounts taken.
                Assert.Equal(new[] { 4, 200, 0, 20 }, new[] { rival.Mails[1][1], rival.Mails[1][5], rival.Mails[1][6], rival.Mails[1][7] });
                // The attacker's own mail stays empty, since only the defender is sent a report.
                Assert.Empty(me.Mails);
            }
        }

        [Fact]
        public void BattleReportsAreListedAndOpenedByTheirTab()
        {
            using (Client c = InLobby("rew0008", (p, w) =>
            {
                GameServer.Player rival = w.Create("rival001", "secret1");
                p.Mails.Add(new[] { 1, 3, rival.UserId, GameServer.World.Now, 0, 100, 0, 10, 0, 0 });   // 掠夺防守成功 (战报)
                p.Mails.Add(new[] { 2, 1, rival.UserId, GameServer.World.Now, 0, 0, 0, 0, 0, 0 });      // 武力防守成功 (武力榜战报)
            }))
            {
                c.Click("LobbyManager/menuScrollView/MailBtn");
                // The plunder report is listed on the tab open by default, with the rival's name
                // looked up from the server account.
                Shown(c, Mail + "gGrid/mailC(Clone)/mailLab0 \"rival001掠夺你失败了\"");
                // Element [4] is expected to go to 1 for the plunder report only when the box
                // opens; the arena report stays at 0 until its own tab is opened.
                Assert.True(c.Until(() => c.Server.World.Accounts["rew0008"].Mails[0][4] == 1), "opening the box reads the battle reports");
                Assert.Equal(0, c.Server.World.Accounts["rew0008"].Mails[1][4]);
                c.Click(Mail + "jingBtn");
                Shown(c, Mail + "aGrid/mailB(Clone)/mailLab0 \"rival001挑战你失败了\"");
                Assert.True(c.Until(() => c.Server.World.Accounts["rew0008"].Mails[1][4] == 1), "the arena tab reads the arena reports");
            }
        }
    }
}
