/*
 * Drives a client on a freshly registered account through the Lobby, checking each outcome twice:
 * on the client's screen or in its UserDataManager, and in the server's account under
 * c.Server.World.Accounts. Each test first shapes the account on the server, either through
 * InLobby's arrange callback or plainly through Client.NewUserInLobby. It then acts by tapping
 * scene paths and waits on screen text with UntilShown or on a condition with Until. Tap wraps a
 * click in frame waits so a panel it opens is ready for the next step. Attr gives the client's own
 * attribute store for comparison with the server's copy.
 */
using System;
using UnityEngine;
using Xunit;
using P = GameServer.Player;

namespace Game.Tests
{
    /// <summary>Lobby HUD, economy helpers, notices.</summary>
    public class LobbyTests
    {
        /// <summary>A new user registers; its state on the server is arranged before it enters the game.</summary>
        internal static Client InLobby(string account, Action<P> arrange)
        {
            // The second argument of the callback is dropped, so arrange sees only the server's
            // player and runs before the client logs in.
            return Client.NewUserInLobby(account, (p, w) => arrange(p));
        }

        /// <summary>A tap, then the frames in which what it opened starts (its Start wires its buttons).</summary>
        internal static void Tap(Client c, string path)
        {
            c.Run("wait 1");
            c.Click(path);
            c.Run("wait 3");
        }

        /// <summary>
        /// Read live on each access, so it always reflects the client's current attributes, as last
        /// updated by packets from the server.
        /// </summary>
        static UserAttr Attr { get { return Singleton<UserDataManager>.Instance.mUserAttr; } }

        [Fact]
        public void StatusBarShowsTheServersState()
        {
            // Gold and VIP level are set on the server before login, so the labels can only show
            // them if the client takes them from the server's data.
            using (Client c = InLobby("hudhud01", p => { p.SetAttr(AttrType.ATTR_GOLD, 321); p.SetAttr(AttrType.ATTR_VIP_LV, 2); }))
            {
                string screen = c.Run("show");
                Assert.Contains("LobbyManager/goldLabel \"321\"", screen);
                Assert.Contains("LobbyManager/vipLevelLabel \"2\"", screen);
                // Silver 10000, the worker count 0/2 and the title below are not arranged here;
                // they are what a new account starts with.
                Assert.Contains("LobbyManager/sliverInfo/valueLabel \"10000\"", screen);
                Assert.Contains("LobbyManager/workerNumLabel \"0/2\"", screen);
                Assert.Contains("LobbyManager/heroBanneretLabel \"白身\"", screen);
            }
        }

        [Fact]
        public void FirstVisitOfAFeatureIsRecordedAndClearsItsNewMarker()
        {
            using (Client c = Client.NewUserInLobby("menu01"))
            {
                // The marker is looked up before the tap, so the same object can be checked again
                // once the visit is recorded.
                GameObject marker = GameObject.Find("LobbyManager/menuScrollView/PlotBtn/NewSprite");
                Assert.True(marker.activeSelf);
                Tap(c, "LobbyManager/menuScrollView/PlotBtn");
                // The entry for this feature already exists before the server answers; Until below
                // polls its tIsEnter field until the reply sets it to 1.
                FeatureEnterData data = Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumActivity];
                Assert.True(c.Until(() => data.tIsEnter == 1), "the server records the visit");
                Assert.False(marker.activeSelf);
                // The server's Features map keys on the enum's integer value, and 1 marks the
                // feature as visited.
                Assert.Equal(1, c.Server.World.Accounts["menu01"].Features[(int)FeatureEnterProIdEnum.FeatureEnterProIdEnumActivity]);
                c.UntilShown("PopViewManager/PlotPanel");
            }
        }

        [Fact]
        public void ALockedFeatureTellsItsUnlockLevelAndOpensNothing()
        {
            using (Client c = Client.NewUserInLobby("menu02"))
            {
                Tap(c, "LobbyManager/menuScrollView/ChipUpBtn");
                // UntilShown returns the screen it matched, so the same snapshot proves that the
                // notice is up and the panel is not.
                string screen = c.UntilShown("等级达到5后解锁该功能");
                Assert.DoesNotContain("PopViewManager/ChipUpPanel", screen);
                // A locked feature sends no visit, so the server's flag stays at 0.
                Assert.Equal(0, c.Server.World.Accounts["menu02"].Features[(int)FeatureEnterProIdEnum.FeatureEnterProIdEnumUpStar]);
            }
        }

