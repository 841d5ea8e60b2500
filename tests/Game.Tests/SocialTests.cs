/*
 * Covers chat, the setup panel's profile, avatar, music switch and gift codes, master and
 * apprentice binding and bug reports, plus the word filter on its own. Most tests enter the lobby
 * as a new user, open the setup panel through OpenSetup, then type or tap and check the result on
 * the client data, the lobby objects and the server's account. The word filter test creates a
 * Client with no account and calls WordsShielding directly.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>L: social and settings.</summary>
    public class SocialTests
    {
        static UserDataManager Data { get { return Singleton<UserDataManager>.Instance; } }

        static void OpenSetup(Client c)
        {
            // Opens the setup panel and waits for one of its buttons, so callers start from a
            // loaded panel.
            c.Click("LobbyManager/menuScrollView/SetupBtn");
            c.UntilShown("PopViewManager/SetupPanel/GonggaoBtn");
            c.Run("wait 2");
        }

        [Fact]
        public void ChatSaysAShieldedMessageAndShowsTheServersEcho()
        {
            using (Client c = Client.NewUserInLobby("talker01"))
            {
                c.Click("LobbyManager/openChatMini");
                c.UntilShown("LobbyManager/openChatWindow/mChatInput/returnBtn");
                c.Run("wait 2");
                c.Type("LobbyManager/openChatWindow/mChatInput", "我是GM");   // the keyboard's Done sends
                // The server's echo comes back masked, with GM replaced by two asterisks.
                string screen = c.UntilShown("我是**");
                Assert.DoesNotContain("我是GM", screen);
                // The input field is emptied after sending.
                Assert.Contains("LobbyManager/openChatWindow/mChatInput [input] \"\"", screen);
                // Exactly one world chat message is held: the echo, not a second local copy.
                Assert.Single(Data.mChatDataManager.mWorldChatMsgList);
            }
        }

        [Fact]
        public void ProfileShowsTheServersPlayer()
        {
            using (Client c = Client.NewUserInLobby("viewer01"))
            {
                OpenSetup(c);
                string screen = c.Run("show");
                Assert.Contains("PopViewManager/SetupPanel/nameLab \"viewer01\"", screen);
                // The ID label shows the UserId the server gave the account.
                Assert.Contains("PopViewManager/SetupPanel/IDLab \"账号ID：" + c.Server.World.Accounts["viewer01"].UserId + "\"", screen);
                // A new user starts at 0 experience of the 100 needed for level 1.
                Assert.Contains("PopViewManager/SetupPanel/expLab \"玩家经验：0/100\"", screen);
                Assert.Contains("PopViewManager/SetupPanel/jueweiLab \"爵位：白身\"", screen);
            }
        }

        [Fact]
        public void ChangingTheAvatarTellsTheServerAndTheLobby()
        {
            using (Client c = Client.NewUserInLobby("avatar01"))
            {
                OpenSetup(c);
                c.Click("PopViewManager/SetupPanel/replaceBtn");
                c.UntilShown("PopViewManager/SetupPanel/headPhotoPanel/grid/heroObj(Clone)");
                c.Run("wait 2");
                int first = Data.mUserAttr.GetAttr(AttrType.ATTR_HEAD_IMG_ID);
                c.Click("PopViewManager/SetupPanel/headPhotoPanel/grid/heroObj(Clone)");
                // Read right after the tap without waiting: the test expects the client's
                // attribute to have changed already, before the server confirms.
                int head = Data.mUserAttr.GetAttr(AttrType.ATTR_HEAD_IMG_ID);
                Assert.NotEqual(1101, head);
                Assert.True(c.Until(() => c.Server.World.Accounts["avatar01"].Attr(AttrType.ATTR_HEAD_IMG_ID) == head), "the server keeps the new head");
                // The lobby's head sprite takes the image name of the hero entry for the new head.
                Assert.Equal(Data.downLoadDataManager.GetHeroPro(head).tImgName, LobbyManager.Instance.headPic.spriteName);
                // Picking a head closes the grid.
                Assert.DoesNotContain("headPhotoPanel/grid", c.Run("show"));
                // The picked cell now shows the former head, and picking it again brings that head back.
                c.Click("PopViewManager/SetupPanel/replaceBtn");
                c.UntilShown("PopViewManager/SetupPanel/headPhotoPanel/grid/heroObj(Clone)");
                c.Run("wait 2");
                c.Click("PopViewManager/SetupPanel/headPhotoPanel/grid/heroObj(Clone)");
                Assert.True(c.Until(() => c.Server.World.Accounts["avatar01"].Attr(AttrType.ATTR_HEAD_IMG_ID) == first), "the server keeps the former head again");
                Assert.Equal(Data.downLoadDataManager.GetHeroPro(first).tImgName, LobbyManager.Instance.headPic.spriteName);
            }
        }

        [Fact]
        public void MusicSwitchTurnsOffAndTellsTheServer()
        {
            using (Client c = Client.NewUserInLobby("sound01"))
            {
                OpenSetup(c);
                c.Click("PopViewManager/SetupPanel/systemBtn");
                c.UntilShown("PopViewManager/SetupPanel/soundPanel/musicLab \"音乐：开\"");
                c.Run("wait 2");
                c.Click("PopViewManager/SetupPanel/soundPanel/musicBtn");
                c.UntilShown("PopViewManager/SetupPanel/soundPanel/musicLab \"音乐：关\"");
                Assert.False(AudioManager.Instance.BackGroudMusicSwitch);
                // The server's music attribute must no longer be 1 once the switch is turned off.
                Assert.True(c.Until(() => c.Server.World.Accounts["sound01"].Attr(AttrType.ATTR_IS_OPEN_MUSIC) != 1), "the server keeps the switch");
            }
        }

        [Fact]
        public void GiftCodeIsRedeemedOrRefusedByTheServer()
        {
            using (Client c = Client.NewUserInLobby("gift01"))
            {
                OpenSetup(c);
                c.Click("PopViewManager/SetupPanel/exchangeBtn");
                c.UntilShown("PopViewManager/SetupPanel/ExchangePanel/confirmBtn");
                c.Run("wait 2");
                // 999 is refused by the server with the unknown-code message.
                c.Type("PopViewManager/SetupPanel/ExchangePanel/inputLab", "999");
                c.Click("PopViewManager/SetupPanel/ExchangePanel/confirmBtn");
                c.UntilShown("编号不存在");
                c.Type("PopViewManager/SetupPanel/ExchangePanel/inputLab", "1");
                c.Click("PopViewManager/SetupPanel/ExchangePanel/confirmBtn");
                // Code 1 is accepted: the panel returns to its prompt and the input is cleared.
                string screen = c.UntilShown("输入兑换码领取奖励");
                Assert.Contains("PopViewManager/SetupPanel/ExchangePanel/inputLab [input] \"\"", screen);
            }
        }

        [Fact]
        public void ApprenticeBindsAMasterByUserId()
        {
            using (Client c = Client.NewUserInLobby("pupil01"))
            {
                // The master is created on the server after the pupil has logged in, so only its
                // UserId links the two.
                GameServer.Player master = c.Server.World.Create("master01", "secret1");
                OpenSetup(c);
                c.Click("PopViewManager/SetupPanel/friendBtn");
                c.UntilShown("PopViewManager/InvitePanel/coachBtn");
                c.Run("wait 2");
                c.Click("PopViewManager/InvitePanel/coachBtn");
                c.UntilShown("PopViewManager/InvitePanel/masterPanel/defineBtn");
                c.Run("wait 2");
                // Typing the ID alone looks up and shows the master's name; no format error
                // appears.
                c.Type("PopViewManager/InvitePanel/masterPanel/inPutBtn", master.UserId.ToString());
                c.UntilShown("PopViewManager/InvitePanel/masterPanel/masterNameLab \"master01\"");
                Assert.DoesNotContain("输入ID格式错误", c.Run("show"));
                c.Click("PopViewManager/InvitePanel/masterPanel/defineBtn");
                Assert.True(c.Until(() => Data.mUserAttr.GetAttr(AttrType.ATTR_TEACH_USER_ID) == master.UserId), "the server binds the master");
                // Binding also records the pupil under the master's Students on the server.
                Assert.True(master.Students.ContainsKey(c.Server.World.Accounts["pupil01"].UserId));
            }
        }

        [Fact]
        public void MasterRemovesAnApprentice()
        {
            GameServer.Player pupil = null;
            using (Client c = Client.NewUserInLobby("master02", (p, w) =>
            {
                pupil = w.Create("pupil002", "secret1");
                pupil.SetAttr(AttrType.ATTR_LV, 15);
                // Both sides of the link are seeded: the pupil's TeacherUserId and attribute, and
                // the master's Students entry with value 0.
                pupil.TeacherUserId = p.UserId;
                pupil.SetAttr(AttrType.ATTR_TEACH_USER_ID, p.UserId);
                p.Students[pupil.UserId] = 0;
            }))
            {
                OpenSetup(c);
                c.Click("PopViewManager/SetupPanel/friendBtn");
                c.UntilShown("PopViewManager/InvitePanel/heroNum \"徒弟：1\"");
                c.Run("wait 2");
                // At level 15 the apprentice's first box (StudentRewardPro 15) is due: claimed once.
                int gold = Data.mUserAttr.GetAttr(AttrType.ATTR_GOLD);
                c.Click("PopViewManager/InvitePanel/grid/heroCase(Clone)/box0");
                Assert.True(c.Until(() => Data.mUserAttr.GetAttr(AttrType.ATTR_GOLD) == gold + 50), "the reward arrives");
                Assert.DoesNotContain("heroCase(Clone)/box", c.Run("show"));
                // The Students value becomes 15, the level whose box has now been claimed.
                Assert.Equal(15, c.Server.World.Accounts["master02"].Students[pupil.UserId]);
                c.Click("PopViewManager/InvitePanel/grid/heroCase(Clone)/breakBtn");
                c.UntilShown("PopViewManager/InvitePanel/heroNum \"徒弟：0\"");
                // Removal clears the master's list and both of the pupil's fields on the server.
                Assert.True(c.Until(() => c.Server.World.Accounts["master02"].Students.Count == 0), "the server removes the apprentice");
                Assert.Equal(0, pupil.TeacherUserId);
                Assert.Equal(0, pupil.Attr(AttrType.ATTR_TEACH_USER_ID));
            }
        }

        [Fact]
        public void BugReportIsSentOnlyWithText()
        {
            using (Client c = Client.NewUserInLobby("tester01"))
            {
                OpenSetup(c);
                c.Click("PopViewManager/SetupPanel/bugReportBtn");
                c.UntilShown("PopViewManager/SetupPanel/bugReportPanel/sendBtn");
                c.Run("wait 2");
                // Sending with an empty text only shows the prompt to enter the bug information.
                c.Click("PopViewManager/SetupPanel/bugReportPanel/sendBtn");
                c.UntilShown("请输入bug信息！");
                c.Type("PopViewManager/SetupPanel/bugReportPanel/userInput", "按钮没反应");
                c.Click("PopViewManager/SetupPanel/bugReportPanel/sendBtn");
                string screen = c.UntilShown("感谢您的反馈！");
                // After a successful send the report panel is closed.
                Assert.DoesNotContain("bugReportPanel/sendBtn", screen);
            }
        }

        [Fact]
        public void WordShieldingMasksListedWordsInChatAndRefusesThemInNames()
        {
            using (new Client())
            {
                WordsShielding words = Singleton<WordsShielding>.Instance;
                // GM and the listed word are each replaced by one asterisk per character, while G
                // M with a space between is not matched and stays.
                Assert.Equal("**说***好，G M", words.Shield("GM说管理员好，G M"));
                // ShieldContent returns true when a name contains a listed word, so it is refused.
                Assert.True(words.ShieldContent("管理员01"));
                Assert.False(words.ShieldContent("player01"));
            }
        }
    }
}
