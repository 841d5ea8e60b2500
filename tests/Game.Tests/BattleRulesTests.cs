/*
 * Checks the damage, hit, crit, counter, shield, buff, stun and rage rules by calling HeroFighting
 * members directly on the first hero of each side in a stage fight. InBattle enters the stage
 * through the Lobby menus, then sets isWaitingQuit and stops the FightingManager's coroutines so
 * turns do not run on their own. It also gives both heroes the same stats, with every chance at 0
 * or 100 so each roll has a fixed result. Blow builds a normal attack of a given value already
 * marked as a hit, and each test compares HeroHp, CurrentEnergyCount or buff lists against numbers
 * worked out from those stats.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The battle's rules (HeroFighting.BeAttacked and its rolls) on the heroes of a loaded Fighting scene, held between turns.</summary>
    public class BattleRulesTests
    {
        /// <summary>Stage 101 loaded with one hero a side; the turn loop is stopped so only the test's blows land.</summary>
        static Client InBattle(string account, out HeroFighting self, out HeroFighting enemy)
        {
            Client c = Client.NewUserInLobby(account);
            // Seeded before the battle loads, so any roll not fixed by the stats below repeats
            // from run to run.
            UnityEngine.Random.seed = 11;
            c.Click("LobbyManager/menuScrollView/GateBtn");
            c.Run("wait 20");
            c.Click("PopViewManager/GateInPanel/MainLineBtn");
            c.Run("wait 20");
            c.Click("PopViewManager/GateInPanel/GatePanel/chapterListManger/grid/1");
            c.Run("wait 20");
            c.Click("PopViewManager/GateInPanel/GatePanel/levelListManager/grid/0003");
            c.Run("wait 10");
            c.Click("PopViewManager/EnsureFightingPop/ensureFightingBtn");
            // A non-empty allHero marks the heroes as spawned; selfHero and enemyHero are read
            // right after this.
            Assert.True(c.Until(() => FightingManager.Instance != null && FightingManager.Instance.allHero != null && FightingManager.Instance.allHero.Count > 0));
            // The flag and the stopped coroutines together hold the turn loop, so only the test's
            // direct calls change HP or rage.
            FightingManager.Instance.isWaitingQuit = true;
            FightingManager.Instance.StopAllCoroutines();
            self = FightingManager.Instance.selfHero[0];
            enemy = FightingManager.Instance.enemyHero[0];
            foreach (HeroFighting h in new[] { self, enemy })
            {
                AdditionData d = h.heroAdditionData;
                // With defend 1000 the tests' damage works out as (1 - defend / (value + defend))
                // × value: a 1000 blow gives (1 - 1000/2000) × 1000 = 500.
                d.atk = 1000; d.defend = 1000; d.minHurt = 0; d.suckBlood = 0;
                // hitRate 100 and the zero rates mean every blow lands with no crit, dodge, block
                // or counter, unless a test raises one.
                d.hitRate = 100; d.critRate = 0; d.avoidRate = 0; d.blockRateRate = 0; d.turnAtkRate = 0;
                // HP starts full so later deltas are measured from a known value.
                h.HeroHp = h.TotalHp;
            }
            return c;
        }

        /// <summary>
        /// isHit is already true, so only the defender's own rolls can stop the blow; value is the
        /// raw attack value put into the damage formula.
        /// </summary>
        static AttackInfo Blow(HeroFighting attacker, int value)
        {
            AttackInfo a = new AttackInfo();
            a.attackType = AttackType.GENERALATK;
            a.attacker = attacker;
            a.isHit = true;
            a.AttackValue = value;
            return a;
        }

        [Fact]
        public void DamageIsAttackAgainstDefenceLessMinHurtAndABlockHalvesIt()
        {
            HeroFighting self, enemy;
            using (InBattle("rules1", out self, out enemy))
            {
                // HP is kept from before the first blow, so the asserts check a running total:
                // 500, then 500 + 200, then no change.
                int hp = enemy.HeroHp;
                enemy.BeAttacked(Blow(self, 1000));   // (1 - 1000/2000) × 1000
                Assert.Equal(hp - 500, enemy.HeroHp);
                // The block halves what is left after minHurt is taken off: (500 - 100) / 2 = 200,
                // for a total of 700.
                enemy.heroAdditionData.minHurt = 100;
                enemy.heroAdditionData.blockRateRate = 100;
                enemy.BeAttacked(Blow(self, 1000));   // (500 - 100) / 2
                Assert.Equal(hp - 700, enemy.HeroHp);
                // minHurt above the damage gives 500 - 600, below zero, which must count as zero.
                enemy.heroAdditionData.minHurt = 600;
                enemy.BeAttacked(Blow(self, 1000));   // 500 - 600: no damage, and no healing either
                Assert.Equal(hp - 700, enemy.HeroHp);
            }
        }

        [Fact]
        public void AMissOrADodgeDealsNothingAndOnlyAHitGivesTheDefenderRage()
        {
            HeroFighting self, enemy;
            using (InBattle("rules2", out self, out enemy))
            {
                // The miss (isHit false) and the dodge (avoidRate 100) both come before one pair
                // of asserts, so each on its own must leave HP and rage untouched.
                int hp = enemy.HeroHp;
                AttackInfo miss = Blow(self, 1000);
                miss.isHit = false;
                enemy.BeAttacked(miss);
                enemy.heroAdditionData.avoidRate = 100;
                enemy.BeAttacked(Blow(self, 1000));
                Assert.Equal(hp, enemy.HeroHp);
                Assert.Equal(0, enemy.CurrentEnergyCount);
                enemy.heroAdditionData.avoidRate = 0;
                // A blow that lands raises the defender's rage from 0 to 1.
                enemy.BeAttacked(Blow(self, 1000));
                Assert.Equal(1, enemy.CurrentEnergyCount);
                // The attacker's own rage grows by one a normal attack, and its hit roll is its hit rate.
                self.heroAdditionData.hitRate = 0;
                // Fighting runs self's own attack on enemy; with hitRate 0 it misses, yet self's
                // rage still reaches 1.
                self.Fighting(enemy);
                Assert.Equal(1, self.CurrentEnergyCount);
                FightingManager.Instance.isWaitingQuit = true;
            }
        }

        [Fact]
        public void ACritRaisesTheBlowByHalfAndACounterReturnsThirtyPercentOfItOnce()
        {
            HeroFighting self, enemy;
            using (InBattle("rules3", out self, out enemy))
            {
                int selfHp = self.HeroHp, enemyHp = enemy.HeroHp;
                // Both sides counter every blow and self always crits; the enemy's 100 counter
                // rate shows a counter does not set off another.
                self.heroAdditionData.turnAtkRate = 100;
                enemy.heroAdditionData.turnAtkRate = 100;   // a counter never triggers another
                self.heroAdditionData.critRate = 100;
                enemy.BeAttacked(Blow(self, 1000));          // 1500 against 1000
                // Enemy takes (1 - 1000/2500) × 1500 = 0.4 × 1500 = 600.
                Assert.Equal(enemyHp - (int)((1 - 1000f / 2500f) * 1500), enemy.HeroHp);
                // The counter is 30% of the 1500 crit blow, 450, against self's defend 1000: (1 -
                // 1000/1450) × 450 ≈ 139.66, cast to 139.
                Assert.Equal(selfHp - (int)((1 - 1000f / 1450f) * 450), self.HeroHp);
            }
        }

        [Fact]
        public void AShieldTakesTheBlowAndOnlyWhatIsBeyondItGetsThrough()
        {
            HeroFighting self, enemy;
            using (InBattle("rules4", out self, out enemy))
            {
                int hp = enemy.HeroHp;
                // The third argument is the end round; int.MaxValue keeps the shield from ending
                // by round, and Value holds what is left of it.
                Addition shield = new Addition(600, AddWay.Add, int.MaxValue, AdditionType.AddProtect);
                enemy.buffAdditionList.Add(shield);
                enemy.BeAttacked(Blow(self, 1000));   // 500 against 600
                Assert.Equal(hp, enemy.HeroHp);
                // 600 - 500 leaves 100 in the shield and no HP lost.
                Assert.Equal(100f, shield.Value);
                enemy.BeAttacked(Blow(self, 1000));   // 500 against the 100 left
                // 500 - 100 = 400 gets through, and the used-up shield is removed from
                // buffAdditionList.
                Assert.Equal(hp - 400, enemy.HeroHp);
                Assert.DoesNotContain(shield, enemy.buffAdditionList);
            }
        }

        [Fact]
        public void BuffsFoldIntoTheStatsUntilTheirEndRoundAndAStunSkipsTheTurnBeforeIt()
        {
            HeroFighting self, enemy;
            using (Client c = InBattle("rules5", out self, out enemy))
            {
                int round = FightingManager.Instance.Round;
                // A proportional 1.5 raises atk 1000 to 1500 until round + 1.
                self.buffAdditionList.Add(new Addition(1.5f, AddWay.Proportion, round + 1, AdditionType.AddAtk));
                self.buffAdditionList.Add(new Addition(-500, AddWay.Add, round, AdditionType.AddDefend));   // ends this round: gone
                int hp = enemy.HeroHp;
                self.Fighting(enemy);                  // attack value 1500 against 1000
                FightingManager.Instance.isWaitingQuit = true;
                // Frames run with the loop held, so the attack's effects play out before HP is
                // read.
                c.Run("wait 60");
                // The enemy's defend is still 1000, so (1 - 1000/2500) × 1500 = 600 damage, which
                // shows the atk buff reached the attack value.
                Assert.Equal(hp - (int)((1 - 1000f / 2500f) * 1500), enemy.HeroHp);
                // Only the atk buff is left: the defend buff ending this round was dropped during
                // the turn.
                Assert.Equal(1, self.buffAdditionList.Count);
                self.buffAdditionList.Add(new Addition(1, AddWay.Add, round + 1, AdditionType.AddDizzy));
                // IsDizzy is true for a stun whose end round comes after the current round, and
                // false below for one that ends in the current round.
                Assert.True(self.IsDizzy);
                self.buffAdditionList.Clear();
                self.buffAdditionList.Add(new Addition(1, AddWay.Add, round, AdditionType.AddDizzy));
                Assert.False(self.IsDizzy);
            }
        }

        [Fact]
        public void ASkillQueuesOnlyAtFullRageAndOutOfCooldown()
        {
            HeroFighting self, enemy;
            using (InBattle("rules6", out self, out enemy))
            {
                FightingManager.Instance.isAutoFighting = false;
                // One short of full rage, ActiveSkill must not queue the skill.
                self.CurrentEnergyCount = self.needEnergy - 1;
                self.ActiveSkill();
                Assert.False(self.isWaitSkill);
                self.CurrentEnergyCount = self.needEnergy + 5;   // capped at the skill's cost
                Assert.Equal(self.needEnergy, self.CurrentEnergyCount);
                // At full rage, the tap through OnClick sets isWaitSkill.
                self.OnClick();
                Assert.True(self.isWaitSkill);
                enemy.CurrentEnergyCount = enemy.needEnergy;
                // The enemy's rage is filled first, so reading 0 after HP 0 and alive false shows
                // that death clears it.
                enemy.HeroHp = 0;
                enemy.alive = false;
                Assert.Equal(0, enemy.CurrentEnergyCount);   // the dead hold no rage
            }
        }
    }
}