        [Fact]
        public void LevelUpFromABuildingsExperienceShowsTheNotice()
        {
            using (Client c = Client.NewUserInLobby("lvup01"))
            {
                TownTests.Upgrade(c, "504Floor", "twoBtn/BtnTips1");
                // The level gives LevelInfoPro's stamina of level 2 (5 + 2 × 1), as the notice shows.
                c.UntilShown("PopViewManager/LvUpPanel/StrLab0 \"当前体力：60\"");
                // The second label holds the stamina after the level's gain, the same 67 the
                // server keeps below.
                c.UntilShown("PopViewManager/LvUpPanel/StrLab1 \"67\"");
                c.UntilShown("LobbyManager/levelLabel \"2\"");
                Assert.Equal(2, Attr.GetAttr(AttrType.ATTR_LV));
                // mSrcLv keeps the level from before the rise, 1, while ATTR_LV already holds the
                // new level.
                Assert.Equal(1, Attr.mSrcLv);
                Assert.Equal(67, c.Server.World.Accounts["lvup01"].Attr(AttrType.ATTR_MUSCLE));
            }
        }

        [Fact]
        public void TheAnnouncementShowsOnceASession()
        {
            using (Client c = Client.NewUserInLobby("notice01"))
            {
                c.UntilShown("PopViewManager/Announcement/grid/prefab(Clone)/Title \"公告\"");
                // The flag set once the announcement is shown is what keeps it from showing again
                // in the same session.
                Assert.True(Singleton<UserDataManager>.Instance.isAnounced);
            }
        }

        [Fact]
        public void AnUnfinishedTutorialShowsAndCanBeSkipped()
        {
            using (Client c = InLobby("guide01", p => { p.GuideId = 2; p.GuideFinish = 0; }))
            {
                c.UntilShown("LobbyManager/menuScrollView/WineBtn/NoviceLeadPop/overBtn");
                Tap(c, "LobbyManager/menuScrollView/WineBtn/NoviceLeadPop/overBtn");
                // Skipping sets the server's GuideId to 0, whereas following a step, in
                // FollowingTheTutorialFinishesItsStep, keeps the id and sets GuideFinish.
                Assert.True(c.Until(() => c.Server.World.Accounts["guide01"].GuideId == 0), "GUIDE_CLEAR reaches the server");
                Assert.DoesNotContain("NoviceLeadPop", c.Run("show"));
                // After the skip the client's guide state goes back to its base value.
                Assert.Equal(GuildeProIdEnum.GUIDE_PRO_ID_BASE, Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum);
            }
        }

        [Fact]
        public void TheTutorialOpensWithItsBattleThenRecruitsAHeroAndLeadsToTheNext()
        {
            // Client.NewUser stops short of the Lobby, so the guide's battle, which runs before
            // the Lobby, can be watched from its start.
            using (Client c = Client.NewUser("guide03", (p, w) => { p.GuideId = 1; p.GuideFinish = 0; }))
            {
                // The guide's first step is its battle: the typed opening, then the dialogue, which a click goes on from.
                c.UntilShown("PopViewManager/LeadTalkPop/panel/story \" 东汉末年，黄巾四起", 20000);
                Assert.Equal(FightingWith.GuideFighting, GlobalModule.Instance.playerFightingWith);
                c.UntilShown("PopViewManager/LeadTalkPop/back/LeftBar/LeftLaber \"黄巾贼寇作乱，随我杀敌！\"");
                c.Click("PopViewManager/LeadTalkPop/Mycollider");
                // The enemy's 双倍奉还 hits the hero whose skill is ready: the battle waits for a click on him, which fires his skill.
                c.UntilShown("PopViewManager/LeadTalkPop/TipBack/Tiphand", 60000);
                // The skill-ready sprite of the first friendly hero must be on before the tap,
                // since the tap is what fires his skill.
                HeroFighting hero = FightingManager.Instance.selfHero[0];
                Assert.True(hero.canSkillSprite.gameObject.activeSelf);
                c.Click("PopViewManager/LeadTalkPop/TipBack/Tiphand");
                c.UntilShown("FightingManager/heroTexManager/selfSkillName \"突击\"", 20000);
                // The battle ends with the closing text, then the Lobby, where the guide goes on; the server keeps the step.
                c.UntilShown("PopViewManager/LeadTalkPop/panel/story \" 黄巾溃散", 20000);
                // Only after the Lobby scene is current can the guide's buttons there be found.
                Assert.True(c.Until(() => LobbyManager.Instance != null && GlobalModule.Instance.currentScene == "Lobby", 30000), "the Lobby loads");
                GameServer.Player me = c.Server.World.Accounts["guide03"];
                Assert.True(c.Until(() => me.GuideId == 2), "GUIDE_FINISH of the battle reaches the server");
                c.UntilShown("LobbyManager/menuScrollView/WineBtn/NoviceLeadPop/laber2 \"点击酒馆\"");
                Tap(c, "LobbyManager/menuScrollView/WineBtn");
                c.UntilShown("PopViewManager/WinePanel/gird/box(Clone)/onceBtn/NoviceLeadPop/laber2 \"抽一次武将\"");
                Tap(c, "PopViewManager/WinePanel/gird/box(Clone)/onceBtn");
                c.UntilShown("LobbyManager/menuScrollView/HeroBtn/NoviceLeadPop/laber2 \"查看武将\"");
                // The server keeps the next guide, not finished, as the client moved on to it.
                Assert.True(c.Until(() => me.GuideId == 3), "GUIDE_FINISH reaches the server");
                // GuideId has moved on to 3 while GuideFinish is still 0: the new step has started
                // but is not yet done.
                Assert.Equal(0, me.GuideFinish);
                Assert.Equal(2, me.Heroes.Count);
            }
        }

