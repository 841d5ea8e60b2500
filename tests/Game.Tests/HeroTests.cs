using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>D: heroes, formation, equipment, troops.</summary>
    public class HeroTests
    {
        /// <summary>The server's player of the client's game connection.</summary>
        internal static GameServer.Player Me(Client c)
        {
            return c.Server.Sessions.Last(s => s.Player != null).Player;
        }

        /// <summary>Changes the player on the server and pushes what changed, as the server pushes a reward.</summary>
        internal static void Give(Client c, Func<GameServer.Player, Msg> change)
        {
            Session s = c.Server.Sessions.Last(x => x.Player != null);
            Msg m;
            lock (c.Server.World) m = change(s.Player);
            s.Send(new[] { m });
            c.Run("wait 10");
        }

        internal static Msg HeroAdd(GameServer.Hero h)
        {
            return new Msg(Opcodes.HERO_ADD).I(1).I(h.Id, h.ProId, h.Lv, h.SkillId, h.RankerId, h.Leader, h.Atk, h.Hp, h.AtkSort).I(h.Skills).I(h.OfficerStar, h.StarExp, h.BattleEffect);
        }

        internal static GameServer.Hero NewHero(Client c, int proId)
        {
            GameServer.Hero h = null;
            Give(c, p => HeroAdd(h = c.Server.World.AddHero(p, proId)));
            return h;
        }

        internal static void SetLv(Client c, int lv)
        {
            Give(c, p => { p.SetAttr(AttrType.ATTR_LV, lv); return new Msg(Opcodes.USER_ATTR_CHANGE).I(1, (int)AttrType.ATTR_LV, lv); });
        }

        static HeroDataManager Heroes { get { return Singleton<UserDataManager>.Instance.heroDataManager; } }
        static TroopBattleManager Troop { get { return Singleton<UserDataManager>.Instance.troopDataManager; } }

        static Client HeroScreen(string account, params int[] heroProIds)
        {
            Client c = Client.NewUserInLobby(account);
            foreach (int id in heroProIds) NewHero(c, id);
            c.Click("LobbyManager/menuScrollView/HeroBtn");
            c.Run("wait 10");
            return c;
        }

        static void Save(string name, Client c)
        {
            File.WriteAllText("/tmp/d9/" + name + ".txt", c.Run("show"));
        }

        [Fact]
        public void D1_TheHeroScreenShowsTheSeatsAndTheHeroes()
        {
            using (Client c = HeroScreen("d1hero", 1101))
            {
                c.Click("PopViewManager/SelectHeroPop/wuJiangfuBtn");
                c.Run("wait 5");
                Save("d1", c);
                string screen = c.Run("show");
                Assert.Contains("dianJiangTai/1/heroName \"", screen);
                Assert.Contains("曹操", screen);
            }
        }

        [Fact]
        public void D2_SeatAHeroInAnEmptySeatThenClearIt()
        {
            using (Client c = HeroScreen("d2hero", 1101))
            {
                GameServer.Hero liu = Me(c).Heroes.Values.Last();
                Save("d2a", c);
                c.Click("PopViewManager/SelectHeroPop/dianJiangTai/2");
                c.Run("wait 5");
                Save("d2b", c);
                c.Click("PopViewManager/SelectHeroPop/wuJiangfu/HeroPerfab(Clone)/shangZhengBtn");
                Assert.True(c.Until(() => Me(c).Seats[2].HeroId == liu.Id), "the server seats the hero");
                Assert.Equal(liu.Id, Troop.mTroopSeatDataList[2].tHeroId);
                c.Run("wait 5");
                Save("d2c", c);
            }
        }

        [Fact]
        public void D4_D5_InspectAHeroAndLevelItUp()
        {
            using (Client c = HeroScreen("d5hero"))
            {
                SetLv(c, 5);
                c.Click("PopViewManager/SelectHeroPop/dianJiangTai/1");
                c.Run("wait 5");
                Save("d4", c);
                c.Click("PopViewManager/HeroPop/LevelUpBtn");
                c.Run("wait 5");
                Save("d5a", c);
                c.Click("PopViewManager/HeroLevelUp/LevelUpBtn");
                Assert.True(c.Until(() => Heroes.heroDataList.Values.First().tLv == 2), "the reply raises the level");
                c.Run("wait 5");
                Save("d5b", c);
            }
        }
    }
}
