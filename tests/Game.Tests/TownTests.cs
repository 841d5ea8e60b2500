/*
 * Drives the town screen end to end. Each test logs a Client into the lobby, taps scene paths and
 * waits for text or objects to show. It then compares the client's floor data with the server
 * world's account. Upgrade chains three steps: the building menu, its upgrade button and the
 * confirm pop. WithMine seeds plot 201 on the server before login. State lives in the
 * UserDataManager singleton and the server world, and each test uses its own account name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Town buildings (GameSceneManager, Building, Menu/BtnTips).</summary>
    public class TownTests
    {
        static void Tap(Client c, string path)
        {
            LobbyTests.Tap(c, path);
        }

        /// <summary>
        /// Read on each use rather than cached, so it follows the singleton's current floor data.
        /// </summary>
        static FloorDataManager Floors { get { return Singleton<UserDataManager>.Instance.mFloorDataManager; } }

        /// <summary>Opens the building's menu, picks its upgrade button and confirms.</summary>
        internal static void Upgrade(Client c, string floor, string button)
        {
            Tap(c, "GameSceneManager/" + floor);
            // The upgrade tip text is awaited before the tap, so the tap lands on a menu already
            // showing that action.
            c.UntilShown("GameSceneManager/" + floor + "/Menu/" + button + "/tipsName \"升级\"");
            Tap(c, "GameSceneManager/" + floor + "/Menu/" + button);
            Tap(c, "PopViewManager/EnsureUpgradePop/upgradeBtn");
        }

        static Client WithMine(string account, int gainCd)
        {
            // The lambda edits the server-side player, so the lobby opens with plot 201 holding
            // building 201 at level 1. gainCd sets the mine's timer: the tests below use 0, 1 for
            // a full mine and the server's current time for a fresh one.
            return LobbyTests.InLobby(account, p =>
            {
                p.Floors[201].BuildProId = 201;
                p.Floors[201].Lv = 1;
                p.Floors[201].GainCd = gainCd;
            });
        }

        [Fact]
        public void BuildAMineOnAnEmptyPlot()
        {
            using (Client c = Client.NewUserInLobby("town01"))
            {
                Tap(c, "GameSceneManager/201Floor");
                // The build pop must show the mine's cost of 100 before the mine is chosen and
                // confirmed. Afterwards the plot's info label and the server account both report
                // building 201.
                c.UntilShown("PopViewManager/CreateBuildingPop/goldMineCostLabel \"100\"");
                Tap(c, "PopViewManager/CreateBuildingPop/201goldMine");
                Tap(c, "PopViewManager/EnsureUpgradePop/upgradeBtn");
                c.UntilShown("GameSceneManager/201Floor/info/infoBg/infoLabel \"矿场\"");
                Assert.Equal(201, c.Server.World.Accounts["town01"].Floors[201].BuildProId);
            }
        }

        [Fact]
        public void ABuildingReplyReachesTheScreensOnceAndItsResultClosesTheSpinner()
        {
            using (Client c = Client.NewUserInLobby("town13"))
            {
                int events = 0;
                // Counts only FLOOR_BUILD_UP_LV receipts. The handler is removed in finally so a
                // failed wait does not leave it on the static event for later tests.
                System.Action<Opcodes> count = op => { if (op == Opcodes.FLOOR_BUILD_UP_LV) events++; };
                PacketManager.OnReceiveEvent += count;
                try
                {
                    Upgrade(c, "504Floor", "twoBtn/BtnTips1");
                    c.UntilShown("GameSceneManager/504Floor/lvLabel \"2\"");
                    // Extra frames after the level shows give a repeated reply time to arrive
                    // before the count is checked.
                    c.Run("wait 10");
                }
                finally
                {
                    PacketManager.OnReceiveEvent -= count;
                }
                // One event means the reply was dispatched once, and the inactive small loading
                // panel means the result closed the spinner.
                Assert.Equal(1, events);
                Assert.False(PopViewManager.Instance.smallLoadingPanel.gameObject.activeSelf);
            }
        }

        [Fact]
        public void ALockedPlotTellsItsUnlockCondition()
        {
            using (Client c = Client.NewUserInLobby("town02"))
            {
                // Plot 203 is absent from a new player's floor list, so tapping it shows a level-5
                // lock message instead of a build pop. Plot 205 shows a VIP-3 condition.
                Assert.False(Floors.mFloorDataList.ContainsKey(203));
                Tap(c, "GameSceneManager/203Floor");
                c.UntilShown("等级达到5级开启！");
                Tap(c, "GameSceneManager/205Floor");
                c.UntilShown("VIP等级达到3级开启！");
            }
        }

        [Fact]
        public void UpgradeRaisesTheLevelAndTheTimerEndFreesTheBuilder()
        {
            using (Client c = Client.NewUserInLobby("town03"))
            {
                Upgrade(c, "504Floor", "twoBtn/BtnTips1");
                c.UntilShown("GameSceneManager/504Floor/lvLabel \"2\"");
                Assert.Equal(2, c.Server.World.Accounts["town03"].Floors[504].Lv);
                // The builder's timer ends at once on the stand-in; the client then sends FLOOR_FIHISH_UP_LV.
                Assert.True(c.Until(() => Floors.mFloorCdDataList.Values.All(cd => cd.tFloorProId == 0)), "the finish frees the builder");
                // 0/2 means none of the two builders is busy.
                c.UntilShown("LobbyManager/workerNumLabel \"0/2\"");
                // The server's exp must be 10 after one upgrade of a new account.
                Assert.Equal(110, c.Server.World.Accounts["town03"].Attr(AttrType.ATTR_EXP) + 100);
            }
        }

        [Fact]
        public void SpeedUpWithGoldFinishesARunningUpgrade()
        {
            using (Client c = Client.NewUserInLobby("town04"))
            {
                // With 600 seconds the upgrade keeps running, so one builder stays busy and the
                // menu offers the green finish tip on the same button.
                c.Server.World.UpgradeSeconds = 600;
                Upgrade(c, "504Floor", "twoBtn/BtnTips1");
                c.UntilShown("LobbyManager/workerNumLabel \"1/2\"");
                Tap(c, "GameSceneManager/504Floor");
                Tap(c, "GameSceneManager/504Floor");
                c.UntilShown("GameSceneManager/504Floor/Menu/twoBtn/BtnTips1/tipsName \"[00FF00]完成\"");
                Tap(c, "GameSceneManager/504Floor/Menu/twoBtn/BtnTips1");
                c.UntilShown("PopViewManager/EnsureSpeedUpPop");
                Tap(c, "PopViewManager/EnsureSpeedUpPop/ensureBtn");
                // A longer wait limit of 15000 covers the gold speed-up round trip until the
                // builder is freed.
                c.UntilShown("LobbyManager/workerNumLabel \"0/2\"", 15000);
            }
        }

        [Fact]
        public void WithNoFreeBuilderTheUpgradeAsksToSpeedUpTheSoonest()
        {
            using (Client c = Client.NewUserInLobby("town05"))
            {
                // Two 600-second upgrades occupy both builders (2/2). The third, on 502, then
                // shows the no-free-worker message, and the server keeps that building at level 1.
                c.Server.World.UpgradeSeconds = 600;
                Upgrade(c, "504Floor", "twoBtn/BtnTips1");
                c.UntilShown("LobbyManager/workerNumLabel \"1/2\"");
                Upgrade(c, "505Floor", "twoBtn/BtnTips1");
                c.UntilShown("LobbyManager/workerNumLabel \"2/2\"");
                Upgrade(c, "502Floor", "threeBtn/BtnTips1");
                c.UntilShown("没有空闲的工人");
                Assert.Equal(1, c.Server.World.Accounts["town05"].Floors[502].Lv);
            }
        }

        [Fact]
        public void DemolishAMineFromItsInfo()
        {
            using (Client c = WithMine("town06", 0))
            {
                Tap(c, "GameSceneManager/201Floor");
                // BtnTips0 of the three-button menu opens the building info pop, which holds the
                // destroy button.
                Tap(c, "GameSceneManager/201Floor/Menu/threeBtn/BtnTips0");
                Tap(c, "PopViewManager/BuildingInfoPop/destroyBuildingBtn");
                Tap(c, "PopViewManager/RemoveBuildingPop/removeBtn");
                // Client and server must both report build id 0, and the screen dump must no
                // longer list plot 201's info label.
                Assert.True(c.Until(() => Floors.mFloorDataList[201].tBuildProId == 0));
                Assert.Equal(0, c.Server.World.Accounts["town06"].Floors[201].BuildProId);
                Assert.DoesNotContain("201Floor/info/infoBg/infoLabel", c.Run("show"));
            }
        }

        [Fact]
        public void CollectTheMainCityTax()
        {
            using (Client c = Client.NewUserInLobby("town07"))
            {
                // Both attributes are captured before the tap so the checks below compare gains.
                int silver = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER);
                int exploit = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT);
                Tap(c, "GameSceneManager/501Floor/harvest/harvestCoinOrForage");
                // The gold house (level 1) holds the new player's silver and the tax: nothing to ask.
                // The tax is what the main city's info promises for its level: 110 silver and 110 exploit.
                Assert.True(c.Until(() => Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER) == silver + 110));
                Assert.True(c.Until(() => Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT) == exploit + 110));
                // Client silver must equal the server's, and no WindowTips pop may appear, since
                // the gold house has room.
                Assert.Equal(c.Server.World.Accounts["town07"].Attr(AttrType.ATTR_SILVER), Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER));
                Assert.DoesNotContain("WindowTips", c.Run("show"));
                // The gain floats up by its tween and goes.
                c.UntilShown("GameSceneManager/501Floor/gainLabel(Clone)");
                Assert.True(c.Until(() => !c.Run("show").Contains("gainLabel(Clone)")), "the gain label goes after its tween");
            }
        }

        [Fact]
        public void HarvestAFullMine()
        {
            using (Client c = WithMine("town08", 1))
            {
                // Below the gold house's capacity, a full mine shows its harvest by itself.
                c.UntilShown("GameSceneManager/201Floor/harvest/harvestCoinOrForage");
                Tap(c, "GameSceneManager/201Floor");
                // For a built mine the collect tip sits on BtnTips2 of the three-button menu.
                c.UntilShown("GameSceneManager/201Floor/Menu/threeBtn/BtnTips2/tipsName \"收集\"");
                int silver = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER);
                Tap(c, "GameSceneManager/201Floor/Menu/threeBtn/BtnTips2");
                // WithMine started the timer at 1, so a value above 1 shows the server restarted
                // production after the harvest.
                Assert.True(c.Until(() => Floors.mFloorDataList[201].tGainCd > 1), "the server restarts the mine's production");
                // A full mine pays what it holds: its capacity at level 1, (1 × 10 + 1000) × 1.
                Assert.True(c.Until(() => Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER) == silver + 1010));
                Assert.Equal(c.Server.World.Accounts["town08"].Attr(AttrType.ATTR_SILVER), Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER));
                Assert.DoesNotContain("201Floor/harvest/harvestCoinOrForage", c.Run("show"));
                // Harvested again at once, it holds nothing.
                Singleton<SendPacket>.Instance.FIELD_MINE_GAIN(201);
                Assert.True(c.Until(() => Floors.mFieldGain.mGainNum == 0), "an empty mine pays nothing");
                Assert.Equal(silver + 1010, c.Server.World.Accounts["town08"].Attr(AttrType.ATTR_SILVER));
            }
        }

        [Fact]
        public void AFreshMineIsNotReadyToHarvest()
        {
            // Setting gainCd to the server's current time makes the mine's production start just
            // now, so nothing is ready.
            using (Client c = WithMine("town09", GameServer.World.Now))
            {
                Tap(c, "GameSceneManager/201Floor");
                // UntilShown returns the screen dump it matched. That dump must lack both the
                // collect tip and the harvest icon.
                string screen = c.UntilShown("GameSceneManager/201Floor/Menu/twoBtn/BtnTips1/tipsName \"升级\"");
                Assert.DoesNotContain("收集", screen);
                Assert.DoesNotContain("201Floor/harvest/harvestCoinOrForage", screen);
            }
        }

        [Fact]
        public void BuildingInfoShowsItsFigures()
        {
            using (Client c = Client.NewUserInLobby("town10"))
            {
                Tap(c, "GameSceneManager/501Floor");
                Tap(c, "GameSceneManager/501Floor/Menu/threeBtn/BtnTips0");
                // The main city's info pop (plot 501) must show the daily tax line.
                c.UntilShown("今日还可领取税收");
            }
        }

        [Fact]
        public void EnterTheHeroHouse()
        {
            using (Client c = Client.NewUserInLobby("town11"))
            {
                Tap(c, "GameSceneManager/502Floor");
                c.UntilShown("GameSceneManager/502Floor/Menu/threeBtn/BtnTips2/tipsName \"进入\"");
                // The third button of building 502 enters the hero selection pop.
                Tap(c, "GameSceneManager/502Floor/Menu/threeBtn/BtnTips2");
                c.UntilShown("PopViewManager/SelectHeroPop");
            }
        }

        [Fact]
        public void TheRankerOpensTheStarSoulOnlyAfterItsGate()
        {
            using (Client c = Client.NewUserInLobby("town14"))
            {
                Tap(c, "GameSceneManager/508Floor");
                c.UntilShown("GameSceneManager/508Floor/Menu/twoBtn/BtnTips1/tipsName \"进入\"");
                Tap(c, "GameSceneManager/508Floor/Menu/twoBtn/BtnTips1");
                // A new account has not passed the required gate, so entering shows the gate
                // condition text and the dump must not contain StarSoulPanel.
                string screen = c.UntilShown("开启星魂上限关卡");
                Assert.DoesNotContain("PopViewManager/StarSoulPanel", screen);
            }
        }

        [Fact]
        public void ALevelUpOpensTheNextPlot()
        {
            using (Client c = Client.NewUserInLobby("town12"))
            {
                // Exp is set to 999 on the server so that the upgrade's exp gain raises the
                // player's level. The resulting FLOOR_OPEN adds plot 203, which then opens the
                // build pop instead of the lock message.
                c.Server.World.Accounts["town12"].SetAttr(AttrType.ATTR_EXP, 999);
                Upgrade(c, "504Floor", "twoBtn/BtnTips1");
                Assert.True(c.Until(() => Floors.mFloorDataList.ContainsKey(203)), "FLOOR_OPEN brings plot 203");
                Tap(c, "GameSceneManager/203Floor");
                c.UntilShown("PopViewManager/CreateBuildingPop");
            }
        }
    }
}