        [Fact]
        public void ReachingLevelFiveCompletesItsMainTaskAndTriggersItsGuide()
        {
            // Level 4 with 390 experience means the experience from one building upgrade lifts the
            // account to level 5.
            using (Client c = InLobby("lvup02", p => { p.SetAttr(AttrType.ATTR_LV, 4); p.SetAttr(AttrType.ATTR_EXP, 390); }))
            {
                TownTests.Upgrade(c, "504Floor", "twoBtn/BtnTips1");
                c.UntilShown("LobbyManager/menuScrollView/HeroBtn/NoviceLeadPop/laber2 \"查看武将\"");
                Assert.Equal(5, Attr.GetAttr(AttrType.ATTR_LV));
                Assert.True(c.Until(() => Singleton<UserDataManager>.Instance.mTaskDataManager.mTaskMainDataList[TaskMainTypeEnum.TASK_MAIN_TYPE_USER_LV].IsCanGetReward()), "the main task can be claimed");
                // Reaching the level touches only the level task; the gate task's entry at index 1
                // on the server is still 0.
                Assert.Equal(0, c.Server.World.Accounts["lvup02"].TaskMain[(int)TaskMainTypeEnum.TASK_MAIN_TYPE_GATE_ID][1]);
            }
        }

        [Fact]
        public void AScoreThatCrossesItsTitlesMaximumPromotesTheTitle()
        {
            using (Client c = Client.NewUserInLobby("title01"))
            {
                // A plunder win brings 10 score: 10 lies in 校尉's range (BanneretPro 10-499).
                Singleton<SendPacket>.Instance.PLUNDER_BATTLE_OVER(1, 1);
                c.UntilShown("PopViewManager/BanLvUpPanel/BanneretLv \"校尉\"");
                // The client's and the server's title ids must both be 2 for the promotion to
                // count on both sides.
                Assert.Equal(2, Attr.mBanneretPro.tId);
                Assert.Equal(2, c.Server.World.Accounts["title01"].BanneretProId);
            }
        }

        [Fact]
        public void PauseAndResumeTellTheServer()
        {
            using (Client c = Client.NewUserInLobby("pause01"))
            {
                GameServer.Player me = c.Server.World.Accounts["pause01"];
                // The pause and resume commands return their own word, which shows the client took
                // them.
                Assert.Equal("paused", c.Run("pause"));
                Assert.True(c.Until(() => me.Paused), "USER_PAUSE reaches the server");
                bool synced = false;
                // The or-assignment keeps synced true once any TIME_SYNC arrives, however many
                // other packets follow.
                Action<Opcodes> sync = op => synced |= op == Opcodes.TIME_SYNC;
                // The handler is attached before resuming, so a TIME_SYNC that answers at once is
                // not missed.
                PacketManager.OnReceiveEvent += sync;
                try
                {
                    Assert.Equal("resumed", c.Run("resume"));
                    Assert.True(c.Until(() => !me.Paused && synced), "USER_PAUSE_BACK is answered with the time");
                }
                finally
                {
                    // OnReceiveEvent is reached through the type, so it is static; removing the
                    // handler keeps it from running during later tests.
                    PacketManager.OnReceiveEvent -= sync;
                }
            }
        }

