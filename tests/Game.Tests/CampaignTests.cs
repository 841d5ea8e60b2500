using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    /// <summary>F: campaign and battle.</summary>
    public class CampaignTests
    {
        readonly ITestOutputHelper mOut;
        public CampaignTests(ITestOutputHelper o) { mOut = o; }

        [Fact]
        public void Explore()
        {
            using (Client c = Client.NewUserInLobby("campaign1"))
            {
                c.Click("LobbyManager/menuScrollView/GateBtn");
                c.Run("wait 30");
                c.Click("PopViewManager/GateInPanel/MainLineBtn");
                c.Run("wait 30");
                c.Click("PopViewManager/GateInPanel/GatePanel/chapterListManger/grid/1");
                c.Run("wait 30");
                c.Click("PopViewManager/GateInPanel/GatePanel/levelListManager/grid/0003");
                c.Run("wait 10");
                mOut.WriteLine(c.Run("show"));
                c.Click("PopViewManager/EnsureFightingPop/ensureFightingBtn");
                c.Run("wait 100");
                mOut.WriteLine(c.Run("show"));
            }
        }
    }
}
namespace Game.Tests
{
    public class DebugF
    {
        readonly Xunit.Abstractions.ITestOutputHelper mOut;
        public DebugF(Xunit.Abstractions.ITestOutputHelper o) { mOut = o; }
        [Xunit.Fact]
        public void Pos()
        {
            Player.Boot.Start(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dbgf"));
            UnityEngine.GameObject go = UnityEngine.Resources.Load("PopView/Lobby/EnsureFightingPop") as UnityEngine.GameObject;
            EnsurePopManager m = go.GetComponent<EnsurePopManager>();
            mOut.WriteLine("len " + m.position.Length + " " + (m.position[0] == null));
            UnityEngine.GameObject cp = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(go);
            EnsurePopManager m2 = cp.GetComponent<EnsurePopManager>();
            mOut.WriteLine("len " + m2.position.Length + " " + (m2.position[0] == null) + " " + ((object)m2.position[0] == null));
        }
    }
}
