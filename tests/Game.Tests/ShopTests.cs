using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>I: shops and gacha.</summary>
    public class ShopTests
    {
        [Theory]
        [InlineData("mall", "LobbyManager/menuScrollView/MallBtn;PopViewManager/MallPanel/propsGrid/propsCom(Clone)#4/buyBtn;PopViewManager/BuyEnsurePanel/buyBtn")]
        [InlineData("wine", "LobbyManager/menuScrollView/WineBtn;PopViewManager/WinePanel/gird/box(Clone)#2/onceBtn")]
        [InlineData("lucky", "LobbyManager/menuScrollView/LuckyBoxBtn;PopViewManager/LuckyBoxPanel/chestGrid/chestPrefab(Clone)/enterBtn;PopViewManager/LuckyBoxPanel/mLuckGame/AddBtn")]
        [InlineData("mission", "LobbyManager/menuScrollView/MissionBtn")]
        [InlineData("mail", "LobbyManager/menuScrollView/MailBtn")]
        [InlineData("register", "LobbyManager/menuScrollView/RegisterBtn")]
        [InlineData("online", "LobbyManager/menuScrollView/OnlineRewardBtn;PopViewManager/OnLineRewardPanel/dGrid/dailyBtn(Clone)")]
        public void Probe(string name, string paths)
        {
            StringWriter err = new StringWriter();
            TextWriter old = Console.Error;
            Console.SetError(err);
            string log = "";
            try
            {
                using (Client c = Client.NewUserInLobby("shop0001"))
                {
                    c.Click("PopViewManager/Announcement/CloseBtn");
                    c.Run("wait 30");
                    err.GetStringBuilder().Clear();
                    foreach (string p in paths.Split(';'))
                    {
                        log += c.Run("click " + p) + "\n";
                        c.Run("wait 30");
                    }
                    log += c.Run("show");
                }
            }
            finally { Console.SetError(old); File.WriteAllText("/tmp/shop/" + name + ".txt", log); File.WriteAllText("/tmp/shop/" + name + ".err", err.ToString()); }
        }
    }
}