        [Fact]
        public void FollowingTheTutorialFinishesItsStep()
        {
            using (Client c = InLobby("guide02", p => { p.GuideId = 3; p.GuideFinish = 0; }))
            {
                c.UntilShown("LobbyManager/menuScrollView/HeroBtn/NoviceLeadPop");
                Tap(c, "LobbyManager/menuScrollView/HeroBtn");
                // Following the step sets GuideFinish to 1 while GuideId stays at 3, as the next
                // assertion checks.
                Assert.True(c.Until(() => c.Server.World.Accounts["guide02"].GuideFinish == 1), "GUIDE_FINISH reaches the server");
                Assert.Equal(3, c.Server.World.Accounts["guide02"].GuideId);
                Assert.Equal(GuildeProIdEnum.GUIDE_PRO_ID_BASE, Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum);
            }
        }

        [Fact]
        public void BuyingStaminaAddsWhatTheServerGives()
        {
            using (Client c = Client.NewUserInLobby("muscle01"))
            {
                Tap(c, "LobbyManager/addMuscleBtn");
                c.UntilShown("确定花费[FF0000]50元宝[-]购买60体力吗？");
                Tap(c, "PopViewManager/WindowTips/ensureQuitBtn");
                // Buying may lift stamina above the maximum: the account's full 60 plus the 60
                // bought gives 120 against a maximum of 60.
                c.UntilShown("LobbyManager/muscleLabel \"120/60\"");
                Assert.Equal(1, Attr.GetAttr(AttrType.ATTR_MUSCLE_BUY_NUM));
            }
        }

        [Fact]
        public void StaminaPriceRisesWithEachGapOfPurchases()
        {
            // With 0 purchases the price is 50, as in the test above; with 3 it is 100.
            using (Client c = InLobby("muscle02", p => p.SetAttr(AttrType.ATTR_MUSCLE_BUY_NUM, 3)))
            {
                Tap(c, "LobbyManager/addMuscleBtn");
                c.UntilShown("确定花费[FF0000]100元宝[-]购买60体力吗？");
            }
        }

        [Fact]
        public void StaminaWithoutGoldAsksToRecharge()
        {
            // 10 gold is less than the 50 a first purchase costs, so the client offers a recharge
            // instead of sending the purchase.
            using (Client c = InLobby("muscle03", p => p.SetAttr(AttrType.ATTR_GOLD, 10)))
            {
                Tap(c, "LobbyManager/addMuscleBtn");
                c.UntilShown("是否去充值");
            }
        }

        [Fact]
        public void StaminaBelowTheMaximumIsRegained()
        {
            using (Client c = InLobby("muscle04", p => p.SetAttr(AttrType.ATTR_MUSCLE, 10)))
            {
                // The account starts with 10 stamina on the server, yet the label reaches 60/60
                // after login.
                c.UntilShown("LobbyManager/muscleLabel \"60/60\"");
                // The next regain time is compared with the server-synced clock, not with the
                // local one.
                Assert.True(Attr.tMuscleCd > TimeManager.GetEpochSyn(), "the next regain time comes from the server");
            }
        }

        [Fact]
        public void GoldExchangeGivesMeritPoints()
        {
            using (Client c = Client.NewUserInLobby("point01"))
            {
                Tap(c, "LobbyManager/menuScrollView/ExploitBtn");
                c.UntilShown("PopViewManager/GoldPointPanel/getNumLabel \"1100\"");   // GoldExchangePro.GetNum at level 1, the first exchange
                Tap(c, "PopViewManager/GoldPointPanel/useBtn");
                Tap(c, "PopViewManager/GoldPointPanel/ensureGoldPoint/ensureBtn");
                int id = (int)AttrType.ATTR_MERIT_POINT;
                // tBuyNum counts the day's exchanges for this attribute and rises to 1 once the
                // server answers.
                Assert.True(c.Until(() => Singleton<UserDataManager>.Instance.mGoldExchangeDataManager.mGoldExchangeDataDic[id].tBuyNum == 1));
                // The client's merit points must equal the server's after the exchange, and both
                // must be 1100.
                Assert.Equal(c.Server.World.Accounts["point01"].Attr(AttrType.ATTR_MERIT_POINT), Attr.GetAttr(AttrType.ATTR_MERIT_POINT));
                Assert.Equal(1100, Attr.GetAttr(AttrType.ATTR_MERIT_POINT));
            }
        }

