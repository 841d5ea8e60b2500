/*
 * Drives the client's login screen against an in-process server: registering, logging in with a
 * saved or typed account, picking a server, creating a character, reconnecting and quitting. Tests
 * either start an empty Client, seed the server's World and PlayerPrefs first with SavedAccount,
 * or go straight to the Lobby with Client.NewUserInLobby. Input is fed through Type and Click on
 * scene paths, and each check reads the screen, PlayerPrefs or the server's account map. Setting
 * PlayerPrefs before the client runs decides whether the login popup appears at all.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Account, server, session.</summary>
    public class LoginTests
    {
        [Fact]
        public void NewUserRegistersAndReachesTheLobbyWithTheServersData()
        {
            using (Client c = Client.NewUserInLobby("player01"))
            {
                string screen = c.Run("show");
                Assert.Contains("LobbyManager/nameLabel \"player01\"", screen);
                // A new account starts at 60 of 60 stamina, the same figure the stamina tests in
                // the Lobby rely on.
                Assert.Contains("LobbyManager/muscleLabel \"60/60\"", screen);
            }
        }

        /// <summary>A client whose server holds the account (with its role) and whose PlayerPrefs remember it.</summary>
        static Client SavedAccount(string account)
        {
            // The client is created first so its server exists; the account is then seeded on it
            // and remembered in PlayerPrefs before the client runs any frames.
            Client c = new Client();
            // The gold of 4321 is checked in EnterTheGameLoadsTheTablesAndTheLobby, which proves
            // the Lobby's attributes come from this account.
            c.Server.World.Create(account, "secret1").SetAttr(AttrType.ATTR_GOLD, 4321);
            PlayerPrefs.SetString("Account", account);
            PlayerPrefs.SetString("pwd", "secret1");
            return c;
        }

        [Fact]
        public void TheSavedAccountLogsInByItself()
        {
            using (Client c = SavedAccount("saved01"))
            {
                string screen = c.UntilShown("LoginManager/serverNameLabel \"本地服\"");
                Assert.Contains("LoginManager/accountLabel \"saved01\"", screen);
                // With both PlayerPrefs keys set, the login popup is never shown.
                Assert.DoesNotContain("LoginPop", screen);
            }
        }

        [Fact]
        public void LoginChecksTheInputThenTheServerAnswers()
        {
            using (Client c = new Client())
            {
                c.Server.World.Create("player02", "secret1");
                c.UntilShown("PopViewManager/LoginPop/loginBtn");
                c.Type("PopViewManager/LoginPop/loginAccount", "short");
                c.Click("PopViewManager/LoginPop/loginBtn");
                // An account of 5 letters is refused before anything reaches the server.
                c.UntilShown("账号输入有误！");
                c.Type("PopViewManager/LoginPop/loginAccount", "player02");
                c.Click("PopViewManager/LoginPop/loginBtn");
                c.UntilShown("密码不能为空");
                c.Type("PopViewManager/LoginPop/loginpwd", "wrong1");
                c.Click("PopViewManager/LoginPop/loginBtn");
                // The wrong password is refused by the server, which answers with an error.
                c.UntilShown("密码错误");
                // The account is saved to PlayerPrefs only after a successful login, so a failed
                // one leaves the key unset.
                Assert.False(PlayerPrefs.HasKey("Account"));
                c.Type("PopViewManager/LoginPop/loginpwd", "secret1");
                c.Click("PopViewManager/LoginPop/loginBtn");
                Assert.True(c.Until(() => PlayerPrefs.GetString("Account") == "player02"));
                c.Run("wait 5");
                string screen = c.Run("show");
                Assert.Contains("LoginManager/accountLabel \"player02\"", screen);
                Assert.DoesNotContain("LoginPop", screen);
            }
        }

        [Fact]
        public void RegisterChecksTheInputAndRefusesATakenAccount()
        {
            using (Client c = new Client())
            {
                c.Server.World.Create("taken01", "secret1");
                c.UntilShown("PopViewManager/LoginPop/registerAccountBtn");
                c.Click("PopViewManager/LoginPop/registerAccountBtn");
                string pop = "PopViewManager/RegisterPop/";
                c.UntilShown(pop + "registerAndLoginBtn");
                // 屏蔽字表里的词：提示并清空账号
                c.Type(pop + "registerAccount", "GM1234");
                c.Click(pop + "registerAndLoginBtn");
                c.UntilShown("您输入的用户名不合法，请重新输入！");
                // A word from the shield list clears the account field, shown as an input with an
                // empty value.
                Assert.Contains(pop + "registerAccount [input] \"\"", c.Run("show"));
                // Each row holds account, password, repeated password and the message it must
                // bring up; they run in order on the same popup.
                string[][] cases =
                {
                    new[] { "short", "secret1", "secret1", "账号长度不能小于6位" },
                    new[] { "player03", "", "", "密码不能为空" },
                    new[] { "player03", "secret1", "secret2", "两次输入密码不一致" },
                    new[] { "taken01", "secret1", "secret1", "账号已存在" },
                };
                foreach (string[] k in cases)
                {
                    c.Type(pop + "registerAccount", k[0]);
                    c.Type(pop + "registerpwd", k[1]);
                    c.Type(pop + "registerpwd2", k[2]);
                    c.Click(pop + "registerAndLoginBtn");
                    c.UntilShown(k[3]);
                }
                Assert.False(PlayerPrefs.HasKey("Account"));
                // Only the account seeded at the start exists: none of the rejected attempts
                // created another.
                Assert.Equal(1, c.Server.World.Accounts.Count);
            }
        }

        [Fact]
        public void WordShieldingStarsEachListedWordOfAChatLine()
        {
            // Each listed word becomes one star per character: a two-letter word becomes 2 stars
            // and a three-character word 3, while the text around them is kept.
            Assert.Equal("我是**和***!", Singleton<WordsShielding>.Instance.Shield("我是GM和管理员!"));
        }

        [Fact]
        public void OnAndroidThe91SdkSignsIn()
        {
            using (Client c = new Client("Android"))
            {
                // The Android client takes its account name from the SDK user with a prefix, and
                // the server creates that account on first login.
                string account = "LOGIN_91_" + Player.Boot.SdkUser;
                Assert.True(c.Until(() => PlayerPrefs.GetString("Account") == account));
                c.UntilShown("LoginManager/accountLabel \"" + account + "\"");
                Assert.True(c.Server.World.Accounts.ContainsKey(account));
            }
        }

        [Fact]
        public void TheServerListPicksAServer()
        {
            using (Client c = SavedAccount("player05"))
            {
                c.UntilShown("LoginManager/serverNameLabel \"本地服\"");
                // Both preferences are zeroed so the values checked after the click can only come
                // from picking a server in the list.
                PlayerPrefs.SetInt("serverId", 0);
                PlayerPrefs.SetInt("lastServerPort", 0);
                c.Click("LoginManager/serverListBtn");
                string screen = c.UntilShown("LoginManager/serverListPop/ServerList");
                string server = "LoginManager/serverListPop/ServerList/allTable/000Server";
                Assert.Contains(server, screen);
                c.Click(server);
                c.Run("wait 2");
                Assert.Equal(1, PlayerPrefs.GetInt("serverId"));
                // The chosen server's port is saved, and here it is the port of the in-process
                // server.
                Assert.Equal(c.Server.Port, PlayerPrefs.GetInt("lastServerPort"));
                Assert.DoesNotContain("serverListPop", c.Run("show"));
            }
        }

        [Fact]
        public void EnterTheGameLoadsTheTablesAndTheLobby()
        {
            using (Client c = SavedAccount("player06"))
            {
                c.UntilShown("LoginManager/serverNameLabel \"本地服\"");
                c.Click("LoginManager/enterGameBtn");
                Assert.True(c.Until(() => LobbyManager.Instance != null && GlobalModule.Instance.currentScene == "Lobby", 20000));
                Assert.True(Singleton<UserDataManager>.Instance.downLoadDataManager.isFinishDownload);
                Assert.Equal(4321, Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD));
            }
        }

        [Fact]
        public void ANewAccountCreatesItsCharacter()
        {
            using (Client c = new Client())
            {
                c.UntilShown("PopViewManager/LoginPop/registerAccountBtn");
                c.Click("PopViewManager/LoginPop/registerAccountBtn");
                c.Run("wait 5");
                c.Type("PopViewManager/RegisterPop/registerAccount", "player07");
                c.Type("PopViewManager/RegisterPop/registerpwd", "secret1");
                c.Type("PopViewManager/RegisterPop/registerpwd2", "secret1");
                c.Click("PopViewManager/RegisterPop/registerAndLoginBtn");
                Assert.True(c.Until(() => PlayerPrefs.GetString("Account") == "player07"));
                c.Click("LoginManager/enterGameBtn");
                string role = "LoginManager/roleSelectionManager/";
                c.UntilShown(role + "createRoleBtn", 20000);
                // The country toggle chosen here is the one the server later stores as Country 2.
                c.Click(role + "200ShuToggle");
                c.Click(role + "randomNameBtn");
                c.UntilShown(role + "nameInput [input] \"佳人");
                c.Click(role + "createRoleBtn");
                Assert.True(c.Until(() => LobbyManager.Instance != null && GlobalModule.Instance.currentScene == "Lobby", 20000));
                GameServer.Player p = c.Server.World.Accounts["player07"];
                Assert.StartsWith("佳人", p.Nick);
                Assert.Equal(2, p.Country);
                // A new character starts with a single hero, whose ProId is 1101.
                Assert.Equal(new[] { 1101 }, p.Heroes.Values.Select(h => h.ProId));
                c.UntilShown("LobbyManager/nameLabel \"" + p.Nick + "\"");
            }
        }

        [Fact]
        public void ALostConnectionIsRestoredOnRequest()
        {
            using (Client c = Client.NewUserInLobby("player08"))
            {
                // Closing every server session cuts the client off without stopping the client
                // itself.
                foreach (GameServer.Session s in c.Server.Sessions) s.Close();
                string screen = c.UntilShown("您已与服务器断开连接,是否重连？");
                // The server's World is locked while it is changed, since the server works on it
                // from its own threads; the new gold then shows whether the reconnect fetched
                // fresh data.
                lock (c.Server.World) c.Server.World.Accounts["player08"].SetAttr(AttrType.ATTR_GOLD, 777);
                c.Click("PopViewManager/WindowTips/ensureQuitBtn");
                Assert.True(c.Until(() => Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD) == 777));
                // After the reconnect a new session is bound to this account.
                Assert.Contains(c.Server.Sessions, s => s.Player != null && s.Player.Account == "player08");
            }
        }

        [Fact]
        public void EscapeAsksBeforeQuitting()
        {
            using (Client c = new Client())
            {
                c.Run("wait 30");
                c.Run("key Escape");
                c.UntilShown("您确定要退出吗？");
                // The flag is set while the quit dialog is open; the dialog's quit button only
                // dismisses it and clears the flag.
                Assert.True(GlobalModule.Instance.isWaitingQuit);
                c.Click("PopViewManager/WindowTips/quitBtn");
                c.Run("wait 2");
                Assert.False(GlobalModule.Instance.isWaitingQuit);
                Assert.DoesNotContain("您确定要退出吗？", c.Run("show"));
            }
        }
    }
}
