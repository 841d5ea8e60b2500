/*
 * Drives the client end to end through the arena, its honor shop, plunder and the rankings,
 * checking the screen and the server's player data. InLobbyAt, also used by the activity tests,
 * creates a new account whose server-side player gets its level and an optional setup before the
 * game is entered, then closes the lobby's announcement. Opponents are added by creating further
 * accounts in the server's World under its lock; OpenArenaList does so for rival01 before opening
 * the challenge list. Tests click objects by scene path, wait for paths or texts with UntilShown,
 * and compare attributes such as silver, prestige and attempt counts through World.Accounts.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Arena, honor shop, plunder, rankings.</summary>
    public class ArenaTests
    {
        /// <summary>
        /// Path prefix of the arena panel; rows of its challenge list sit under ArenaPop/grid, 000
        /// being the player's own row and 001 the rival's.
        /// </summary>
        const string Arena = "PopViewManager/ArenaInPanel/";

        [Fact]
        public void ArenaListsThePlayersTheServerRanks()
        {
            using (Client c = InLobbyAt("arena01", 10))
            {
                OpenArenaList(c);
                string screen = c.Run("show");
                // rival01 is listed at rank 2 while the player's own rank is 1.
                Assert.Contains(Arena + "ArenaPop/grid/001/playerNameLabel \"rival01\"", screen);
                Assert.Contains(Arena + "ArenaPop/grid/001/playerRanklistValueLabel \"2\"", screen);
                Assert.Contains(Arena + "ArenaPop/currentRanklistLabel \"1\"", screen);
                // The own row waits for its daily reward: a countdown, no challenge and no reward button yet.
                Assert.Contains(Arena + "ArenaPop/grid/000/timeBg/timeCountLabel \"2", screen);
                Assert.DoesNotContain(Arena + "ArenaPop/grid/000/GetRewardBtn", screen);
                Assert.DoesNotContain(Arena + "ArenaPop/grid/000/fightingBtn", screen);
            }
        }

        [Fact]
        public void ChallengingAnOpponentFightsHimInTheBattleScene()
        {
            // Heroes at the player's level 10, with auto-battle on, beat the new rival's level-1 heroes: the battle is won.
            using (Client c = InLobbyAt("arena01", 10, p => { p.IsOpenAutoBattle = 1; foreach (GameServer.Hero h in p.Heroes.Values) h.Lv = 10; }))
            {
                OpenArenaList(c);
                c.Click(Arena + "ArenaPop/grid/001/fightingBtn");
                c.UntilShown("PopViewManager/EnsureFightingPop/chapterLabel \"rival01\"");
                // The popup tells the health that his troop starts the battle with.
                c.UntilShown("PopViewManager/EnsureFightingPop/enemyHpLabel \"800\"");
                // A win promises level 10 × IntPro's 100 silver, 50 exp and 10 prestige.
                c.UntilShown("PopViewManager/EnsureFightingPop/rewardShow/coinLabel \"1000\"");
                c.Run("wait 2");
                GameServer.Player me = c.Server.World.Accounts["arena01"];
                // Silver before the fight, so the check below sees only the win's 1000.
                int silver = me.Attr(AttrType.ATTR_SILVER);
                c.Click("PopViewManager/EnsureFightingPop/ensureFightingBtn");
                // Confirming switches to the battle scene, whose FightingManager instance appears
                // some frames later.
                Assert.True(c.Until(() => FightingManager.Instance != null));
                c.UntilShown("FightingManager/enemyInfo/nameLabel \"rival01\"");
                // The battle runs on the client and its end is reported: the server counts the attempt and pays the win.
                c.UntilShown("PopViewManager/WinOfLosePanel/rewardLabel \"银两+1000  经验+500  威望+100\"", 60000);
                // A fresh account has 10 attempts, as the later 9/10 label shows: one daily attack
                // is counted and 10 - 1 = 9 remain, while exp and prestige equal the reward
                // exactly.
                Assert.Equal(1, me.Attr(AttrType.ATTR_DAILY_ARENA_ATK_NUM));
                Assert.Equal(9, me.Attr(AttrType.ATTR_ARENA_ATK_NUM));
                Assert.Equal(silver + 1000, me.Attr(AttrType.ATTR_SILVER));
                Assert.Equal(500, me.Attr(AttrType.ATTR_EXP));
                Assert.Equal(100, me.Attr(AttrType.ATTR_PRESTIGE));
                // Back in the arena the attempt is not regained before its cooldown, which the fight started.
                c.Run("wait 2");
                c.Click("PopViewManager/WinOfLosePanel/backBtn");
                // A 10-minute cooldown reads 00:09:5x just after it starts; only that prefix is
                // matched, with a larger limit for the scene change back.
                c.UntilShown(Arena + "timeLabel \"9/10  00:09:5", 20000);
                Assert.Equal(9, me.Attr(AttrType.ATTR_ARENA_ATK_NUM));
            }
        }

        [Fact]
        public void BackLeavesTheListForTheMenuThenClosesTheArena()
        {
            using (Client c = InLobbyAt("arena03", 10))
            {
                OpenArenaList(c);
                c.Click(Arena + "backBtn");
                c.UntilShown(Arena + "centerPanel/ChallengeBtn");
                c.Run("wait 20");
                c.Click(Arena + "backBtn");
                // Until polls the whole screen dump until the arena panel is gone from it.
                Assert.True(c.Until(() => !c.Run("show").Contains("ArenaInPanel")), "the arena closes");
            }
        }

        [Fact]
        public void ClickingAnOpponentsHeroShowsHisLineup()
        {
            using (Client c = InLobbyAt("arena01", 10))
            {
                OpenArenaList(c);
                c.Click(Arena + "ArenaPop/grid/001/heroList0");
                // A click on the first hero of rival01's row opens his lineup, titled with his
                // name.
                string screen = c.UntilShown(Arena + "HeroPop/playerNameLabel \"rival01的武将\"");
                Assert.Contains(Arena + "HeroPop/heroEffect \"1510\"", screen);
            }
        }

        [Fact]
        public void OpeningTheArenaRegainsAnAttemptAndBuyingAddsOne()
        {
            // The player is set to 3 attempts: the regain makes it 4 on opening and the purchase
            // 5, which the server must hold too.
            using (Client c = InLobbyAt("arena01", 10, p => p.SetAttr(AttrType.ATTR_ARENA_ATK_NUM, 3)))
            {
                c.Click("LobbyManager/menuScrollView/ArenaBtn");
                // The regain's cooldown is over (none known yet): one attempt comes back, the next in 10 minutes.
                c.UntilShown(Arena + "timeLabel \"4/10  00:09:5");
                c.Click(Arena + "buyCountBtn");
                c.UntilShown("确定花费10元宝购买竞技场次数？");
                c.Run("wait 2");
                c.Click("PopViewManager/WindowTips/ensureQuitBtn");
                c.UntilShown(Arena + "timeLabel \"5/10  00:");
                Assert.Equal(5, c.Server.World.Accounts["arena01"].Attr(AttrType.ATTR_ARENA_ATK_NUM));
            }
        }

        [Fact]
        public void TheDailyRewardIsClaimedOnceItsTimeHasCome()
        {
            // The reward time is set one second in the past, so the own row offers the claim
            // button instead of a countdown.
            using (Client c = InLobbyAt("arena01", 10, p => p.ArenaRewardCd = GameServer.World.Now - 1))
            {
                OpenArenaList(c);
                c.Click(Arena + "ArenaPop/grid/000/GetRewardBtn");
                // The claim pays 100 silver and 10 prestige, and the current honor label follows
                // with 10.
                string screen = c.UntilShown(Arena + "ArenaPop/arenaGetReward/silverLabel \"100\"");
                Assert.Contains(Arena + "ArenaPop/arenaGetReward/prestigeLabel \"10\"", screen);
                c.UntilShown(Arena + "ArenaPop/currentPrestigeLabel \"当前荣誉：10\"");
                // The server moves the next claim time ahead, and the own row's countdown below
                // reads 23:59:5x, a day less a few seconds.
                Assert.True(c.Server.World.Accounts["arena01"].ArenaRewardCd > GameServer.World.Now + 86000);
                // The own row counts down to the next claim again; a claim before then is refused.
                screen = c.UntilShown(Arena + "ArenaPop/grid/000/timeBg/timeCountLabel \"23:59:5");
                Assert.DoesNotContain(Arena + "ArenaPop/grid/000/GetRewardBtn", screen);
                // The request is sent straight through SendPacket, as the button is gone, to check
                // that the server itself refuses an early claim and leaves prestige at 10.
                Singleton<SendPacket>.Instance.ARENA_GET_DAILY_REWARD();
                c.UntilShown("领奖时间未到");
                Assert.Equal(10, c.Server.World.Accounts["arena01"].Attr(AttrType.ATTR_PRESTIGE));
            }
        }

        [Fact]
        public void TheHonorShopSellsForPrestige()
        {
            // 300 prestige covers the first item, priced 100 with 0 of 5 bought; after the
            // purchase it reads 1 of 5.
            using (Client c = InLobbyAt("arena01", 10, p => p.SetAttr(AttrType.ATTR_PRESTIGE, 300)))
            {
                c.Click("LobbyManager/menuScrollView/ArenaBtn");
                c.UntilShown(Arena + "centerPanel/ShopBtn");
                c.Click(Arena + "centerPanel/ShopBtn");
                c.UntilShown(Arena + "HonorPop/mGoodsGird/mHonorGoodsObj(Clone)/mCostPrestige \"100(0/5)\"");
                Assert.Contains(Arena + "HonorPop/HonorNum \"300\"", c.Run("show"));
                c.Click(Arena + "HonorPop/mGoodsGird/mHonorGoodsObj(Clone)");
                c.UntilShown("PopViewManager/BuyEnsurePanel/buyBtn");
                c.Run("wait 2");
                c.Click("PopViewManager/BuyEnsurePanel/buyBtn");
                string screen = c.UntilShown("购买成功");
                Assert.Contains(Arena + "HonorPop/mGoodsGird/mHonorGoodsObj(Clone)/mCostPrestige \"100(1/5)\"", screen);
            }
        }

        [Fact]
        public void PlunderFromTheLobbyFightsTheMatchedEnemyAndComesBack()
        {
            using (Client c = InLobbyAt("arena01", 10))
            {
                // Two rivals exist before the plunder opens: the first match is rival01 and a
                // refresh moves on to rival02.
                lock (c.Server.World) { c.Server.World.Create("rival01", "pw"); c.Server.World.Create("rival02", "pw"); }
                c.Click("LobbyManager/menuScrollView/PlunderBtn");
                c.UntilShown("PopViewManager/PlunderInPanel/plunderTimes \"掠夺次数：5\"");
                GameServer.Player me = c.Server.World.Accounts["arena01"];
                // Opening plunder for the first time sets the plunder feature flag on the server.
                Assert.True(c.Until(() => me.Features[(int)FeatureEnterProIdEnum.FeatureEnterProIdEnumPlunder] == 1), "the first visit is reported");
                c.Click("PopViewManager/PlunderInPanel/plunderBtn");
                string screen = c.UntilShown("PopViewManager/PlunderPop/nameLabel \"rival01\"");
                Assert.Contains("PopViewManager/PlunderPop/banneretLabel \"白身\"", screen);
                Assert.Contains("PopViewManager/PlunderPop/robSliverLabel \"100\"", screen);
                // A refresh matches the next player; the attack fights his troop.
                c.Click("PopViewManager/PlunderPop/refreshBtn");
                c.UntilShown("PopViewManager/PlunderPop/nameLabel \"rival02\"");
                c.Click("PopViewManager/PlunderPop/attackBtn");
                Assert.True(c.Until(() => FightingManager.Instance != null && GlobalModule.Instance.currentScene == "Fighting"));
                Assert.Equal(FightingWith.Plunder, GlobalModule.Instance.playerFightingWith);
                c.UntilShown("FightingManager/enemyInfo/nameLabel \"rival02\"");
                // The result panel opens only when the server answers the battle's end, after the
                // battle has played out, hence the larger limit.
                Assert.True(c.Until(() => GameObject.Find("WinOfLosePanel") != null, 60000), "the answer to PLUNDER_BATTLE_OVER opens the result");
                // The battle's outcome is not fixed here, so the expected result text and rewards
                // follow whichever side won.
                bool won = FightingManager.Instance.IsWin;
                screen = c.UntilShown("PopViewManager/WinOfLosePanel/resultLabel \"" + (won ? "胜利" : "失败") + "\"");
                Assert.Contains(won ? "银两+100  积分+10  战功+10" : "没有获得奖励", screen);
                c.Click("PopViewManager/WinOfLosePanel/backBtn");
                // One attack is used whatever the result: 5 attempts drop to 4.
                c.UntilShown("PopViewManager/PlunderInPanel/plunderTimes \"掠夺次数：4\"", 20000);
            }
        }

        [Fact]
        public void BuyingAPlunderAttackMatchesAnEnemy()
        {
            using (Client c = InLobbyAt("arena01", 10))
            {
                lock (c.Server.World) c.Server.World.Create("rival01", "pw");
                c.Click("LobbyManager/menuScrollView/SelectLevelBtn");
                c.UntilShown("PopViewManager/SelectLevelPop/plunderTimes \"掠夺 (5)\"");
                c.Run("wait 2");
                c.Click("PopViewManager/SelectLevelPop/AddPlunderBtn");
                c.UntilShown("确定要花费10元宝购买掠夺次数吗？");
                c.Run("wait 2");
                c.Click("PopViewManager/WindowTips/ensureQuitBtn");
                // The purchase raises the attempts from 5 to 6.
                c.UntilShown("PopViewManager/SelectLevelPop/plunderTimes \"掠夺 (6)\"");
                // The bought attack enters the plunder: the server matches an enemy, whom Lobby/PlunderPop shows.
                c.UntilShown("PopViewManager/PlunderPop/nameLabel \"rival01\"");
            }
        }

        [Fact]
        public void TheRankingListsEveryPlayerByBattleEffect()
        {
            using (Client c = InLobbyAt("arena01", 10))
            {
                // A second account so that the ranking has two rows; arena01 is listed first with
                // level 10 and rival01 second.
                lock (c.Server.World) c.Server.World.Create("rival01", "pw");
                c.Click("LobbyManager/RankBtn");
                string screen = c.UntilShown("PopViewManager/RankingPanel/zGrid/zObj(Clone)#2/nameLab \"rival01\"");
                Assert.Contains("PopViewManager/RankingPanel/zGrid/zObj(Clone)/nameLab \"arena01\"", screen);
                Assert.Contains("PopViewManager/RankingPanel/zGrid/zObj(Clone)/lvLab \"10\"", screen);
                // closeBtn's tween ends in ClosePanel; the rankings open again.
                c.Click("PopViewManager/RankingPanel/closeBtn");
                Assert.True(c.Until(() => !c.Run("show").Contains("PopViewManager/RankingPanel")), "the rankings close");
                // Opening again checks that the closed panel can be shown once more with its rows.
                c.Click("LobbyManager/RankBtn");
                c.UntilShown("PopViewManager/RankingPanel/zGrid/zObj(Clone)#2/nameLab \"rival01\"");
            }
        }

        [Fact]
        public void ArenaAndPlunderStayLockedBelowTheirLevels()
        {
            // No level is set here, and the tips show the account below both thresholds, 5 for the
            // arena and 10 for plunder.
            using (Client c = Client.NewUserInLobby("arena02"))
            {
                c.Click("LobbyManager/menuScrollView/ArenaBtn");
                c.UntilShown("等级达到5级后才能够解锁功能");
                c.Click("LobbyManager/menuScrollView/PlunderBtn");
                string screen = c.UntilShown("等级达到10后解锁该功能");
                Assert.DoesNotContain("ArenaInPanel", screen);
                Assert.DoesNotContain("PlunderInPanel", screen);
            }
        }

        [Fact]
        public void WithoutAttemptsAChallengeOffersToBuyOneInsteadOfFighting()
        {
            // The player starts at 10, the limit, so the buy button has nothing to add and no tip
            // window opens.
            using (Client c = InLobbyAt("arena01", 10, p => p.SetAttr(AttrType.ATTR_ARENA_ATK_NUM, 10)))
            {
                OpenArenaList(c);
                // At the limit the buy button asks nothing.
                c.Click(Arena + "buyCountBtn");
                c.Run("wait 5");
                Assert.DoesNotContain("WindowTips", c.Run("show"));
                // The client keeps its own copy of the attribute, so it is zeroed together with
                // the server's; the challenge is then refused with a tip and no confirm popup.
                lock (c.Server.World) c.Server.World.Accounts["arena01"].SetAttr(AttrType.ATTR_ARENA_ATK_NUM, 0);
                Singleton<UserDataManager>.Instance.mUserAttr.SetAttr(AttrType.ATTR_ARENA_ATK_NUM, 0);
                c.Click(Arena + "ArenaPop/grid/001/fightingBtn");
                string screen = c.UntilShown("竞技场挑战次数不足");
                Assert.DoesNotContain("EnsureFightingPop", screen);
            }
        }

        /// <summary>The arena from the lobby menu, with a second player on the server to challenge.</summary>
        static void OpenArenaList(Client c)
        {
            // rival01 is created before the arena opens, so the list has his row 001 to challenge.
            lock (c.Server.World) c.Server.World.Create("rival01", "pw");
            c.Click("LobbyManager/menuScrollView/ArenaBtn");
            c.UntilShown(Arena + "centerPanel/ChallengeBtn");
            c.Click(Arena + "centerPanel/ChallengeBtn");
            c.UntilShown("grid/001/fightingBtn");
            c.Run("wait 2");
        }

        /// <summary>A new user in the Lobby, its level (and more) set on the server before it enters the game.</summary>
        internal static Client InLobbyAt(string account, int lv, Action<GameServer.Player> setup = null)
        {
            // The callback edits the server's player before the client enters the game; the level
            // is set first and setup runs after, so setup sees that level and may change it.
            Client c = Client.NewUserInLobby(account, (p, w) =>
            {
                p.SetAttr(AttrType.ATTR_LV, lv);
                if (setup != null) setup(p);
            });
            // Closes the lobby's announcement before the client is handed to the test.
            c.Click("PopViewManager/Announcement/CloseBtn");
            c.Run("wait 10");
            return c;
        }
    }
}
