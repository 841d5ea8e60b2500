/*
 * Drives the game client end to end through its activity hub and checks both the screen and the
 * server's data. Each test gets a client for account plot01 at level 10 through
 * ArenaTests.InLobbyAt, where an optional callback first edits that player on the server, and
 * OpenHub then opens the hub from the lobby. Steps click objects by their scene path and wait with
 * UntilShown for a path or text to appear in the screen dump, which it returns for further
 * asserts. The server's players are read through c.Server.World, and the test edits them under a
 * lock on World.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The activity hub and its activities.</summary>
    public class ActivityTests
    {
        const string Plot = "PopViewManager/PlotPanel/";
        const string Detail = Plot + "TreasurePanel/detailTreasure/";

        [Fact]
        public void TheHubListsTheActivities()
        {
            using (Client c = OpenHub())
            {
                string screen = c.Run("show");
                // Clones with one name are told apart by a #n suffix, the bare path being the
                // first: the treasure hunt is the first button, the demon the second and the
                // advance stages the third, as the other tests enter them.
                Assert.Contains(Plot + "fGrid/plotBtn(Clone)#3/nameLab \"武将进阶\"", screen);
                Assert.Contains(Plot + "fGrid/plotBtn(Clone)#2/nameLab \"魔王试炼\"", screen);
                Assert.Contains(Plot + "fGrid/plotBtn(Clone)/nameLab \"寻宝\"", screen);
            }
        }

        [Fact]
        public void AnAdvanceStageIsFoughtAndReported()
        {
            // Advance entry 1 is seeded as {1, 3}; with its second element at 3 the stage shows 0
            // of 3 clears left, and zeroing that element later lets the fight go ahead.
            using (Client c = OpenHub(p => p.Advance[1] = new[] { 1, 3 }))
            {
                c.Click(Plot + "fGrid/plotBtn(Clone)#3/enterBtn");
                c.UntilShown(Plot + "AdvancePanel/grid/plotBtn2(Clone)/timeLab \"剩余通关次数：0/3\"");
                c.Run("wait 2");
                c.Click(Plot + "AdvancePanel/grid/plotBtn2(Clone)/enterBtn");
                c.UntilShown("PopViewManager/EnsureFightingPop/gateLabel \"关羽进阶\"");
                c.Run("wait 2");
                // No clears left: the server refuses the battle.
                c.Click("PopViewManager/EnsureFightingPop/ensureFightingBtn");
                c.UntilShown("次数不足");
                Assert.Null(FightingManager.Instance);
                // With that element back at 0 the same confirm button now starts the battle
                // instead of being refused.
                lock (c.Server.World) c.Server.World.Accounts["plot01"].Advance[1][1] = 0;
                c.Click("PopViewManager/EnsureFightingPop/ensureFightingBtn");
                c.UntilShown("FightingManager/enemyInfo/nameLabel \"关羽\"");
                // The client remembers the activity entry it entered: 1, the advance entry seeded
                // above.
                Assert.Equal(1, Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterActivityId);
                GameServer.Player me = c.Server.World.Accounts["plot01"];
                // The battle plays out on the client before its end is reported, hence the larger
                // limit passed to Until; the server then counts one daily activity join.
                Assert.True(c.Until(() => me.Attr(AttrType.ATTR_DAILY_ACTIVITY_JOIN_NUM) == 1, 60000), "ADVACNE_BATTLE_OVER reaches the server");
            }
        }

        [Fact]
        public void TheDemonIsFoughtAndItsHpReported()
        {
            using (Client c = OpenHub())
            {
                c.Click(Plot + "fGrid/plotBtn(Clone)#2/enterBtn");
                c.UntilShown(Plot + "DemonPanel/HPLab \"剩余血量：1000/1000\"");
                c.Run("wait 2");
                c.Click(Plot + "DemonPanel/startGame");
                c.UntilShown("PopViewManager/EnsureFightingPop/enemy \"760\"");
                c.Run("wait 2");
                c.Click("PopViewManager/EnsureFightingPop/ensureFightingBtn");
                c.UntilShown("FightingManager/enemyInfo/Hp \"1000\"");
                GameServer.Player me = c.Server.World.Accounts["plot01"];
                Assert.True(c.Until(() => me.Attr(AttrType.ATTR_DAILY_ACTIVITY_JOIN_NUM) == 1, 60000), "DEVIL_BATTLE_OVER reaches the server");
            }
        }

        [Fact]
        public void ATreasureHuntFindsSilverAndClaimsIt()
        {
            using (Client c = OpenHub())
            {
                OpenTreasure(c);
                c.Click(Plot + "TreasurePanel/sliverGrid/1");
                c.UntilShown(Detail + "countLabel \"10\"");
                c.Run("wait 2");
                c.Click(Plot + "TreasurePanel/detailTreasure");
                // A search finds 100 silver and spends one of the count, 10 to 9; UntilShown
                // returns the screen, so the other labels are checked on the same dump.
                string screen = c.UntilShown("\"银两+100\"");
                Assert.Contains(Detail + "moneyLabel \"100\"", screen);
                Assert.Contains(Detail + "countLabel \"9\"", screen);
                GameServer.Player me = c.Server.World.Accounts["plot01"];
                // The balance before the claim, so the assertion below measures only what the
                // claim adds.
                int silver = me.Attr(AttrType.ATTR_SILVER);
                c.Click(Detail + "getRewardBtn");
                c.UntilShown(Detail + "getReward/confirmBtn");
                c.Run("wait 2");
                c.Click(Detail + "getReward/confirmBtn");
                Assert.True(c.Until(() => me.Treasures[1][3] == 1), "TREASURE_GET_REWARD reaches the server");
                lock (c.Server.World) Assert.Equal(silver + 100, me.Attr(AttrType.ATTR_SILVER));   // the server handles a request under this lock
            }
        }

        [Fact]
        public void AMonsterMetInTheHuntIsFought()
        {
            // Hunt 1 is seeded as already under way, in the layout the server keeps in Treasures,
            // such that the next search meets a monster.
            using (Client c = OpenHub(p => p.Treasures[1] = new[] { 1, 1, 0, 0, 100, 1, 0, 0, 0, 0 }))
            {
                OpenTreasure(c);
                // The second search meets a monster: the button turns to a fight.
                c.Click(Plot + "TreasurePanel/detailTreasure");
                c.UntilShown(Detail + "fightingOrSearchLabel \"战斗\"");
                Assert.Contains(Detail + "descriptionLabel \"遇到怪物\"", c.Run("show"));
                c.Click(Plot + "TreasurePanel/detailTreasure");
                c.UntilShown("PopViewManager/EnsureFightingPop/chapterLabel \"曹操\"");
                c.Run("wait 2");
                c.Click("PopViewManager/EnsureFightingPop/ensureFightingBtn");
                c.UntilShown("FightingManager/enemyInfo/nameLabel \"曹操\"");
                Assert.Equal(1, Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterTreasureProId);
                GameServer.Player me = c.Server.World.Accounts["plot01"];
                // Element 6 of hunt 1 back at 0 shows that the battle's end was reported; the
                // larger limit leaves the battle time to play out.
                Assert.True(c.Until(() => me.Treasures[1][6] == 0, 60000), "TREASURE_BATTLE_OVER ends the event on the server");
            }
        }

        [Fact]
        public void AHuntWithNoLivesLeftCanOnlyBeClaimed()
        {
            // Seeded so that the detail view's count reads 0; with nothing left to search, the
            // button offers only the claim.
            using (Client c = OpenHub(p => p.Treasures[1] = new[] { 1, 4, 3, 0, 200, 1, 0, 0, 0, 0 }))
            {
                OpenTreasure(c);
                string screen = c.UntilShown(Detail + "fightingOrSearchLabel \"领奖\"");
                Assert.Contains(Detail + "countLabel \"0\"", screen);
            }
        }

        [Fact]
        public void ADefeatedDemonCannotBeEnteredAgain()
        {
            // Marks demon 1 as beaten on the server; entering the demon then shows a tip instead
            // of opening its panel.
            using (Client c = OpenHub(p => p.Devils[1][1] = 1))
            {
                c.Click(Plot + "fGrid/plotBtn(Clone)#2/enterBtn");
                string screen = c.UntilShown("魔王已完成");
                Assert.DoesNotContain("DemonPanel", screen);
            }
        }

        static void OpenTreasure(Client c)
        {
            c.Click(Plot + "fGrid/plotBtn(Clone)/enterBtn");
            c.UntilShown(Plot + "TreasurePanel/titleLabel \"寻宝\"");
            c.Run("wait 2");
        }

        /// <summary>A user at level 10 opens the activity hub from the lobby.</summary>
        static Client OpenHub(Action<GameServer.Player> setup = null)
        {
            Client c = ArenaTests.InLobbyAt("plot01", 10, setup);
            c.Click("LobbyManager/PlotBtn");
            c.UntilShown(Plot + "fGrid/plotBtn(Clone)/enterBtn");
            c.Run("wait 2");
            return c;
        }
    }
}
