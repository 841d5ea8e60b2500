using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Heroes, formation, equipment, troops.</summary>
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

        [Fact]
        public void TheHeroScreenShowsTheSeatsAndTheHeroes()
        {
            using (Client c = HeroScreen("d1hero", 1101))
            {
                c.Click("PopViewManager/SelectHeroPop/wuJiangfuBtn");
                c.Run("wait 5");
                string screen = c.UntilShown("PopViewManager/SelectHeroPop/wuJiangfu/HeroPerfab(Clone)/heroName \"刘备\"");
                Assert.Contains("PopViewManager/SelectHeroPop/dianJiangTai/1/heroName \"曹操\"", screen);
                Assert.Contains("HeroNumber \"数量 2/", screen);
            }
        }

        [Fact]
        public void SeatAHeroInAnEmptySeatThenClearIt()
        {
            using (Client c = HeroScreen("d2hero", 1101))
            {
                GameServer.Hero liu = Me(c).Heroes.Values.Last();
                c.Click("PopViewManager/SelectHeroPop/dianJiangTai/2");
                c.Run("wait 5");
                c.Click("PopViewManager/SelectHeroPop/wuJiangfu/HeroPerfab(Clone)/shangZhengBtn");
                Assert.True(c.Until(() => Me(c).Seats[2].HeroId == liu.Id), "the server seats the hero");
                Assert.Equal(liu.Id, Troop.mTroopSeatDataList[2].tHeroId);
                c.Run("wait 5");
                c.Click("PopViewManager/SelectHeroPop/dianJiangTai/2");
                c.Run("wait 5");
                c.Click("PopViewManager/HeroPop/ChangeBtn");
                c.Run("wait 5");
                c.Click("PopViewManager/SelectHeroPop/NoUseBtn");
                Assert.True(c.Until(() => Me(c).Seats[2].HeroId == 0), "the server clears the seat");
                Assert.Equal(0, Troop.mTroopSeatDataList[2].tHeroId);
                c.Run("wait 5");
            }
        }

        [Fact]
        public void InspectAHeroAndLevelItUp()
        {
            using (Client c = HeroScreen("d5hero"))
            {
                SetLv(c, 5);
                c.Click("PopViewManager/SelectHeroPop/dianJiangTai/1");
                c.UntilShown("PopViewManager/HeroPop/heroName \"曹操\"");
                c.Run("wait 5");
                c.Click("PopViewManager/HeroPop/LevelUpBtn");
                c.Run("wait 5");
                c.Click("PopViewManager/HeroLevelUp/LevelUpBtn");
                Assert.True(c.Until(() => Heroes.heroDataList.Values.First().tLv == 2), "the reply raises the level");
                c.Run("wait 5");
            }
        }

        [Fact]
        public void DragAHeroToAnotherCellOfTheFormation()
        {
            using (Client c = HeroScreen("d3hero"))
            {
                int hero = Me(c).Seats[1].HeroId;
                c.Click("PopViewManager/SelectHeroPop/zhengXing");
                const string Nine = "PopViewManager/SelectHeroPop/troopPosition/NineTroopPop(Clone)/";
                c.UntilShown(Nine + "position4 [drag]");
                c.Run("wait 2");
                Assert.StartsWith("dragged", c.Run("drag " + Nine + "position0 " + Nine + "position4"));
                Assert.True(c.Until(() => Me(c).Seats[5].HeroId == hero), "the server moves the hero to seat 5");
                Assert.Equal(hero, Troop.mTroopSeatDataList[5].tHeroId);
                c.UntilShown(Nine + "position4/heroLevel \"1\"");
            }
        }

        /// <summary>The hero screen, then the hero on seat 1.</summary>
        static void OpenSeatOne(Client c)
        {
            c.Click("LobbyManager/menuScrollView/HeroBtn");
            c.Run("wait 10");
            c.Click("PopViewManager/SelectHeroPop/dianJiangTai/1");
            c.Run("wait 5");
        }

        static Client HeroPop(string account, params int[] heroProIds)
        {
            Client c = HeroScreen(account, heroProIds);
            c.Click("PopViewManager/SelectHeroPop/dianJiangTai/1");
            c.Run("wait 5");
            return c;
        }

        [Fact]
        public void PromoteTheStarRank()
        {
            using (Client c = HeroPop("d7hero"))
            {
                c.Click("PopViewManager/HeroPop/PromotionBtn");
                c.Run("wait 5");
                c.Click("PopViewManager/PromotionPop/confirmBtn");
                Assert.True(c.Until(() => Heroes.heroDataList.Values.First().mOfficerStarPro != null && Heroes.heroDataList.Values.First().mOfficerStarPro.tId == 1), "the reply raises the star rank");
                c.Run("wait 5");
            }
        }

        [Fact]
        public void SellAHeroThatIsNotSeated()
        {
            using (Client c = HeroScreen("d10hero", 1101))
            {
                int liu = Me(c).Heroes.Values.Last().Id;
                c.Click("PopViewManager/SelectHeroPop/wuJiangfuBtn");
                c.Click("PopViewManager/SelectHeroPop/wuJiangfu/HeroPerfab(Clone)");
                c.Run("wait 5");
                c.Click("PopViewManager/HeroPop/sellBtn");
                c.Run("wait 5");
                c.Click("PopViewManager/SellHeroPop/confirmBtn");
                Assert.True(c.Until(() => !Heroes.heroDataList.ContainsKey(liu)), "the hero leaves the client's list");
                Assert.False(Me(c).Heroes.ContainsKey(liu));
                // 刘备 sells for HeroPro's 5 chips of his name.
                Assert.True(c.Until(() => Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(TableType.TABLE_TYPE_NORMA_ITEM, 11101) == 5), "the chips land in the bag");
                c.Run("wait 5");
            }
        }

        [Fact]
        public void EquipAWeaponFromTheBagOntoTheSeatedHero()
        {
            using (Client c = Client.NewUserInLobby("d12hero"))
            {
                GameServer.Equip sword = null;
                Give(c, p => { sword = c.Server.World.AddEquip(p, 20001); return new Msg(Opcodes.KIT_BAG_EQUIP_CHANGE).I(1).I(sword.ProId, sword.Id, sword.Lv, 0).I(sword.Gems); });
                OpenSeatOne(c);
                c.Click("PopViewManager/HeroPop/slot0");
                c.UntilShown("PopViewManager/HeroPop/Bag/prefab(Clone) [click] [drag]");
                Assert.StartsWith("dragged", c.Run("drag PopViewManager/HeroPop/Bag/prefab(Clone) PopViewManager/HeroPop/slot0"));
                Assert.True(c.Until(() => Me(c).Seats[1].Weapon == sword.Id), "the server puts the sword on seat 1");
                c.Run("wait 5");
            }
        }

        /// <summary>The seated hero wears a sword; its equipment popup is open.</summary>
        static Client SwordPop(string account, out GameServer.Equip sword)
        {
            Client c = Client.NewUserInLobby(account);
            SetLv(c, 5);
            GameServer.Equip e = null;
            Give(c, p => { e = c.Server.World.AddEquip(p, 20001); return new Msg(Opcodes.KIT_BAG_EQUIP_CHANGE).I(1).I(e.ProId, e.Id, e.Lv, 0).I(e.Gems); });
            Give(c, p => { GameServer.Seat s = p.Seats[1]; s.Weapon = e.Id; return new Msg(Opcodes.TROOP_CHANGE).I(1).I(1, s.HeroId, s.Weapon, s.Defend, s.HpEquip, s.Ranker, s.RankerNum); });
            OpenSeatOne(c);
            c.Click("PopViewManager/HeroPop/slot0");
            c.Run("wait 5");
            sword = e;
            return c;
        }

        [Fact]
        public void EnhanceTheEquippedWeapon()
        {
            GameServer.Equip sword;
            using (Client c = SwordPop("d13hero", out sword))
            {
                c.Click("PopViewManager/EquipLevelUp/levelUpBtn");
                c.Run("wait 5");
                c.Click("PopViewManager/EquipLevelUp/equipment_LevelUp/ConfirmBtn");
                Assert.True(c.Until(() => Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[sword.Id].tLv == 2), "the reply raises the weapon's level");
                Assert.Equal(2, Me(c).Equips[sword.Id].Lv);
                c.Run("wait 5");
            }
        }

        [Fact]
        public void RecruitTroopsByHand()
        {
            using (Client c = Client.NewUserInLobby("d17hero"))
            {
                c.Click("LobbyManager/menuScrollView/BarrackBtn");
                string screen = c.UntilShown("PopViewManager/BarrackPanel/heroBarrackList0/soldierNumLab \"0/");
                // The one hero lacks all his soldiers: the barrack tells them, and their forage.
                Assert.Contains("PopViewManager/BarrackPanel/lackNum \"1000\"", screen);
                Assert.Contains("PopViewManager/BarrackPanel/foodNum \"10000\"", screen);
                c.Run("wait 2");
                c.Click("PopViewManager/BarrackPanel/manualBtn");
                Assert.True(c.Until(() => UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_RANKER_POINT) == 1), "the server's recruit arrives");
                c.Run("wait 5");
            }
        }

        [Fact]
        public void SocketTheGemThatFitsTheHole()
        {
            using (Client c = Client.NewUserInLobby("d15hero"))
            {
                SetLv(c, 5);
                GameServer.Equip armour = null;
                Give(c, p => { armour = c.Server.World.AddEquip(p, 20003); return new Msg(Opcodes.KIT_BAG_EQUIP_CHANGE).I(1).I(armour.ProId, armour.Id, armour.Lv, 0).I(armour.Gems); });
                Give(c, p => { GameServer.Seat s = p.Seats[1]; s.Defend = armour.Id; return new Msg(Opcodes.TROOP_CHANGE).I(1).I(1, s.HeroId, s.Weapon, s.Defend, s.HpEquip, s.Ranker, s.RankerNum); });
                // Two gems: the armour's hole takes the second kind (type 2).
                Give(c, p => { p.Gems[30001] = 1; p.Gems[30002] = 1; p.Gems[30004] = 1; return new Msg(Opcodes.KIT_BAG_GEM_CHANGE).I(3).I(30001, 0, 1).I(30002, 0, 1).I(30004, 0, 1); });
                OpenSeatOne(c);
                c.Click("PopViewManager/HeroPop/slot1");
                c.Run("wait 5");
                c.Click("PopViewManager/EquipLevelUp/fillBtn");
                c.Run("wait 5");
                c.Click("PopViewManager/EquipLevelUp/equipment_Gem/GemPosition0/lvBtn");
                Assert.True(c.Until(() => Me(c).Equips[armour.Id].Gems[0] != 0), "the server sockets a gem");
                Assert.Equal(30002, Me(c).Equips[armour.Id].Gems[0]);
                Assert.True(c.Until(() => !Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList.ContainsKey(30002)), "the gem leaves the bag");
                Assert.True(c.Until(() => Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[armour.Id].mEquipSlotDataList[0].mGemData != null), "the reply puts the gem in the hole");
                Assert.Equal(30002, Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[armour.Id].mEquipSlotDataList[0].mGemData.mGemPro.tId);
                // The better gem (LV.2, the top level) replaces it: the hole shows its level and offers nothing more.
                c.Run("wait 5");
                c.Click("PopViewManager/EquipLevelUp/equipment_Gem/GemPosition0/lvBtn");
                Assert.True(c.Until(() => Me(c).Equips[armour.Id].Gems[0] == 30004), "the server sockets the better gem");
                string screen = c.UntilShown("PopViewManager/EquipLevelUp/equipment_Gem/GemPosition0/Gem1Level \"LV.2\"");
                Assert.DoesNotContain("GemPosition0/CastText \"镶嵌消耗", screen);
            }
        }

        [Fact]
        public void LearnATroopTalentThenResetThem()
        {
            using (Client c = Client.NewUserInLobby("d18hero"))
            {
                c.Click("LobbyManager/menuScrollView/BarrackBtn");
                c.Run("wait 10");
                c.Click("PopViewManager/BarrackPanel/seeInfo/studyBtn");
                Assert.True(c.Until(() => Me(c).Rankers.Values.Any(lv => lv.Sum() > 0)), "the server trains the talent");
                c.Run("wait 5");
                c.Click("PopViewManager/BarrackPanel/confirmBtn");
                Assert.True(c.Until(() => Me(c).Rankers.Values.All(lv => lv.Sum() == 0)), "the server resets the talents");
            }
        }

        [Fact]
        public void StarSoulsOpenAfterGate102ThenComposeOne()
        {
            using (Client c = Client.NewUserInLobby("d19hero"))
            {
                c.Click("LobbyManager/menuScrollView/StarSoulBtn");
                c.UntilShown("后解锁该功能");
                Give(c, p => { p.GateId = 102; return new Msg(Opcodes.GATE_CHANGE).I(102, 0, 0, 0).I(new int[9]).I(0); });
                c.Click("LobbyManager/menuScrollView/StarSoulBtn");
                Assert.True(c.Until(() => StarSoulManager.instace != null), "the star map opens");
                c.Run("wait 10");
                c.Click("PopViewManager/StarSoulPanel/position0");
                c.Run("wait 2");
                c.Click("PopViewManager/StarSoulPanel/tip/ComposeBtn");
                Assert.True(c.Until(() => Me(c).StarSouls[0] == 1), "the server lights the first star soul");
                Assert.True(c.Until(() => UserDataManager.Instance.mStarSoulDataManager.mStarSoulData.mSoulIsCompose[0] == 1), "the reply lights it on the map");
                c.Run("wait 5");
            }
        }

        [Fact]
        public void AStarLineLightsOnceItsFourSoulsAreAndACostListsItsStages()
        {
            using (Client c = Client.NewUserInLobby("d19line", (p, w) => { p.GateId = 102; for (int i = 0; i < 4; i++) p.StarSouls[i] = 1; }))
            {
                c.Click("LobbyManager/menuScrollView/StarSoulBtn");
                Assert.True(c.Until(() => StarSoulManager.instace != null), "the star map opens");
                c.Run("wait 10");
                // StarSoulLinePro: line 1 joins souls 1-4, line 2 souls 3-6.
                Assert.True(StarSoulManager.instace.lineSprite[0].sprite.enabled);
                Assert.False(StarSoulManager.instace.lineSprite[1].sprite.enabled);
                // A lit soul shows what it gives; an unlit one lists its costs, and a cost lists the stages that drop it.
                c.Click("PopViewManager/StarSoulPanel/position0");
                c.UntilShown("PopViewManager/StarSoulPanel/tip2/SoulName \"星魂1\"");
                c.Click("PopViewManager/StarSoulPanel/tip2/back");
                c.Click("PopViewManager/StarSoulPanel/position4");
                c.Run("wait 2");
                c.Click("PopViewManager/StarSoulPanel/tip/needs/SoulEffect2");
                c.UntilShown("PopViewManager/StarSoulPanel/tip/grid/prefab(Clone)/chapterName \"黄巾之乱\"");
            }
        }

        [Fact]
        public void BrowseTheHeroCodex()
        {
            using (Client c = Client.NewUserInLobby("d16hero"))
            {
                c.Click("LobbyManager/menuScrollView/IllustrationsBtn");
                c.Run("wait 10");
                c.UntilShown("PopViewManager/Illustrations/shuGrid/prefab(Clone)/heroName \"刘备\"");
                // closeBtn's tween ends in ClosePanel; the codex opens again.
                c.Click("PopViewManager/Illustrations/CloseBtn");
                Assert.True(c.Until(() => !c.Run("show").Contains("PopViewManager/Illustrations")), "the codex closes");
                c.Click("LobbyManager/menuScrollView/IllustrationsBtn");
                c.UntilShown("PopViewManager/Illustrations/shuGrid/prefab(Clone)/heroName \"刘备\"");
            }
        }

        [Fact]
        public void AHeroStopsAtThePlayersLevel()
        {
            using (Client c = HeroPop("caphero"))
            {
                c.Click("PopViewManager/HeroPop/LevelUpBtn");
                c.Run("wait 5");
                c.Click("PopViewManager/HeroLevelUp/LevelUpBtn");
                c.UntilShown("到达玩家等级上限");
                Assert.Equal(1, Me(c).Heroes.Values.First().Lv);
            }
        }

        [Fact]
        public void AWeaponDoesNotGoIntoTheArmourSlot()
        {
            using (Client c = Client.NewUserInLobby("typehero"))
            {
                GameServer.Equip sword = null;
                Give(c, p => { sword = c.Server.World.AddEquip(p, 20001); return new Msg(Opcodes.KIT_BAG_EQUIP_CHANGE).I(1).I(sword.ProId, sword.Id, sword.Lv, 0).I(sword.Gems); });
                OpenSeatOne(c);
                c.Click("PopViewManager/HeroPop/slot0");
                c.UntilShown("PopViewManager/HeroPop/Bag/prefab(Clone) [click] [drag]");
                c.Run("drag PopViewManager/HeroPop/Bag/prefab(Clone) PopViewManager/HeroPop/slot1");
                c.Run("wait 10");
                Assert.Equal(0, Me(c).Seats[1].Defend);
                Assert.False(Troop.mTroopSeatDataList[1].mTroopEquipData[EquipType.EQUIP_TYPE_DEFEND].mIsHaveEquip);
            }
        }

        [Fact]
        public void EvolveAHeroWithItsCost()
        {
            using (Client c = Client.NewUserInLobby("d6hero"))
            {
                Give(c, p => { p.Items[10004] = 4; return new Msg(Opcodes.KIT_BAG_ITEM_CHANGE).I(1).I(10004, 4, 0); });
                OpenSeatOne(c);
                c.Click("PopViewManager/HeroPop/EvolutionBtn");
                c.Run("wait 5");
                c.Click("PopViewManager/HeroEvolve/EvolveBtn");
                Assert.True(c.Until(() => Heroes.heroDataList.Values.First().tHeroProId == 1302), "the reply turns the hero into its next form");
                c.Run("wait 5");
            }
        }

        [Fact]
        public void RefineASkillFromAnUnseatedHeroThenConfirmIt()
        {
            using (Client c = HeroPop("d11hero", 1201))
            {
                GameServer.Hero cao = Me(c).Heroes.Values.First(), guan = Me(c).Heroes.Values.Last();
                c.Click("PopViewManager/HeroPop/SKillList/btn");
                c.Run("wait 5");
                c.Click("PopViewManager/NewSkillChange/clickHero");
                c.Run("wait 1");
                c.Run("wait 5");
                c.Click("PopViewManager/NewSkillSelectHero/heroShow/btn");
                c.Run("wait 5");
                c.Click("PopViewManager/NewSkillChange/btn");
                c.Run("wait 5");
                c.Click("PopViewManager/WindowTips/ensureQuitBtn");
                Assert.True(c.Until(() => !Me(c).Heroes.ContainsKey(guan.Id)), "the offered hero is gone");
                c.UntilShown("已经练成技能");
                Assert.Equal(0, cao.Skills[0]);
                c.Run("wait 2");   // the tip that just opened starts before the next click
                c.Click("PopViewManager/NewSkillChange/EnseueTip/yes");
                Assert.True(c.Until(() => cao.Skills[0] == guan.SkillId), "the confirm puts the skill in seat 1");
                Assert.True(c.Until(() => Heroes.heroDataList[cao.Id].mHeroSkillDataManager.mHeroSkillDataList[1].mSkillPro != null), "the client learns the new skill");
            }
        }

        [Fact]
        public void StrengthenAHeroWithItsChips()
        {
            using (Client c = Client.NewUserInLobby("d8hero"))
            {
                GameServer.Hero liu = NewHero(c, 1101);
                Give(c, p => { p.Items[11101] = 5; return new Msg(Opcodes.KIT_BAG_ITEM_CHANGE).I(1).I(11101, 5, 0); });
                c.Click("LobbyManager/chipUpBtn");
                c.Run("wait 5");
                c.Click("PopViewManager/ChipUpPanel/selectHeroBtn");
                c.UntilShown("ChipSelectpanel(Clone)/grid/prefab(Clone)#2/heroName \"刘备\"");
                c.Click("PopViewManager/ChipUpPanel/ChipSelectpanel(Clone)/grid/prefab(Clone)#2");
                c.Run("wait 5");
                c.Click("PopViewManager/ChipUpPanel/grid/chipPrefab(Clone)");
                c.Run("wait 5");
                c.Click("PopViewManager/ChipUpPanel/confirmBtn");
                Assert.True(c.Until(() => !Me(c).Items.ContainsKey(11101)), "the server eats the chips");
                Assert.Equal(1, liu.OfficerStar);
                Assert.True(c.Until(() => Heroes.heroDataList[liu.Id].mOfficerStarPro != null && Heroes.heroDataList[liu.Id].mOfficerStarPro.tId == 1), "the reply raises the hero's star rank");
            }
        }

        [Fact]
        public void EvolveTheEquippedWeapon()
        {
            GameServer.Equip sword;
            using (Client c = SwordPop("d14hero", out sword))
            {
                c.Click("PopViewManager/EquipLevelUp/composeBtn");
                c.Run("wait 5");
                c.Click("PopViewManager/EquipLevelUp/equipment_Evolve/ConfirmBtn");
                Assert.True(c.Until(() => Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[sword.Id].mEquipPro.tId == 20002), "the reply turns the sword into the next one");
                c.UntilShown("PopViewManager/EquipEvolveSuccess");
            }
        }
    }
}