        [Fact]
        public void AfterVipZerosThreeExchangesTheNextAsksForAHigherVip()
        {
            int id = (int)AttrType.ATTR_MERIT_POINT;
            // GoldExchangeBought is keyed by the attribute's integer id, the same key the client
            // uses in mGoldExchangeDataDic.
            using (Client c = InLobby("point02", p => p.GoldExchangeBought[id] = 3))
            {
                Tap(c, "LobbyManager/menuScrollView/ExploitBtn");
                // Three bought against three allowed at VIP 0 leaves 0 of 3 for today.
                c.UntilShown("PopViewManager/GoldPointPanel/canUsedTimeLabel \"今日可用0/3\"");
                Tap(c, "PopViewManager/GoldPointPanel/useBtn");
                c.UntilShown("点金次数不足！请提升您的VIP等级");
                // The refused exchange sends nothing, so the server's count stays at 3.
                Assert.Equal(3, c.Server.World.Accounts["point02"].GoldExchangeBought[id]);
            }
        }

        [Fact]
        public void WithEveryExchangeOfTheDayUsedThePanelStillCountsThem()
        {
            int id = (int)AttrType.ATTR_MERIT_POINT;
            using (Client c = InLobby("point03", p => { p.SetAttr(AttrType.ATTR_VIP_LV, 5); p.GoldExchangeBought[id] = 13; }))
            {
                Tap(c, "LobbyManager/menuScrollView/ExploitBtn");
                // At VIP 5 the daily allowance is 13, so 13 bought leaves 0 of 13 and the panel
                // still shows the allowance.
                c.UntilShown("PopViewManager/GoldPointPanel/canUsedTimeLabel \"今日可用0/13\"");
            }
        }

        [Fact]
        public void MissingSilverIsBoughtOnTheSpotWithGold()
        {
            using (Client c = InLobby("quick01", p => p.SetAttr(AttrType.ATTR_SILVER, 0)))
            {
                // The building menu is walked by hand, since the silver prompt only comes up on
                // the confirmation panel.
                Tap(c, "GameSceneManager/504Floor");
                Tap(c, "GameSceneManager/504Floor/Menu/twoBtn/BtnTips1");
                Tap(c, "PopViewManager/EnsureUpgradePop/upgradeBtn");
                c.UntilShown("银两不足 ,是否使用点金手？");
                Tap(c, "PopViewManager/WindowTips/ensureQuitBtn");
                c.UntilShown("PopViewManager/GoldPointPanel/nameLabel \"点金手\"");
                Tap(c, "PopViewManager/GoldPointPanel/useBtn");
                Tap(c, "PopViewManager/GoldPointPanel/ensureGoldPoint/ensureBtn");
                // Silver rises above 0 only once the exchange answer arrives, and it must then
                // match the server's value.
                Assert.True(c.Until(() => Attr.GetAttr(AttrType.ATTR_SILVER) > 0));
                Assert.Equal(c.Server.World.Accounts["quick01"].Attr(AttrType.ATTR_SILVER), Attr.GetAttr(AttrType.ATTR_SILVER));
                Assert.Equal(1, c.Server.World.Accounts["quick01"].Floors[504].Lv);
            }
        }

        [Fact]
        public void HiringABuilderAddsOne()
        {
            using (Client c = Client.NewUserInLobby("worker01"))
            {
                // A new account has 2 builders, shown as 0/2 in the status bar test; one hire
                // makes 3.
                Tap(c, "LobbyManager/addWorkerBtn");
                Tap(c, "PopViewManager/BuyEnsurePanel/buyBtn");
                c.UntilShown("LobbyManager/workerNumLabel \"0/3\"");
                // The server keeps one cooldown slot per builder, so the count of Cds follows the
                // number of builders.
                Assert.Equal(3, c.Server.World.Accounts["worker01"].Cds.Count);
            }
        }
    }
}
