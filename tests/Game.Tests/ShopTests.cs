using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>I: shops and gacha.</summary>
    public class ShopTests
    {
        static void Dump(Client c, string name)
        {
            File.WriteAllText("/tmp/shop/" + name + ".txt", c.Run("show"));
        }

        [Theory]
        [InlineData("mall", "LobbyManager/menuScrollView/MallBtn")]
        [InlineData("wine", "LobbyManager/menuScrollView/WineBtn")]
        [InlineData("lucky", "LobbyManager/menuScrollView/LuckyBoxBtn")]
        [InlineData("mission", "LobbyManager/menuScrollView/MissionBtn")]
        [InlineData("mail", "LobbyManager/menuScrollView/MailBtn")]
        [InlineData("register", "LobbyManager/menuScrollView/RegisterBtn")]
        [InlineData("online", "LobbyManager/menuScrollView/OnlineRewardBtn")]
        public void Probe(string name, string path)
        {
            StringWriter err = new StringWriter();
            TextWriter old = Console.Error;
            Console.SetError(err);
            try
            {
                using (Client c = Client.NewUserInLobby("shop0001"))
                {
                    c.Click("PopViewManager/Announcement/CloseBtn");
                    c.Run("wait 30");
                    err.GetStringBuilder().Clear();
                    c.Click(path);
                    c.Run("wait 30");
                    Dump(c, name);
                }
            }
            finally { Console.SetError(old); File.WriteAllText("/tmp/shop/" + name + ".err", err.ToString()); }
        }
    }
}
