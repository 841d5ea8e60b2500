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

        /// <summary>The object's path as `show` prints it (first of its name).</summary>
        internal static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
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

        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).Invoke(target, args);
        }

        [Fact]
        public void D3_DragAHeroToAnotherCellOfTheFormation()
        {
            using (Client c = HeroScreen("d3hero"))
            {
                int hero = Me(c).Seats[1].HeroId;
                c.Click("PopViewManager/SelectHeroPop/zhengXing");
                c.Run("wait 5");
                TrooperManager troop = (TrooperManager)UnityEngine.Object.FindObjectOfType(typeof(TrooperManager));
                TroopDropItem from = troop.position[0].GetComponent<TroopDropItem>(), to = troop.position[4].GetComponent<TroopDropItem>();
                c.Run("wait 2");
                UICamera.Notify(from.gameObject, "OnDragStart", null);
                Call(from, "OnDragDropRelease", to.gameObject);
                Assert.True(c.Until(() => Me(c).Seats[5].HeroId == hero), "the server moves the hero to seat 5");
                Assert.Equal(hero, Troop.mTroopSeatDataList[5].tHeroId);
                Assert.Same(Troop.mTroopSeatDataList[5].mHeroData, troop.position[4].data);
                Save("d3", c);
            }
        }

        static Client HeroPop(string account, params int[] heroProIds)
        {
            Client c = HeroScreen(account, heroProIds);
            c.Click("PopViewManager/SelectHeroPop/dianJiangTai/1");
            c.Run("wait 5");
            return c;
        }

        [Fact]
        public void D7_PromoteTheStarRank()
        {
            using (Client c = HeroPop("d7hero"))
            {
                c.Click("PopViewManager/HeroPop/PromotionBtn");
                c.Run("wait 5");
                Save("d7a", c);
                c.Click("PopViewManager/PromotionPop/confirmBtn");
                Assert.True(c.Until(() => Heroes.heroDataList.Values.First().mOfficerStarPro != null && Heroes.heroDataList.Values.First().mOfficerStarPro.tId == 1), "the reply raises the star rank");
                c.Run("wait 5");
                Save("d7b", c);
            }
        }

        [Fact]
        public void D10_SellAHeroThatIsNotSeated()
        {
            using (Client c = HeroScreen("d10hero", 1101))
            {
                int liu = Me(c).Heroes.Values.Last().Id;
                c.Click("PopViewManager/SelectHeroPop/wuJiangfuBtn");
                c.Click("PopViewManager/SelectHeroPop/wuJiangfu/HeroPerfab(Clone)");
                c.Run("wait 5");
                c.Click("PopViewManager/HeroPop/sellBtn");
                c.Run("wait 5");
                Save("d10a", c);
                c.Click("PopViewManager/SellHeroPop/confirmBtn");
                Assert.True(c.Until(() => !Heroes.heroDataList.ContainsKey(liu)), "the hero leaves the client's list");
                Assert.False(Me(c).Heroes.ContainsKey(liu));
                c.Run("wait 5");
                Save("d10b", c);
            }
        }

        [Fact]
        public void D12_EquipAWeaponFromTheBagOntoTheSeatedHero()
        {
            using (Client c = Client.NewUserInLobby("d12hero"))
            {
                GameServer.Equip sword = null;
                Give(c, p => { sword = c.Server.World.AddEquip(p, 20001); return new Msg(Opcodes.KIT_BAG_EQUIP_CHANGE).I(1).I(sword.ProId, sword.Id, sword.Lv, 0).I(sword.Gems); });
                c.Click("LobbyManager/menuScrollView/HeroBtn");
                c.Run("wait 10");
                c.Click("PopViewManager/SelectHeroPop/dianJiangTai/1");
                c.Run("wait 5");
                Save("d12a", c);
                HeroShowManger pop = GameObject.Find("PopViewManager/HeroPop").GetComponent<HeroShowManger>();
                // The prefab's inspector sets each slot's type (slot[type - 1]).
                for (int i = 0; i < pop.slot.Length; i++) pop.slot[i].type = (EquipType)(i + 1);
                MySlotEquip weapon = pop.slot[0];
                c.Click("PopViewManager/HeroPop/slot0");
                c.Run("wait 5");
                Save("d12b", c);
                EquipDropItem item = pop.Bag.transform.GetChild(0).GetComponent<EquipDropItem>();
                Assert.Same(Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[sword.Id], item.GetComponent<BagSlot>().iCard);
                UICamera.Notify(item.gameObject, "OnDragStart", null);
                Call(item, "OnDragDropRelease", weapon.gameObject);
                Assert.True(c.Until(() => Me(c).Seats[1].Weapon == sword.Id), "the server puts the sword on seat 1");
                c.Run("wait 5");
                Save("d12c", c);
            }
        }

        [Fact]
        public void D13_EnhanceTheEquippedWeapon()
        {
            using (Client c = Client.NewUserInLobby("d13hero"))
            {
                GameServer.Equip sword = null;
                Give(c, p => { sword = c.Server.World.AddEquip(p, 20001); return new Msg(Opcodes.KIT_BAG_EQUIP_CHANGE).I(1).I(sword.ProId, sword.Id, sword.Lv, 0).I(sword.Gems); });
                Give(c, p => { GameServer.Seat s = p.Seats[1]; s.Weapon = sword.Id; return new Msg(Opcodes.TROOP_CHANGE).I(1).I(1, s.HeroId, s.Weapon, s.Defend, s.HpEquip, s.Ranker, s.RankerNum); });
                c.Click("LobbyManager/menuScrollView/HeroBtn");
                c.Run("wait 10");
                c.Click("PopViewManager/SelectHeroPop/dianJiangTai/1");
                c.Run("wait 5");
                c.Click("PopViewManager/HeroPop/slot0");
                c.Run("wait 5");
                c.Click("PopViewManager/EquipLevelUp/levelUpBtn");
                c.Run("wait 5");
                Save("d13a", c);
                c.Click("PopViewManager/EquipLevelUp/equipment_LevelUp/ConfirmBtn");
                Assert.True(c.Until(() => Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[sword.Id].tLv == 2), "the reply raises the weapon's level");
                Assert.Equal(2, Me(c).Equips[sword.Id].Lv);
                c.Run("wait 5");
                Save("d13b", c);
            }
        }

        [Fact]
        public void D17_RecruitTroopsByHand()
        {
            using (Client c = Client.NewUserInLobby("d17hero"))
            {
                c.Click("LobbyManager/menuScrollView/BarrackBtn");
                c.Run("wait 10");
                Save("d17a", c);
                c.Click("PopViewManager/BarrackPanel/manualBtn");
                Assert.True(c.Until(() => UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_RANKER_POINT) == 1), "the server's recruit arrives");
                c.Run("wait 5");
                Save("d17b", c);
            }
        }
    }
}
