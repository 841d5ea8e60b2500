/*
 * Plays the campaign through the client and the server started in this process: chapter and stage
 * browsing, a stage 101 fight to its result and back, sweeps, chapter star chests, fleeing, speed
 * and auto-battle settings, and elite stages with their attempt counters. NewUser, Progress and
 * EliteOpen set the server player's progress before the account enters the game, so the Lobby
 * opens on that state. The helpers then walk the menus in order: Gate button, main line or elite,
 * chapter, stage, confirm popup, fight. Tests check both the `show` dump and
 * c.Server.World.Accounts, the server's record of what the client sent.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Campaign and battle, from the Lobby's gate menu through the Fighting scene.</summary>
    public class CampaignTests
    {
        /// <summary>
        /// Path prefixes shared by the main-line and elite panel paths below.
        /// </summary>
        const string Gate = "PopViewManager/GateInPanel/GatePanel/";
        const string Elite = "PopViewManager/GateInPanel/ElitePanel/";

        /// <summary>A new user registers; setup changes the server's player before it enters the game (the progress a job needs).</summary>
        static Client NewUser(string account, Action<GameServer.Player> setup)
        {
            // Wraps a one-argument setup in Client's two-argument form, ignoring the World; a null
            // setup stays null, so nothing runs.
            return Client.NewUserInLobby(account, setup == null ? null : (p, w) => setup(p));
        }

        /// <summary>
        /// Sets the current gate and gives each listed gate the same stars; Progress(p, 102, 2,
        /// 101) means stage 101 was cleared with 2 stars and 102 is next.
        /// </summary>
        static void Progress(GameServer.Player p, int gateId, int stars, params int[] gates)
        {
            p.GateId = gateId;
            foreach (int g in gates) p.GateStars[g] = stars;
        }

        /// <summary>Gate menu → main line → chapter 1 → stage 101's confirm popup → fight.</summary>
        static void EnterStage101(Client c)
        {
            OpenChapter1(c);
            ChooseStage101(c);
        }

        /// <summary>From chapter 1's stage list, stage 101's confirm popup.</summary>
        static void ChooseStage101(Client c)
        {
            // The button name comes from LastStageName rather than a constant, because names count
            // from the chapter's end.
            c.Click(Gate + "levelListManager/grid/" + LastStageName(c));
            // The gate label confirms stage 101 was chosen before the fight is entered.
            c.UntilShown("PopViewManager/EnsureFightingPop/gateLabel \"黄巾之乱\"");
            c.Run("wait 5");
        }

        /// <summary>The stage buttons are named by their place from the end of the chapter (LevelListManager.Init): stage 101 is the chapter's first.</summary>
        static string LastStageName(Client c)
        {
            // With N stages in chapter 1's pool, the first stage's button is N in four digits; for
            // 3 stages that is 0003, the name used directly by the sweep test and by
            // BattleRulesTests.
            return Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList[1].gateProPool.Count.ToString("0000");
        }

        static void Fight(Client c)
        {
            c.Click("PopViewManager/EnsureFightingPop/ensureFightingBtn");
            // On timeout the failure message is the `show` dump, showing which screen the client
            // stopped on.
            Assert.True(c.Until(() => FightingManager.Instance != null && GlobalModule.Instance.currentScene == "Fighting"), c.Run("show"));
        }

        /// <summary>A new account's first fight of stage 101 opens with its dialogue (FightDialoguePro 101): a click shows the next line, the last click starts the battle.</summary>
        static void ClickThroughDialogue(Client c)
        {
            // Each line's text is awaited before its click, which keeps the two clicks matched to
            // the two lines.
            c.UntilShown("PopViewManager/LeadTalkPop/back/LeftBar/LeftLaber \"众将士，随我杀敌！\"");
            c.Click("PopViewManager/LeadTalkPop/Mycollider");
            c.UntilShown("PopViewManager/LeadTalkPop/back/LeftBar/LeftLaber \"战斗开始了\"");
            c.Click("PopViewManager/LeadTalkPop/Mycollider");
        }

        static bool ResultShown(Client c, int timeoutMs = 60000)
        {
            // The panel is found by its GameObject name; the 60 s default leaves time for a whole
            // battle to play out.
            return c.Until(() => GameObject.Find("WinOfLosePanel") != null, timeoutMs);
        }

        [Fact]
        public void BrowseChaptersAndStages()
        {
            using (Client c = NewUser("campf1", p => Progress(p, 102, 2, 101)))
            {
                c.Click("LobbyManager/menuScrollView/GateBtn");
                c.Run("wait 20");
                c.Click("PopViewManager/GateInPanel/MainLineBtn");
                // The star label reads 2 of the chapter's 9, the stars given to stage 101 in
                // setup.
                string screen = c.UntilShown(Gate + "chapterListManger/grid/1/chapterTitleLabel \"群雄逐鹿\"");
                Assert.Contains(Gate + "chapterListManger/grid/1/starCountLabel \"[FF0000]2/9\"", screen);
                c.Click(Gate + "chapterListManger/grid/1");
                // The stage list is awaited by one title, and stage 101's title must be on the
                // same screen.
                screen = c.UntilShown("titleLabel \"虎牢关\"");
                Assert.Contains("titleLabel \"黄巾之乱\"", screen);
                Assert.DoesNotContain("官渡之战", screen);   // stages after the current one stay closed
            }
        }

        [Fact]
        public void FightAStageToItsEndAndSendTheResult()
        {
            using (Client c = NewUser("campf2", null))
            {
                // The seed is fixed before the battle so its rolls repeat, yet the test below
                // handles either outcome.
                UnityEngine.Random.seed = 7;
                EnterStage101(c);
                // The popup tells the enemy troop's health: 张角 and his second, GateHeroPro's 1000 each.
                Assert.Contains("PopViewManager/EnsureFightingPop/enemyHpLabel \"2000\"", c.Run("show"));
                Fight(c);
                Assert.Contains("FightingManager/enemyInfo/nameLabel \"张角\"", c.Run("show"));
                Assert.Contains("PopViewManager/LeadTalkPop/back/LeftBar/LeftName \"刘备:\"", c.UntilShown("LeftLaber"));
                ClickThroughDialogue(c);
                Assert.True(ResultShown(c), "the server's answer to GATE_WIN opens the result panel");
                // The server record is read only after the result panel shows, so the battle
                // result has reached the server.
                GameServer.Player p = c.Server.World.Accounts["campf2"];
                bool won = FightingManager.Instance.IsWin;
                // One attempt is counted whether the fight is won or lost, while stars are stored
                // only on a win.
                Assert.Equal(1, p.GateAtkNum);
                Assert.Equal(won, p.GateStars.ContainsKey(101));
                if (won) Assert.Equal(3, p.GateStars[101]);   // FightingScorePro: one hero, none fallen
                // What the server answered with: the stamina cost and, on a win, the next stage and the rewards.
                Assert.True(c.Until(() => Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE) == 54));
                if (won)
                {
                    // On a win the client's gate data moves on to 102 and the battle reward list
                    // is filled.
                    Assert.Equal(102, Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.tGateId);
                    Assert.NotEmpty(Singleton<UserDataManager>.Instance.mRewardDataManager.mBattleOverRewardList);
                }
                // The expected result text is chosen from the outcome read above.
                string screen = c.UntilShown("PopViewManager/WinOfLosePanel/resultLabel \"" + (won ? "胜利" : "失败") + "\"");
                if (won) Assert.Contains("银两+100", screen);
                // Back to the Lobby: FightingJump reopens the stage list the battle came from.
                c.Click("PopViewManager/WinOfLosePanel/backBtn");
                Assert.True(c.Until(() => LobbyManager.Instance != null && GlobalModule.Instance.currentScene == "Lobby", 20000));
                // Stage 101's title in the list shows the return landed on chapter 1's stage list.
                c.UntilShown(Gate + "levelListManager/grid/" + LastStageName(c) + "/titleLabel \"黄巾之乱\"");
                // The stage's second fight opens with no dialogue.
                ChooseStage101(c);
                Fight(c);
                // Reaching round 2 within 30 s shows that no dialogue held the battle's start.
                Assert.True(c.Until(() => FightingManager.Instance.Round > 1, 30000), "the battle goes on");
                Assert.DoesNotContain("PopViewManager/LeadTalkPop/back", c.Run("show"));
            }
        }

        /// <summary>
        /// Each tap is followed by a fixed wait instead of a check, so the next click finds its
        /// panel loaded.
        /// </summary>
        static void OpenChapter1(Client c)
        {
            c.Click("LobbyManager/menuScrollView/GateBtn");
            c.Run("wait 20");
            c.Click("PopViewManager/GateInPanel/MainLineBtn");
            c.Run("wait 20");
            c.Click(Gate + "chapterListManger/grid/1");
            c.Run("wait 20");
        }

        [Fact]
        public void SweepAClearedStageTenTimes()
        {
            // Stages 101 and 102 are cleared at 3 stars, with 103 current.
            using (Client c = NewUser("campf3", p => Progress(p, 103, 3, 101, 102)))
            {
                OpenChapter1(c);
                c.Click(Gate + "levelListManager/grid/0003/sweepBtn");
                // The cost of ten sweeps, 60, is waited for before confirming.
                c.UntilShown(Gate + "levelListManager/sweepPop/sweep10CostLabel \"60\"");
                c.Click(Gate + "levelListManager/sweepPop/sweep10Btn");
                // At least ten sweep reward entries must reach the client's reward manager.
                Assert.True(c.Until(() => Singleton<UserDataManager>.Instance.mRewardDataManager.mSweepRewardDataList.Count >= 10));
                c.Run("wait 400");   // one line a second
                string screen = c.Run("show");
                // The tenth fight's line shows that all ten were listed; on failure the dump is
                // the message.
                Assert.True(screen.Contains("第10战"), screen);
                Assert.Contains("PopViewManager/SweepResultPanel/", screen);
            }
        }

        [Fact]
        public void ClaimAChapterStarChest()
        {
            // Three stages at 1 star give 3 of 9: enough for the first chest and short of the
            // second chest's 6.
            using (Client c = NewUser("campf4", p => Progress(p, 201, 1, 101, 102, 103)))
            {
                OpenChapter1(c);
                c.UntilShown(Gate + "levelListManager/starRewardManager/countLabel \"3/9\"");
                c.Click(Gate + "levelListManager/starRewardManager/rewardBtnList0");
                // The claim is polled on the server until ChapterRewards records chapter 1.
                Assert.True(c.Until(() => c.Server.World.Accounts["campf4"].ChapterRewards.ContainsKey(1)));
                // The taken chest shows as taken at once.
                c.UntilShown(Gate + "levelListManager/starRewardManager/rewardBtnList0 [off]");
                Assert.NotEmpty(Singleton<UserDataManager>.Instance.mRewardDataManager.mBattleOverRewardList);
                // The second chest needs 6 stars: refused.
                c.Click(Gate + "levelListManager/starRewardManager/rewardBtnList1");
                c.UntilShown("星数不足");
                // After the refusal, ChapterRewards[1] still holds 1, the value from the first
                // claim.
                Assert.Equal(1, c.Server.World.Accounts["campf4"].ChapterRewards[1]);
            }
        }

        [Fact]
        public void FleeABattle()
        {
            using (Client c = NewUser("campf9", null))
            {
                EnterStage101(c);
                Fight(c);
                ClickThroughDialogue(c);
                // The test lets the battle run thirty frames before fleeing.
                c.Run("wait 30");
                c.Click("FightingManager/quitFightingBtn");
                c.UntilShown("PopViewManager/WindowTips/tipsLabel \"您确定要逃跑吗？\"");
                c.Click("PopViewManager/WindowTips/ensureQuitBtn");
                // A flee must open the result panel within 8 s, much less than the 60 s allowed
                // for a fought battle.
                Assert.True(ResultShown(c, 8000));
                c.UntilShown("PopViewManager/WinOfLosePanel/rewardLabel \"没有获得奖励\"");
                Assert.Contains("PopViewManager/WinOfLosePanel/resultLabel \"失败\"", c.Run("show"));
                GameServer.Player p = c.Server.World.Accounts["campf9"];
                // The flee counts as an attempt but gives no stars.
                Assert.Equal(1, p.GateAtkNum);
                Assert.False(p.GateStars.ContainsKey(101));
            }
        }

        [Fact]
        public void AFleeCancelledDuringATurnLetsThatTurnEndBeforeTheNext()
        {
            using (Client c = NewUser("campf10", null))
            {
                EnterStage101(c);
                Fight(c);
                ClickThroughDialogue(c);
                // attackerChange fires at each turn start and is counted here; the finally block
                // removes the handler so it does not stay on the manager after the test.
                int turns = 0;
                Action turn = () => turns++;
                FightingManager.Instance.attackerChange += turn;
                try
                {
                    Assert.True(c.Until(() => turns == 1), "the first turn starts");
                    c.Click("FightingManager/quitFightingBtn");
                    c.UntilShown("PopViewManager/WindowTips/tipsLabel \"您确定要逃跑吗？\"");
                    // quitBtn cancels the flee; the count is still 1 right after, so cancelling
                    // did not start a turn, and the next one must still follow.
                    c.Click("PopViewManager/WindowTips/quitBtn");
                    Assert.Equal(1, turns);
                    Assert.True(c.Until(() => turns == 2), "the next turn follows the first");
                }
                finally
                {
                    FightingManager.Instance.attackerChange -= turn;
                }
            }
        }

        [Fact]
        public void AutoBattleSpeedAndASkillByHand()
        {
            // Level 5 is set on the server before entering, which covers the level needed for
            // speed 2, while speed 3 below is refused.
            using (Client c = NewUser("campf7", p => p.SetAttr(AttrType.ATTR_LV, 5)))
            {
                UnityEngine.Random.seed = 3;
                EnterStage101(c);
                Fight(c);
                ClickThroughDialogue(c);
                c.Run("wait 5");
                // Speed: the current speed opens the other two; VIP 3 opens speed 3, level 3 opens speed 2.
                c.Click("FightingManager/speedUpInfoList0");
                c.UntilShown("FightingManager/speedUpInfoList2/speedLabel \"x3\"");
                c.Click("FightingManager/speedUpInfoList2");
                c.UntilShown("VIP等级达到3级开启3级加速！");
                c.Click("FightingManager/speedUpInfoList0");
                c.UntilShown("FightingManager/speedUpInfoList1/speedLabel \"x2\"");
                c.Click("FightingManager/speedUpInfoList1");
                // Speed 2 is saved in the server's BattleSpeedLv and shown in slot 0 as the
                // current speed.
                Assert.True(c.Until(() => c.Server.World.Accounts["campf7"].BattleSpeedLv == 2));
                Assert.Contains("FightingManager/speedUpInfoList0/speedLabel \"x2\"", c.Run("show"));
                // Auto-battle on, then off: the setting is saved on the server.
                c.Click("FightingManager/autoFightingBtn");
                Assert.True(c.Until(() => c.Server.World.Accounts["campf7"].IsOpenAutoBattle == 1));
                c.Click("FightingManager/autoFightingBtn");
                Assert.True(c.Until(() => c.Server.World.Accounts["campf7"].IsOpenAutoBattle == 0));
                Assert.False(FightingManager.Instance.isAutoFighting);
                // By hand: once the hero's rage is full, a tap queues its skill.
                HeroFighting hero = FightingManager.Instance.selfHero[0];
                // Waits up to 30 s for full rage; needEnergy > 0 keeps a zero cost from passing
                // the check, and the message prints rage, cost, alive and isWaitSkill.
                Assert.True(c.Until(() => hero.CurrentEnergyCount >= hero.needEnergy && hero.needEnergy > 0, 30000), hero.CurrentEnergyCount + "/" + hero.needEnergy + " " + hero.alive + " " + hero.isWaitSkill);
                c.Click("FightingManager/selfHero0");
                // Checked right after the click, with no Until.
                Assert.True(hero.isWaitSkill);
            }
        }

        /// <summary>Stage 102 won: elite stage 1001 is open, with its daily attempts.</summary>
        static void EliteOpen(GameServer.Player p, int attempts)
        {
            // Stages 101 and 102 are cleared at 3 stars with 103 current, elite 1001 gets three
            // zero counters, and the attempt attribute is set to the given count.
            Progress(p, 103, 3, 101, 102);
            p.Elites[1001] = new int[3];
            p.SetAttr(AttrType.ATTR_ELITE_ATK_NUM, attempts);
        }

        static void OpenEliteChapter(Client c)
        {
            c.Click("LobbyManager/menuScrollView/GateBtn");
            c.Run("wait 20");
            c.Click("PopViewManager/GateInPanel/EliteBtn");
            c.Run("wait 20");
            // Clicks the chapter button cloned into the elite chapter grid.
            c.Click(Elite + "chapterListManger/grid/chapterBtn(Clone)");
            c.Run("wait 20");
        }

        [Fact]
        public void FightAnEliteStage()
        {
            using (Client c = NewUser("campf5", p => EliteOpen(p, 10)))
            {
                UnityEngine.Random.seed = 5;
                OpenEliteChapter(c);
                c.Click(Elite + "eliteListManager/grid/1001");
                c.UntilShown("PopViewManager/EnsureFightingPop/gateLabel \"精英黄巾\"");
                c.Run("wait 5");
                Fight(c);
                Assert.Equal(FightingWith.Elite, GlobalModule.Instance.playerFightingWith);
                Assert.True(ResultShown(c), "the server's answer to ELITE_BATTLE_OVER opens the result panel");
                // One fight raises the first of the three counters to 1, both on the server and in
                // the client's tAtkNum.
                Assert.Equal(1, c.Server.World.Accounts["campf5"].Elites[1001][0]);
                Assert.True(c.Until(() => Singleton<UserDataManager>.Instance.mEliteDataManager.mEliteDataList[1001].tAtkNum == 1));
            }
        }

        [Fact]
        public void AnElitePaidAttemptAlreadyBoughtIsEnteredWhenNoMoreCanBeBought()
        {
            // The day's three wins and three paid attempts are used; the last paid attempt is not fought yet.
            using (Client c = NewUser("campf5b", p => { EliteOpen(p, 10); p.Elites[1001] = new[] { 3, 3, 1 }; }))
            {
                // The setup sets {3, 3, 1} after EliteOpen's zeros, so this later value is the one
                // the account enters with.
                OpenEliteChapter(c);
                c.Click(Elite + "eliteListManager/grid/1001");
                // The whole check is reaching the confirm popup: the attempt already bought still
                // opens the stage even though no more can be bought.
                c.UntilShown("PopViewManager/EnsureFightingPop/gateLabel \"精英黄巾\"");
            }
        }

        [Fact]
        public void EliteAttemptsComeBackOnTheTimerAndCanBeBought()
        {
            // Zero of 10 attempts, so the counter starts empty.
            using (Client c = NewUser("campf6", p => EliteOpen(p, 0)))
            {
                c.Click("LobbyManager/menuScrollView/GateBtn");
                c.Run("wait 20");
                c.Click("PopViewManager/GateInPanel/EliteBtn");
                // The timer already reads 00:00:00 the first time the panel shows.
                c.UntilShown(Elite + "countLabel \"挑战次数：0/10  00:00:00后恢复\"");
                // The countdown has run out: the client asks and the server gives the attempts back.
                c.UntilShown(Elite + "countLabel \"挑战次数：10/10\"");
                c.Click(Elite + "addBtn");
                c.UntilShown("PopViewManager/WindowTips/tipsLabel \"您确定要消50元宝补充满挑战次数吗？\"");
                c.Click("PopViewManager/WindowTips/ensureQuitBtn");
                // Buying adds to a full count, giving 11 of 10, shown on the client and stored in
                // the server's attribute.
                c.UntilShown(Elite + "countLabel \"挑战次数：11/10\"");
                Assert.Equal(11, c.Server.World.Accounts["campf6"].Attr(AttrType.ATTR_ELITE_ATK_NUM));
            }
        }
    }
}
