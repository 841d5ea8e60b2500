using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    /// <summary>G: arena, honor shop, plunder, rankings.</summary>
    public class ArenaTests
    {
        readonly ITestOutputHelper mOut;
        public ArenaTests(ITestOutputHelper output) { mOut = output; }

        [Fact]
        public void Explore()
        {
            var err = new System.IO.StringWriter(); Console.SetError(err);
            try {
            using (Client c = InLobbyAt("arena01", 10))
            {
                c.Click("LobbyManager/menuScrollView/ArenaBtn");
                c.Run("wait 30");
                mOut.WriteLine(c.Run("show"));
                lock (c.Server.World) c.Server.World.Create("rival01", "pw");
                c.Click("PopViewManager/ArenaInPanel/ChallengeBtn");
                c.Until(() => false, 3000);
                GameObject g = GameObject.Find("PopViewManager/ArenaInPanel/ArenaPop/grid");
                foreach (Transform t in g.transform) mOut.WriteLine("child " + t.name + " " + t.gameObject.activeSelf);
                c.UntilShown("grid/001/playerNameLabel");
                mOut.WriteLine(c.Run("show"));
                var pre = (GameObject)Resources.Load("PopView/Lobby/EnsureFightingPop");
                mOut.WriteLine("pos " + string.Join(",", System.Array.ConvertAll(pre.GetComponent<EnsurePopManager>().position, x => x == null ? "null" : x.name)));
                var inst = (GameObject)UnityEngine.Object.Instantiate(pre);
                mOut.WriteLine("ipos " + string.Join(",", System.Array.ConvertAll(inst.GetComponent<EnsurePopManager>().position, x => x == null ? "null" : x.name)));
                mOut.WriteLine("count " + Singleton<UserDataManager>.Instance.mArenaDataManager.mArenaShowData.Count + " " + c.Server.World.Accounts.Count);
                c.Click("PopViewManager/ArenaInPanel/ArenaPop/grid/001/fightingBtn");
                c.UntilShown("EnsureFightingPop");
                mOut.WriteLine("=====");
                mOut.WriteLine(c.Run("show"));
                c.Click("PopViewManager/EnsureFightingPop/ensureFightingBtn");
                c.UntilShown("FightingManager");
                mOut.WriteLine("=====");
                mOut.WriteLine(c.Run("show"));
            }
            } finally { mOut.WriteLine("STDERR:\n" + err); }
        }

        /// <summary>A new user (its level raised on the server before it enters the game) in the Lobby.</summary>
        internal static Client InLobbyAt(string account, int lv)
        {
            Client c = new Client();
            c.Run("wait 30");
            c.Click("PopViewManager/LoginPop/registerAccountBtn");
            c.Run("wait 5");
            c.Type("PopViewManager/RegisterPop/registerAccount", account);
            c.Type("PopViewManager/RegisterPop/registerpwd", "secret1");
            c.Type("PopViewManager/RegisterPop/registerpwd2", "secret1");
            c.Click("PopViewManager/RegisterPop/registerAndLoginBtn");
            Assert.True(c.Until(() => PlayerPrefs.GetString("Account") == account));
            lock (c.Server.World) c.Server.World.Accounts[account].SetAttr(AttrType.ATTR_LV, lv);
            c.Click("LoginManager/enterGameBtn");
            Assert.True(c.Until(() => LobbyManager.Instance != null && GlobalModule.Instance.currentScene == "Lobby", 20000));
            c.Run("wait 10");
            c.Click("PopViewManager/Announcement/CloseBtn");
            c.Run("wait 10");
            return c;
        }
    }
}
