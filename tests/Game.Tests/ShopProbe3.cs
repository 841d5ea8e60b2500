using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopProbe3
    {
        [Fact]
        public void Dbg()
        {
            using (Client c = Client.NewUserInLobby("shop0001"))
            {
                c.Click("LobbyManager/menuScrollView/MissionBtn");
                c.Run("wait 30");
                string s = "";
                Transform p = PopViewManager.Instance.transform;
                for (int i = 0; i < p.childCount; i++) s += p.GetChild(i).name + " " + p.GetChild(i).gameObject.activeSelf + "\n";
                File.WriteAllText("/tmp/shop/dbg.txt", s);
            }
        }
    }
}
