using System.IO;
using UnityEngine;
using Xunit;
namespace Game.Tests
{
    public class TmpH8Tests
    {
        [Fact]
        public void Trace()
        {
            Singleton<ServerConfig>.Instance.mIsTest = true; var w = new StreamWriter("/tmp/h8/err.txt"); w.AutoFlush = true; System.Console.SetError(w);
            using (Client c = Client.NewUserInLobby("trace01"))
            {
                File.WriteAllText("/tmp/h8/t0.txt", c.Run("click GameSceneManager/201Floor") + c.Run("wait 5") + c.Run("show"));
                File.WriteAllText("/tmp/h8/t05.txt", c.Run("click PopViewManager/CreateBuildingPop/201goldMine"));c.Run("wait 5");
                File.WriteAllText("/tmp/h8/t1.txt", c.Run("show"));
                c.Run("click PopViewManager/EnsureUpgradePop/upgradeBtn"); c.Run("wait 30");
                File.WriteAllText("/tmp/h8/t2.txt", c.Run("show"));
            }
        }
    }
}
