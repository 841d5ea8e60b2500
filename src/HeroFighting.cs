/*
 * Runs one combatant on a three-by-three battle grid. It holds the combatant's health and rage,
 * and resolves normal attacks against another HeroFighting with hit, dodge, crit, block, counter
 * and shield rules. A skill runs in two phases. SkillEffectApply turns each effect of the skill
 * into pending entries in fightTargetInfoList; when the effect animation lands,
 * BeginSkillTakeEffect applies those entries to each target's BeAttacked, BeAddHp or BeAddBuff.
 * Buffs are Addition entries in buffAdditionList that expire when their EndRound equals the
 * current round, and every stat read folds them over the base values. Init must run first, because
 * it subscribes to round events, picks the ally and enemy lists and reads the skill tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
public class HeroFighting : MonoBehaviour
{
    public UISprite backSprite;
    public UISprite corpSprite;
    public UISprite portraitSprite;
    public GameObject skillWaitSprite;
    public UISprite canSkillSprite;

    public UISprite attackState;
    public UITweener fightingSprite;
    public UITweener beAttackedSprite;
    public UITweener costHpLabelTween;
    public UIProgressBar hpBar;
    public UIProgressBar energyBar;
    public UISprite CDSprite;
    public UILabel nameLabel;
    /// <summary>
    /// Set by the HeroHp setter and cleared by Update once the health bar has slid to its target.
    /// isAddHp decides which way the bar slides.
    /// </summary>
    bool updateHpBar = false;
    /// <summary>
    /// Does the same for the rage bar: the CurrentEnergyCount setter sets it, and Update clears it
    /// when tmpEnergyValue reaches the target ratio.
    /// </summary>
    bool updateEnergyBar = false;
    bool isAddHp = false;
    bool isAddEnergy = false;
    /// <summary>
    /// Rage ratio shown on screen, from 0 to 1. Update moves it toward currentEnergyCount /
    /// needEnergy at 0.6 per second, so the bar glides instead of jumping.
    /// </summary>
    float tmpEnergyValue = 0;
    /// <summary>
    /// Maximum health, computed once in Init. It is the upper bound for the HeroHp clamp and the
    /// base for revive and shield amounts.
    /// </summary>
    int totalHp = 0;
    /// <summary>
    /// Becomes true when the hero makes a normal attack or casts a skill, and is reset by
    /// ChangeState at the start of every round.
    /// </summary>
    public bool isPassed = false;

    public int TotalHp
    {

        get { return totalHp; }
    }

    /// <summary>
    /// Turn order value: the base atkSort plus the Value of every AddOrderSort entry, cast to int.
    /// For example, atkSort 50 with entries of 10 and -5 gives 55. The list is read as it stands;
    /// expired entries are pruned by GetAllAdditionValue, IsSkillTurnAtk and ChangeState.
    /// </summary>
    public int SortOrder
    {
        get
        {
            //buff排序加成
            List<Addition> sortAddList = buffAdditionList.FindAll(o => o.additionType == AdditionType.AddOrderSort);
            int value = heroAdditionData.atkSort;
            foreach (Addition addition in sortAddList)
            {
                value += (int)addition.Value;
            }
            return value;
        }
    }

    /// <summary>
    /// Only the first AddDizzy entry in the list is checked. It counts while its EndRound is later
    /// than the current round, so a stun with EndRound 5 holds through round 4.
    /// </summary>
    public bool IsDizzy
    {
        get
        {
            Addition addition = buffAdditionList.Find(o => o.additionType == AdditionType.AddDizzy);
            return addition != null && addition.EndRound > FightingManager.Instance.Round;
        }
    }

    int heroHp = 0;
    /// <summary>
    /// The getter never reports below zero, and the setter clamps to 0..TotalHp, so healing past
    /// full is capped. Every write flags the bar for animation in Update. Init writes the field
    /// directly, so the bar does not animate at the start.
    /// </summary>
    public int HeroHp
    {
        get { return heroHp < 0 ? 0 : heroHp; }
        set
        {
            heroHp = Mathf.Clamp(value, 0, TotalHp);
            updateHpBar = true;
        }
    }

    /// <summary>
    /// 战斗结束时把为复活英雄回到战斗前的状态
    /// </summary>
    List<ReviveInfo> reviveInfoList;
    /// <summary>
    /// One revive source, built by GetReviveInfo from the gems socketed in the seat's equipment;
    /// the list is built once in Init. CostBlood rolls reviveRate as a percent chance out of 100
    /// when health reaches zero. The three percent fields are filled but not read in this class.
    /// </summary>
    public class ReviveInfo
    {
        public int reviveRate;
        public GemTypeEnum gemType;

        public float hpPercent;
        public float atkPercent;
        public float defendPercent;
    }

    /// <summary>
    /// Active buffs and debuffs on this hero. Entries are dropped when their EndRound equals the
    /// current round, and the leader's state icon grid is rebuilt from this list after each change.
    /// </summary>
    public List<Addition> buffAdditionList;
    /// <summary>
    /// Grid seat from 1 to 9. Init derives x, the group of three the seat falls in, and y, its
    /// place inside that group.
    /// </summary>
    public int seatId;
    public int x;
    public int y;
    public HeroData heroData;
    public TroopSeatData troopSeatData;
    /// <summary>
    /// Assigned to TweenerEnd in Start.
    /// </summary>
    public FightingEventHandler tweenerEnd;
    /// <summary>
    /// 是否可以发动技能
    /// </summary>
    public bool isWaitSkill = false;

    /// <summary>
    /// Backing field for rage. Init resets it directly, so the setter's sound and bar logic does
    /// not run at the start of a battle.
    /// </summary>
    int currentEnergyCount = 0;
    /// <summary>
    /// 当前怒气
    /// </summary>
    public int CurrentEnergyCount
    {
        // Rage is reported as zero for a dead hero, and the stored value is zeroed too.
        get
        {
            if (!alive)
            {
                currentEnergyCount = 0;
            }
            return currentEnergyCount;
        }
        // Records whether rage rose so Update animates the right way, then clamps to
        // 0..needEnergy. It plays the full-rage sound for the Self side when the cap is reached
        // and refreshes the leader's bar and the skill icons. With needEnergy 0, every write
        // clamps to 0.
        set
        {
            isAddEnergy = value > currentEnergyCount;
            currentEnergyCount = Mathf.Clamp(value, 0, needEnergy);
            if (heroCamps == Camps.Self && (currentEnergyCount == needEnergy))
            {
                AudioManager.Instance.PlayAudio((int)AudioClipEnum.AUDIO_ENERGYFULL);
            }
            updateEnergyBar = true;
            rankerLeader.ShowProcessBar();
            if (!alive)
            {
                currentEnergyCount = 0;
            }
            if (energyBar != null)
            {
                energyBar.ForceUpdate();
                SetSkillState();
            }    
        }
    }

    /// <summary>
    /// 是可发动此此！！！！！攻击
    /// </summary>
    public bool isSkillLink = false;

    /// <summary>
    /// 此武将基础加成
    /// </summary>
    public AdditionData heroAdditionData;

    /// <summary>
    /// Rage needed to cast, copied from skillPro.tCostEnergy in Init. It is 0 when the hero has no
    /// skill, and SetSkillState never shows the ready icon at 0.
    /// </summary>
    public int needEnergy = 0;

    /// <summary>
    /// The hero's main skill, or null when it has none. Casting, queuing and icon code check it
    /// before use.
    /// </summary>
    public SkillPro skillPro;

    /// <summary>
    /// 武将显示
    /// </summary>
    public RankerLeader rankerLeader;

    /// <summary>
    /// Public entry point; it must run once before the hero acts. It maps the seat to grid
    /// coordinates, stores the seat data that GetReviveInfo later reads, then runs the hero-level
    /// Init.
    /// </summary>
    public void Init(TroopSeatData troopSeatData, Camps camps)
    {
        isPassed = false;
        // Created first because the private Init below may add the immunity penalty to it.
        buffAdditionList = new List<Addition>();
        seatId = troopSeatData.tSeatId;
        // With seatId 1..9: seat 1 gives (1,1), seat 5 gives x = 4/3+1 = 2 and y = 5-3 = 2, and
        // seat 9 gives (3,3). Row and column skills match heroes by these values.
        x = (seatId - 1) / 3 + 1;
        y = seatId - (x - 1) * 3;
        this.troopSeatData = troopSeatData;
        Init(troopSeatData.mHeroData, camps);
        // Default callbacks for the effect animations: skillAttack fires when effects land and
        // applies the pending entries, and skillEndAction fires when the animation ends and
        // returns the turn.
        skillAttack = BeginSkillTakeEffect;
        skillEndAction = SkillOver;
        // Each call of Init adds another subscription here and to newRoundStart and energyChange,
        // since they use +=.
        FightingManager.Instance.attackerChange += RefreshCD;
    }

    /// <summary>
    /// Follow-up skills keyed from 1 upward. SkillLinkInit walks keys 1, 2, ... and stops at the
    /// first missing key or failed roll.
    /// </summary>
    Dictionary<int, HeroSkillData> heroSkillDataList;
    /// <summary>
    /// Copies of the two sides taken in Init. Dead heroes stay in them and are filtered by alive at
    /// each use.
    /// </summary>
    List<HeroFighting> enemyList;
    List<HeroFighting> selfList;

    /// <summary>
    /// 技能向下一个技能释放对象
    /// </summary>
    public List<SkillPro> heroSkillLinkList = new List<SkillPro>();

    /// <summary>
    /// Pending effects of the skill being resolved. The First handlers add targets, the Second
    /// handlers read and extend earlier entries, and SkillEffectAdd or SkillShenYongTuJiEffect
    /// apply and clear them.
    /// </summary>
    List<FightTargetInfo> fightTargetInfoList = new List<FightTargetInfo>();
    /// <summary>
    /// Index in heroSkillLinkList of the next chained skill. Index 0 is the main skill, so a chain
    /// starts at 1.
    /// </summary>
    public int skillLinkIndex = 1;
    private void Init(HeroData heroData, Camps camps)
    {
        this.heroData = heroData;
        heroAdditionData = heroData.totalAdditionData;
        // Immunity to harmful skill effects costs attack: the hero gets a permanent multiplier of
        // 1 - skillImmunityBadEffect. Its end round is int.MaxValue, so it never equals the
        // current round and is never pruned. For example, 0.25 immunity gives atk × 0.75.
        if (heroAdditionData.skillImmunityBadEffect > 0)
        {
            Addition skillImmunityBadEvil = new Addition(1.0f - heroAdditionData.skillImmunityBadEffect, AddWay.Proportion, int.MaxValue, AdditionType.AddAtk);
            buffAdditionList.Add(skillImmunityBadEvil);
            Debuger.Log("免疫所有有害技能，自身攻击力降低：" + heroAdditionData.skillImmunityBadEffect);
        }
        heroCamps = camps;
        // A ready round one before the current round makes the skill usable at once, because
        // ActiveSkill requires skillCanUseRound < Round.
        skillCanUseRound = FightingManager.Instance.Round - 1;
        //技能因为以次加成
        fightTargetInfoList = new List<FightTargetInfo>();
        heroSkillLinkList = new List<SkillPro>();
        // ChangeState runs at every new round to clear the acted marker and expire buffs.
        FightingManager.Instance.newRoundStart += ChangeState;
        // Each side listens to its own team's energyChange and takes its leader from its own
        // ranker table. The enemy and self lists are mirrored, so targeting always means "the
        // other side".
        if (camps == Camps.Self)
        {
            FightingManager.Instance.selfInfo.energyChange += SetSkillState;
            rankerLeader = FightingManager.Instance.selfInit.rankers[seatId];
            enemyList = new List<HeroFighting>(FightingManager.Instance.enemyHero);
            selfList = new List<HeroFighting>(FightingManager.Instance.selfHero);
        }
        else
        {
            FightingManager.Instance.enemyInfo.energyChange += SetSkillState;
            rankerLeader = FightingManager.Instance.enemyInit.rankers[seatId];
            enemyList = new List<HeroFighting>(FightingManager.Instance.selfHero);
            selfList = new List<HeroFighting>(FightingManager.Instance.enemyHero);
        }
        alive = true;
        isWaitSkill = false;
        skillWaitSprite.gameObject.SetActive(false);

        backSprite.spriteName = heroData.heroPro.tColorTypeImg;
        KitBagAtlasManager.Instance.SetSprite(portraitSprite, heroData.heroPro.tImgName.Trim());
        corpSprite.spriteName = heroData.RankerTypeName;
        if (nameLabel != null)
        {
            nameLabel.text = heroData.heroPro.tName.Trim();
        }
        heroId = heroData.heroPro.tId;
        if (hpBar != null)
        {
            hpBar.gameObject.SetActive(true);
        }
        if (energyBar != null)
        {
            energyBar.value = 0;
        }
        // In Plunder and Arena fights, max health is scaled by the FIGHTING_HPMULTIPLE table value
        // and truncated. For example, 1000 hp with a multiple of 3 gives 3000. In other modes the
        // base hp is used as is.
        totalHp = ((GlobalModule.Instance.playerFightingWith == FightingWith.Plunder) || GlobalModule.Instance.playerFightingWith == FightingWith.Arena)?((int)(heroData.totalAdditionData.hp * Singleton<UserDataManager>.Instance.downLoadDataManager.mFightingValuePowerDic[FightingValuePowerEnum.FIGHTING_HPMULTIPLE].tValue)) : heroData.totalAdditionData.hp;
        // Written to the field directly, so the health bar does not animate at the start of the
        // battle.
        heroHp = totalHp;
        Debuger.Log(heroCamps + heroData.GetName() + heroData.totalAdditionData.ToString());
        reviveInfoList = GetReviveInfo();

        // Without a main skill, the ready icon is hidden here and needEnergy becomes 0 below,
        // which keeps the skill icons off for the whole battle.
        skillPro = heroData.GetSkillPro();
        if (skillPro == null)
        {
            canSkillSprite.gameObject.SetActive(false);
        }
        heroSkillDataList = heroData.mHeroSkillDataManager.mHeroSkillDataList;
        skillLinkIndex = 1;
        SetSkillState();
        if (skillPro == null)
        {
            needEnergy = 0;
        }
        else
        {
            needEnergy = skillPro.tCostEnergy;
        }
        // Reset through the field, which skips the setter's sound, ranker bar refresh and icon
        // update; the bars are zeroed by hand below.
        currentEnergyCount = 0;
        rankerLeader.stateIconGrid.Init(buffAdditionList);
        rankerLeader.energyBar.value = 0;
        rankerLeader.energyBar.ForceUpdate();
        tmpEnergyValue = 0;
    }

    /// <summary>
    /// Copied from heroPro.tId in Init and exposed through HeroId.
    /// </summary>
    private int heroId;
    public int HeroId
    {
        get { return heroId; }
    }

    /// <summary>
    /// 最后攻击
    /// </summary>
    private int FinalAtk
    {
        // Base atk folded through all live AddAtk entries by GetAllAdditionValue. For example, atk
        // 1000 with a ×1.5 buff gives 1500. Each read also prunes entries that end this round.
        get
        {
            int value = GetAllAdditionValue(heroAdditionData.atk, AdditionType.AddAtk);
            return value;
        }
    }

    /// <summary>
    /// 最后防御
    /// </summary>
    private int FinalDefend
    {
        // Base defend folded through live AddDefend entries in the same way. BeAttacked uses it in
        // the damage formula, and it prunes expired entries on every read.
        get
        {
            int value = GetAllAdditionValue(heroAdditionData.defend, AdditionType.AddDefend);
            return value;
        }
    }

    /// <summary>
    /// 攻击
    /// </summary>
    public void Fighting(HeroFighting target)
    {
        // Normal attack flow: the hit roll and attack value are fixed now, and damage lands later
        // from FightingApply after the animation delay. The target is remembered for moves that
        // read fightingTarget.
        fightingTarget = target;
        attackState.gameObject.SetActive(true);
        isPassed = true;

        AttackInfo attackInfo = new AttackInfo();
        attackInfo.attackType = AttackType.GENERALATK;
        attackInfo.attacker = this;
        // Hit chance is hitRate plus AddHitRate entries, rolled as a percent by GetRageValue. A
        // miss still reaches the target's BeAttacked, which shows the miss label.
        attackInfo.isHit = IsHit();
        attackInfo.AttackValue = FinalAtk;
        StartCoroutine(FightingApply(target, attackInfo));

        // One rage per normal attack, up to needEnergy. The setter also refreshes the icons.
        if (CurrentEnergyCount < needEnergy)
        {
            CurrentEnergyCount++;
        }

        //自主战斗打开时，
        if (heroCamps == Camps.Enemy || FightingManager.Instance.isAutoFighting)
        {
            ActiveSkill();
        }

        // The sound depends on troop type and on the attack's crit flag as it stands now, because
        // crit is rolled later inside BeAttacked. Troop types not listed keep AUDIO_BASE.
        AudioClipEnum audioId = AudioClipEnum.AUDIO_BASE;
        switch (heroData.mRankerPro.tRankerType)
        {
            case RankerTypeEnum.RANKER_TYPE_BOWS:
                {
                    audioId = attackInfo.isCrit ? AudioClipEnum.AUDIO_BOW_S_ATK : AudioClipEnum.AUDIO_BOW_N_ATK;
                }
                break;
            case RankerTypeEnum.RANKER_TYPE_GUN:
                {
                    audioId = attackInfo.isCrit ? AudioClipEnum.AUDIO_GUN_SS_ATK : AudioClipEnum.AUDIO_GUN_N_ATK;
                }
                break;
            case RankerTypeEnum.RANKER_TYPE_HORSE:
                {
                    audioId = attackInfo.isCrit ? AudioClipEnum.AUDIO_PIKE_S_ATK : AudioClipEnum.AUDIO_PIKE_N_ATK;
                }
                break;
        }
 
        AudioManager.Instance.AtkSound(audioId);
    }

    IEnumerator FightingApply(HeroFighting target, AttackInfo attackInfo)
    {
        // Bow troops wait for the move time plus the strike time, while other troops wait half the
        // strike time, so the damage lines up with the animation driven by the caller.
        if (heroData.mRankerPro.tRankerType == RankerTypeEnum.RANKER_TYPE_BOWS)
        {
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME) + FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME));
        }
        else
        {
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME) * 1.0f / 2);
        }
        // Life steal is FinalAtk × suckBlood, truncated, and it heals before the target is hit.
        // For example, 800 × 0.1 heals 80. A zero or negative rate does nothing.
        int suckBlood = (int)(FinalAtk * heroAdditionData.suckBlood);
        if (suckBlood > 0)
        {
            BeAddHp(suckBlood, false);
        }
        // All hit, dodge, counter and damage rules live in the target's BeAttacked.
        target.BeAttacked(attackInfo);
    }

    /// <summary>
    /// Latest target of a normal attack or skill. SkillFubingFighting moves the caster toward it.
    /// </summary>
    HeroFighting fightingTarget;
    /// <summary>
    /// Round in which the skill becomes free. ActiveSkill needs it below the current round, while
    /// SetSkillState shows the cooldown icon only while it is above.
    /// </summary>
    int skillCanUseRound;

    /// <summary>
    /// 主动攻击
    /// </summary>
    public void FightingWithSkill(HeroFighting target)
    {
        // Casting sets the cooldown to Round + tUseCd, drains all rage and clears the queued flag
        // and icons. For example, a cooldown of 2 cast in round 3 gives a ready round of 5, and
        // ActiveSkill accepts again from round 6.
        AudioManager.Instance.HeroSpeak(heroData.heroPro);
        isPassed = true;
        skillCanUseRound = FightingManager.Instance.Round + skillPro.tUseCd;

        fightingTarget = target;
        attackState.gameObject.SetActive(true);
        // Rage goes to zero through the setter, and the energy bar is snapped as well, so no slide
        // animation runs from full to empty.
        CurrentEnergyCount = 0;
        if (energyBar != null)
        {
            energyBar.value = 0;
        }
        CDSprite.gameObject.SetActive(true);
        skillWaitSprite.gameObject.SetActive(false);
        isWaitSkill = false;
        rankerLeader.skillReady.gameObject.SetActive(false);
        SetSkillState();
        AttackInfo attackInfo = new AttackInfo();
        attackInfo.attackType = AttackType.SKILLATK;
        attackInfo.attacker = this;
        attackInfo.isHit = true;

        // The main skill starts only when no chain is already running. SkillLinkInit may set
        // isSkillLink, which makes the effect animations end in SkillLinkStart instead of
        // SkillOver.
        if (!isSkillLink)
        {
            //计算技能连击
            SkillLinkInit();
            StartCoroutine(SkillEffectApply(target, skillPro, attackInfo));
        }
    }
    /// <summary>
    /// 连击
    /// </summary>
    private void SkillLinkFighting()
    {
        // Runs the next chained skill against a fresh target from FightingManager.GetTarget. The
        // post-increment means BeginSkillTakeEffect, which reads heroSkillLinkList[skillLinkIndex
        // - 1], resolves this same skill.
        AttackInfo attackInfo = new AttackInfo();
        attackInfo.attackType = AttackType.SKILLATK;
        attackInfo.attacker = this;
        attackInfo.isHit = true;
        SkillPro tmpSkillPro = heroSkillLinkList[skillLinkIndex++];

        HeroFighting tmpTarget = FightingManager.Instance.GetTarget(this);
        StartCoroutine(SkillEffectApply(tmpTarget, tmpSkillPro, attackInfo));
    }

    IEnumerator SkillLinkWaitShow()
    {
        // Pause between chain steps. After the wait, a decided battle stops every coroutine on
        // this hero. A dead caster or a finished chain clears the chain state and returns the turn
        // to FightingManager. Otherwise the chain banner is shown with SkillLinkFighting as its
        // callback.
        FightingManager.Instance.heroTexManager.HideSkill();
        yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_COMEOUT_WAITTIME) * 2);
        if (FightingManager.Instance.WinOrLose())
        {
            StopAllCoroutines();
            yield break;
        }
        if (!this.alive || skillLinkIndex >= heroSkillLinkList.Count)
        {
            isSkillLink = false;
            heroSkillLinkList.Clear();
            FightingManager.Instance.BeginFighting();
        }
        else
        {
            AudioManager.Instance.HeroSpeak(heroData.heroPro);
            FightingManager.Instance.skillLinkShowManger.gameObject.SetActive(true);
            FightingManager.Instance.skillLinkShowManger.Init(heroData.GetName().Trim(), heroData.GetImg().Trim(), skillLinkIndex, heroSkillLinkList, heroCamps == Camps.Self, SkillLinkFighting);
        }
    }
    /// <summary>
    /// 技能连击开始
    /// </summary>
    private void SkillLinkStart()
    {
        // End callback used while a chain runs; it starts the pause before the next chained skill.
        StartCoroutine(SkillLinkWaitShow());
    }
    /// <summary>
    /// First phase of every skill. Effects with tIsIf false go to the First handlers, which choose
    /// targets. tIsIf true goes to the Second handlers, which mostly adjust or copy entries that
    /// earlier effects added, so effect order in the skill data decides the result. The entries are
    /// then sorted, the caster and target portraits and the skill name are shown, and the effect
    /// animation is started with the callbacks that apply the entries and end the skill.
    /// </summary>
    private IEnumerator SkillEffectApply(HeroFighting target, SkillPro mSkillPro, AttackInfo attackInfo)
    {
        Debuger.Log("SkillEffectApply" + target.heroData.GetName() + Time.time);
        // The round is captured once so every buff made by this skill gets the same base for its
        // EndRound.
        int currentRound = FightingManager.Instance.Round;
        //攻击到目标服
        fightingTarget = target;
        //技能应用
        foreach (SkillEffectPro mSkillEffectPro in mSkillPro.skillEffectList)
        {
            switch (mSkillEffectPro.tEffectType)
            {
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_ATK:
                    {
                        if (!mSkillEffectPro.tIsIf)
                        {
                            SkillAddAtkInFirst(target, mSkillEffectPro, mSkillPro, attackInfo, currentRound);
                        }
                        else
                        {
                            SkillAddAtkInSecond(target, mSkillEffectPro, mSkillPro, attackInfo, currentRound);
                        }
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_HP:
                    {
                        if (!mSkillEffectPro.tIsIf)       
                        {
                            AddHpInFirst(mSkillEffectPro, mSkillPro, attackInfo);
                        }
                        else
                        {
                            AddHpSecond(mSkillEffectPro, mSkillPro, attackInfo);
                        }
                        
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_DEFENED:
                    {

                        if (!mSkillEffectPro.tIsIf)
                        {
                            AddDefendFirst(mSkillEffectPro, mSkillPro, attackInfo, currentRound);
                        }
                        else
                        {
                            AddDefendSecond(mSkillEffectPro, mSkillPro, attackInfo, currentRound);
                        }
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_DIZZY:
                    {
                        if (!mSkillEffectPro.tIsIf)
                        {
                            SkillDizzyFirst(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                        else
                        {
                            SkillDizzySecond(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_CLEAR_GOOD_BUFF:
                    {
                        if (mSkillEffectPro.tIsIf)
                        {
                            ClearGoodBuffSecond(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                        else
                        {
                            ClearGoodBuffFirst();
                        }
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_CLEAR_CD:
                    {
                        if (!mSkillEffectPro.tIsIf)
                        {
                            ClearCDFirst();
                        }
                        else
                        {
                            ClearCDSecond(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                    }
                    break;
                // Only the conditional form adds entries for this effect type.
                case SkillEffectTypeEnum.SKILL_EFFECT_SUB_ATK:
                    {
                        if (mSkillEffectPro.tIsIf)
                        {
                            SkillSubAtkSecond(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                    }
                    break;
                // Handled the same whatever tIsIf says; tIsNeedJudge is checked inside the
                // handler.
                case SkillEffectTypeEnum.SKILL_EFFECT_DEFFEND_SKILL:
                    {
                        SkillDeffendSkill(mSkillEffectPro, mSkillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_CLEAR_HARMFUL_BUFF:
                    {
                        if (mSkillEffectPro.tIsIf)
                        {
                            SkillClearHarmfulBuffSecond(mSkillEffectPro, mSkillPro, currentRound);
                        }
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_SKILL_CRIT:
                    {
                        if (mSkillEffectPro.tIsIf)
                        {
                            SkillAddSkillCritRateSecond(mSkillEffectPro, mSkillPro, currentRound);
                        }
                        else
                        {
                            SkillAddSkillCritRateFirst(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_SKILL_LINK:
                    {
                        if (!mSkillEffectPro.tIsIf)
                        {
                            SkillAddSkillLinkRateFirst(mSkillEffectPro, mSkillPro, currentRound);
                        }
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_AVOID:
                    {
                        if (!mSkillEffectPro.tIsIf)
                        {
                            SkillAddAvoidFirst(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                        else
                        {
                            SkillAddAvoidSecond(mSkillEffectPro, mSkillPro, currentRound);
                        }
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_CRIT:
                    {
                        if (!mSkillEffectPro.tIsIf)
                        {
                            SkillAddCritFirst(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                        else
                        {
                            SkillAddCritSecond(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_ORDER:
                    {
                        if (!mSkillEffectPro.tIsIf)
                        {
                            SkillAddOrderFirst(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                        else
                        {
                            SkillAddOrderSecond(mSkillEffectPro, mSkillPro, currentRound);
                        }
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_BLOCK:
                    {
                        if (!mSkillEffectPro.tIsIf)
                        {
                            SkillAddBlockFirst(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                        else
                        {
                            SkillAddBlockSecond(mSkillEffectPro, mSkillPro, currentRound);
                        }
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_TURN_ATK:
                    {
                        if (!mSkillEffectPro.tIsIf)
                        {
                            SkillAddTurnAtkFirst(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                        else
                        {
                            SkillAddTurnAtkSecond(mSkillEffectPro, mSkillPro, currentRound);
                        }
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_SLIENCE:
                    {
                        if (!mSkillEffectPro.tIsIf)
                        {
                            SkillSlienceFirst(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                        else
                        {
                            SkillSlienceSecond(mSkillEffectPro, mSkillPro, currentRound);
                        }
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_COST_ENERGY:
                    {
                        if (mSkillEffectPro.tIsIf)
                        {
                            SkillCostEnergySecond(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                        else
                        {
                            SkillCostEnergyFirst(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_COST_DEFEND:
                    {
                        if (mSkillEffectPro.tIsIf)
                        {
                            SkillCostDefendSecound(mSkillEffectPro, mSkillPro, currentRound);
                        }
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_SUCK_BLOOD:
                    {
                        if (!mSkillEffectPro.tIsIf)
                        {
                            SuckBloodFirst(mSkillEffectPro, mSkillPro, attackInfo);
                        }
                        else
                        {
                            SuckBloodSecond(mSkillEffectPro, mSkillPro, attackInfo);
                        }
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_HIT_RATE:
                    {
                        if (!mSkillEffectPro.tIsIf)
                        {
                            SkillAddHitRateFirst(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                        else
                        {
                            SkillAddHitRateSecond(target, mSkillEffectPro, mSkillPro, currentRound);
                        }
                    }
                    break;
                // These two handlers receive the main skillPro rather than mSkillPro, and neither
                // reads that argument.
                case SkillEffectTypeEnum.SKILL_EFFECT_DEFINE_NORMAL_ATK:
                    {
                        SkillDeffendNormaAtk(mSkillEffectPro, skillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_PROTECT:
                    {
                        SkillAddProtectFirst(mSkillEffectPro, skillPro, currentRound);
                    }
                    break;
                // Only the unconditional form adds the self-damage entry.
                case SkillEffectTypeEnum.SKILL_EFFECT_COSTBLOOD:
                    {
                        if (!mSkillEffectPro.tIsIf)
                        {
                            SkillCostHpFirst(target, mSkillEffectPro, skillPro, attackInfo, currentRound);
                        }
                    }
                    break;
                // Unknown effect types are logged and skipped, so the rest of the skill still
                // resolves.
                default:
                    Debuger.LogError("undefined effectTypeEnum" + mSkillEffectPro.tEffectType);
                    break;
            }
        }



        // Entries are ordered by effect type, highest enum value first, and SkillEffectAdd applies
        // them in that order. List.Sort is not stable, so entries of equal type may change places.
        fightTargetInfoList.Sort((a, b) => b.effectTypeEnum.CompareTo(a.effectTypeEnum));
        //这个地方是为了显示技能作用
        switch ((SkillEnum)mSkillPro.tId)
        {
            case SkillEnum.SKILL_QUAN_JUN_QIANG_HUA://全军枪术-~
            case SkillEnum.SKILL_QUAN_JUN_FANG_YU:
            case SkillEnum.SKILL_QUAN_JUN_SHAN_BI://全军闪避
            case SkillEnum.SKILL_QUAN_JUN_BAO_JI:
            case SkillEnum.SKILL_BING_GUI_SHEN_SU:
            case SkillEnum.SKILL_QUAN_JUN_GE_DANG://全军格挡
            case SkillEnum.SKILL_LAO_DANG_YI_ZHUANG:
            case SkillEnum.SKILL_JIN_ZHONG_ZHAO:
            case SkillEnum.SKILL_JIAN_REN_LUAN_WU:
            case SkillEnum.SKILL_SHENG_LIAO_1:
            case SkillEnum.SKILL_HUI_CHUN_SHU_1:
            case SkillEnum.SKILL_JIN_JI_ZHI_LIAO:
            case SkillEnum.SKILL_HUANG_TING_MI_SHU:
            case SkillEnum.SKILL_LIAN_HUAN_JI://连环击
            case SkillEnum.SKILL_QUN_TI_ZHI_LIAO:
            case SkillEnum.SKILL_TIAN_SHI_JIANG_LIN:
            case SkillEnum.SKILL_QUN_LIAO_LUAN_WU_1:
            case SkillEnum.SKILL_ZHI_LIAO:
            case SkillEnum.SKILL_HUI_CHUN_SHU:
            case SkillEnum.SKILL_SHENG_LIAO:
            case SkillEnum.SKILL_QUN_LIAO:
            case SkillEnum.SKILL_QUN_LIAO_LUAN_WU:
            case SkillEnum.SKILL_QUN_TI_SHENG_LIAO:
            case SkillEnum.SKILL_CHI_XU_ZHI_LIAO:
            case SkillEnum.SKILL_LIAN_SUO_QUN_LIAO:

                FightingManager.Instance.heroTexManager.ShowHero(this, target);
                break;
            case SkillEnum.SKILL_DA_TU_JI:
                FightingManager.Instance.heroTexManager.ShowHero(this, GetTargetHero(heroCamps == Camps.Self ? Camps.Enemy : Camps.Self));
                break;
            default:
                FightingManager.Instance.heroTexManager.ShowHero(this, GetTargetHero(heroCamps == Camps.Self ? Camps.Enemy : Camps.Self));
                break;
        }

        yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_COMEOUT_WAITTIME));

        // ShowSkill runs as its own coroutine. This one only waits out the background and name
        // times before starting the effect animation.
        StartCoroutine(FightingManager.Instance.heroTexManager.ShowSkill(this));
        yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.SKILL_BACKGROUND_WAIT_TIME) + FightingManager.GetWaitTime(FightingTimeTypeEnum.SKILL_NAME_SHOW_WAIT_TIME));
        //技能显示
        switch ((SkillEnum)mSkillPro.tId)
        {   
            case SkillEnum.SKILL_SHEN_YONG_TU_JI_1:
            case SkillEnum.SKILL_LIAN_NU_QI_SHE_1:
            case SkillEnum.SKILL_HAI_ZEI_ZHI_NV:
            case SkillEnum.SKILL_SHEN_YONG_TU_JI:
                // The SHEN_YONG_TU_JI family plays repeated hits and picks its own end callback
                // inside SkillShenYongTuJi.
                StartCoroutine(SkillShenYongTuJi(mSkillPro));
                break;
            case SkillEnum.SKILL_DA_TU_JI:
                if (!isSkillLink)
                {
                    CreateEffect(mSkillPro, skillEndAction, skillAttack);
                }
                else
                {
                    CreateEffect(mSkillPro, SkillLinkStart, skillAttack);
                }
               
                break;
            case SkillEnum.SKILL_FU_BING:
            case SkillEnum.SKILL_FU_JI:
                if (!isSkillLink)
                {
                    CreateEffect(mSkillPro, skillEndAction, skillAttack);
                }
                else
                {
                    CreateEffect(mSkillPro, SkillLinkStart, skillAttack);
                }
                
                // The FU_BING pair also moves the caster to fightingTarget and back, using the
                // timings of skill time entry 2003, alongside the effect animation.
                StartCoroutine(SkillFubingFighting());
                break;
            case SkillEnum.SKILL_QUAN_JUN_CHEN_MO:
                //雨点特效

                if (!isSkillLink)
                {
                    CreateEffectQunTiChenMo(target, mSkillPro, skillEndAction, skillAttack);
                }
                else
                {
                    CreateEffectQunTiChenMo(target, mSkillPro, SkillLinkStart, skillAttack);
                }
                
                break;
            case SkillEnum.SKILL_SHUANG_BEI_FENG_HUAN:
                // This skill ends with a normal attack on the target. SkillAddNormalAtk then goes
                // through GuideShow to SkillLinkStart or skillEndAction.
                CreateEffect(mSkillPro, () => StartCoroutine(SkillAddNormalAtk(this, target)), skillAttack);
                break;
            default:
                if (!isSkillLink)
                {
                    CreateEffect(mSkillPro, skillEndAction, skillAttack);
                }
                else
                {
                    CreateEffect(mSkillPro, SkillLinkStart, skillAttack);
                }
                
                break;
        }
    }

    private void CreateEffectQunTiChenMo(HeroFighting target, SkillPro mSkillPro, Action endCallBack, Action skillAttack)
    {
        // Time entry 0 plays over every living opponent with pending entries and carries both
        // callbacks. Time entry 1 plays on the chosen target only, with no callbacks, so the skill
        // data needs at least two time entries.
        List<HeroFighting> tmpTarget = GetTargetHero(heroCamps == Camps.Enemy ? Camps.Self : Camps.Enemy);
        EffectManager.instance.CreateEffect(mSkillPro.skillTimeProList[0].tSkillId, rankerLeader.transform.position, GetTargetPosList(tmpTarget), heroCamps == Camps.Enemy, endCallBack, skillAttack);
        EffectManager.instance.CreateEffect(mSkillPro.skillTimeProList[1].tSkillId, rankerLeader.transform.position, GetTargetPosList(new List<HeroFighting>() { target }), heroCamps == Camps.Enemy, null, null);
    }

    private void CreateEffect(SkillPro mSkillPro, Action endCallBack, Action skillAttack)
    {
        // One effect is created per time entry. The support shows listed below aim at the caster's
        // own side and the rest at the opposite side, in both cases using only heroes that have
        // pending entries.
        Action tmpEndCallBack = endCallBack;
        Action tmpSkillAttack = skillAttack;
        for (int i = 0; i < mSkillPro.skillTimeProList.Count; i++)
        {
            List<HeroFighting> tmpTarget = new List<HeroFighting>();
            switch ((SkillShowEnum)mSkillPro.skillTimeProList[i].tSkillId)
            {
                case SkillShowEnum.SKILL_QUAN_JUN_QIANG_HUA://全军枪术-我方
                case SkillShowEnum.SKILL_QUAN_JUN_FANG_YU:
                case SkillShowEnum.SKILL_QUAN_JUN_SHAN_BI://全军闪避
                case SkillShowEnum.SKILL_QUAN_JUN_BAO_JI:
                case SkillShowEnum.SKILL_BING_GUI_SHEN_SU:
                case SkillShowEnum.SKILL_QUAN_JUN_GE_DANG://全军格挡
                case SkillShowEnum.SKILL_LAO_DANG_YI_ZHUANG:
                case SkillShowEnum.SKILL_JIN_ZHONG_ZHAO:
                case SkillShowEnum.SKILL_JIAN_REN_LUAN_WU:
                case SkillShowEnum.SKILL_ZHI_LIAO_OLD:
                case SkillShowEnum.SKILL_QUN_LIAO_OLD:
                case SkillShowEnum.SKILL_ZHI_LIAO:
                case SkillShowEnum.SKILL_HUI_CHUN_SHU:
                case SkillShowEnum.SKILL_SHENG_LIAO:
                case SkillShowEnum.SKILL_QUN_LIAO:
                case SkillShowEnum.SKILL_QUN_LIAO_LUAN_WU:
                case SkillShowEnum.SKILL_QUN_TI_SHENG_LIAO:
                    tmpTarget = GetTargetHero(heroCamps);
                    break;
                default:
                    tmpTarget = GetTargetHero(heroCamps == Camps.Enemy ? Camps.Self : Camps.Enemy);
                    break;
            }
            if (tmpTarget.Count > 0)
            {
                EffectManager.instance.CreateEffect(mSkillPro.skillTimeProList[i].tSkillId, rankerLeader.transform.position, GetTargetPosList(tmpTarget), heroCamps == Camps.Enemy, tmpEndCallBack, tmpSkillAttack);
                // The callbacks go only to the first entry that found targets, so land and end
                // each fire once per cast. If no entry finds a target, both run here at once, so
                // the turn still goes on.
                tmpEndCallBack = null;
                tmpSkillAttack = null;
            }
        }
        if (tmpSkillAttack != null)
        {
            tmpSkillAttack();
        }
        if (tmpEndCallBack != null)
        {
            tmpEndCallBack();
        }
    }

    /// <summary>
    /// 神用途技技能应用
    /// </summary>
    private IEnumerator SkillShenYongTuJi(SkillPro mSkillPro)
    {
        // Runs once per hit. Each pass first applies and removes every non-damage entry, then
        // counts damage entries against opponents. If 3 are found each time, the passes run with
        // shenYongTuJiIndex at 0, 1 and 2 and play three effects. Only the last pass carries the
        // end callback.
        List<FightTargetInfo> effect = fightTargetInfoList.FindAll(o=>o.effectTypeEnum != SkillEffectTypeEnum.SKILL_EFFECT_ADD_ATK);
        foreach (FightTargetInfo tmpInfo in effect)
        {
            fightTargetInfoList.Remove(tmpInfo);
        }
        if (effect.Count != 0)    
        {   
            SkillEffectAdd(effect);
        }
        List<FightTargetInfo> tmp = fightTargetInfoList.FindAll(o => o.effectTypeEnum == SkillEffectTypeEnum.SKILL_EFFECT_ADD_ATK && o.heroFighting.heroCamps != heroCamps);
        if (shenYongTuJiIndex++ < tmp.Count - 1)
        {
            if (shenYongTuJiIndex == 1)
            {
                // The first hit lands through skillAttack (BeginSkillTakeEffect); later hits land
                // through SkillShenYongTuJiEffect.
                CreateEffect(mSkillPro, null, skillAttack);
            }
            else
            {
                CreateEffect(mSkillPro, null, SkillShenYongTuJiEffect);
            }
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.SKILL_SHEN_YONG_TU_JI_DELAY_TIME));
            StartCoroutine(SkillShenYongTuJi(mSkillPro));
        }
        else
        {
            // The counter is reset on the final pass so the next cast starts from zero.
            shenYongTuJiIndex = 0;

            if (!isSkillLink)
            {
                CreateEffect(mSkillPro, skillEndAction, SkillShenYongTuJiEffect);
            }
            else
            {
                CreateEffect(mSkillPro, SkillLinkStart, SkillShenYongTuJiEffect);
            }
        }
    }

    private IEnumerator SkillAddNormalAtk(HeroFighting attacker, HeroFighting target)
    {
        // If either side is already dead, the attack is skipped and the skill ends or the chain
        // continues at once.
        if (!target.alive || !attacker.alive)
        {
            if (isSkillLink)
            {
                GuideShow(attacker, target, SkillLinkStart);
            }
            else
            {
                GuideShow(attacker, target, skillEndAction);
            }
            yield break;
        }

        attacker.rankerLeader.MovePosition(target.rankerLeader, FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME));
        // Bow troops call Fighting right away and the waits only drive the animation. Other troops
        // move in first and call Fighting after the move time, so the damage timing in
        // FightingApply differs between the two paths.
        if (attacker.heroData.mRankerPro.tRankerType == RankerTypeEnum.RANKER_TYPE_BOWS)
        {
            attacker.Fighting(target);
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME));
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME));
            attacker.rankerLeader.StartFighting();
            target.rankerLeader.BeAttacked();
            FightingManager.Instance.row.gameObject.SetActive(false);
            attacker.rankerLeader.FightingOver();
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME));
            attacker.rankerLeader.MoveBackOver();
        }
        else
        {
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME));
            attacker.rankerLeader.StartFighting();
            attacker.Fighting(target);

            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME) * 1.0f / 2);
            target.rankerLeader.BeAttacked();

            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME) / 2);
            attacker.rankerLeader.FightingOver();
            FightingManager.Instance.row.gameObject.SetActive(false);
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVE_BACK_TIME));
            attacker.rankerLeader.MoveBackOver();
        }

        // Both paths end in GuideShow, with the callback matching the chain state.
        if (isSkillLink)
        {
            GuideShow(attacker, target, SkillLinkStart);
        }
        else
        {
            GuideShow(attacker, target, skillEndAction);
        }
    }

    private void GuideShow(HeroFighting attacker, HeroFighting target, Action nextAction)
    {
        // The hero checked for a ready skill is the attacker when it is on the Self side, and the
        // target otherwise.
        HeroFighting checkTarget = null;
        if (attacker.heroCamps == Camps.Self)
        {
            checkTarget = attacker;
        }
        else
        {
            checkTarget = target;
        }

        // In GuideFighting with that hero's skill ready, the click tip takes nextAction, and
        // nextAction runs here only if ShowClickTip returns false. In Level mode the tip is shown
        // without a callback and nextAction runs at once. Other modes just run nextAction.
        if (GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting)
        {
            if (checkTarget.canSkillSprite.gameObject.activeSelf)
            {
                if(!LeadHelper.Instance.ShowClickTip(GlobalModule.Instance.currentGate, checkTarget.gameObject, nextAction))
                {
                    nextAction();
                }
            }
            else
            {
                nextAction();
            }
        }
        else if (GlobalModule.Instance.playerFightingWith == FightingWith.Level)
        {
            if(checkTarget.canSkillSprite.gameObject.activeSelf)
            {
                LeadHelper.Instance.ShowClickTip(GlobalModule.Instance.currentGate, checkTarget.gameObject, null);
            }
            nextAction();
        }
        else
        {
            nextAction();
        }
    }

    private IEnumerator SkillFubingFighting()
    {
        // Timings come from skill time entry 2003: wait tPreTime, move to fightingTarget over
        // tTime0Wait, idle, wait tTime2, then return. fightingTarget is set in SkillEffectApply
        // before this coroutine starts.
        float waitTime = Singleton<UserDataManager>.Instance.downLoadDataManager.mSkillTimePro[2003].tPreTime;
        yield return new WaitForSeconds(waitTime);
        //开始移动
        float moveToTime = Singleton<UserDataManager>.Instance.downLoadDataManager.mSkillTimePro[2003].tTime0Wait;
        rankerLeader.MovePosition(fightingTarget.rankerLeader, moveToTime);
        yield return new WaitForSeconds(moveToTime);

        rankerLeader.PlayAnimation(heroData.mRankerPro.tImg + "_Idle");

        //开始战斗
        float beHitedTime = Singleton<UserDataManager>.Instance.downLoadDataManager.mSkillTimePro[2003].tTime2;
        yield return new WaitForSeconds(beHitedTime);
        rankerLeader.FightingOver();
        yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVE_BACK_TIME));
        //回到原来位置
        rankerLeader.MoveBackOver();
    }

    /// <summary>
    /// 初始化连击技能
    /// </summary>
    private void SkillLinkInit()
    {
        // Builds the chain with the main skill at index 0, then rolls each follow-up in key order.
        // GetRate() × 0.1 is the percent chance, so a rate of 300 gives 30%. The first missing
        // key, null skill or failed roll ends the loop, so a later link needs every earlier one to
        // succeed.
        heroSkillLinkList.Clear();
        heroSkillLinkList.Add(skillPro);
        for (int i = 1; i < heroSkillDataList.Count + 1; i++)
        {
            if (heroSkillDataList.ContainsKey(i) && heroSkillDataList[i].mSkillPro != null)
            {
                bool atkRate = GetRageValue((int)(heroSkillDataList[i].GetRate() * 0.1f));
                if (atkRate)
                {
                    // isSkillLink turns true only when at least one follow-up was added. It is
                    // cleared again in SkillLinkWaitShow when the chain ends.
                    isSkillLink = true;
                    SkillPro tmpSkill = heroSkillDataList[i].mSkillPro;
                    heroSkillLinkList.Add(tmpSkill);
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        skillLinkIndex = 1;
    }

    /// <summary>
    /// 被攻击
    /// </summary>
    public void BeAttacked(AttackInfo attackInfo)
    {
        // Resolves one incoming hit. Non-skill hits roll crit on the attacker (except counters),
        // can be cancelled by an AddNormalAtk entry, missed or dodged, and give the defender one
        // rage. Skill hits roll skill crit and are cancelled by an AddSkillDefend entry. Hits that
        // get through may trigger a counter, then damage is computed, halved on block, drawn
        // against a shield, applied and labelled.
        if (attackInfo.attackType != AttackType.SKILLATK)
        {
            Addition rePlayHp = buffAdditionList.Find(o => o.additionType == AdditionType.AddNormalAtk);
            if (attackInfo.attackType != AttackType.TURNATK && attackInfo.attackType != AttackType.SKILLTURNATK)
            {
                // Counter attacks arrive with isCrit already false and are not rolled again.
                attackInfo.isCrit = attackInfo.attacker.IsCrit();
            }

            // An AddNormalAtk entry cancels the whole normal hit before the hit and dodge rolls.
            // The entry is not consumed and stays until its EndRound.
            if (rePlayHp != null)
            {
                ShowHpLabel("/my", ShowTextType.HP_ADD);
                return;
            }

            if (!attackInfo.isHit)
            {
                UnHited();
                return;
            }

            // Dodge is rolled on this hero even for counter attacks, since only crit and rage are
            // skipped for them.
            if (IsAvoid())
            {
                Avoid();
                return;
            }
            // Counter hits give no rage, so bouncing counters cannot charge skills.
            if (attackInfo.attackType != AttackType.TURNATK && attackInfo.attackType != AttackType.SKILLTURNATK && CurrentEnergyCount < needEnergy)
            {
                CurrentEnergyCount++;
            }
        }
        else
        {
            rankerLeader.BeAttacked();
            Addition skillDefend = buffAdditionList.Find(o => o.additionType == AdditionType.AddSkillDefend);
            attackInfo.isCrit = attackInfo.attacker.IsSkillCrit();
            // An AddSkillDefend entry cancels the skill hit after the crit roll. Like
            // AddNormalAtk, it stays until its EndRound.
            if (skillDefend != null)
            {
                ShowHpLabel("/my", ShowTextType.HP_ADD);
                return;
            }

        }
        // Counter attacks never trigger another counter, which stops two heroes from returning
        // damage to each other forever. The base counter roll is tried before the buff-granted
        // one, and only one counter fires.
        if (attackInfo.attackType != AttackType.TURNATK && attackInfo.attackType != AttackType.SKILLTURNATK)
        {
            //触发法术反击的效果
            if (IsTurnAtk())
            {
                // The counter is dealt before this hero takes its own damage.
                TurnAtk(attackInfo);
            }
            else if (IsSkillTurnAtk())
            {
                SkillTurnAtk(attackInfo);
            }
        }
        int atkValue = attackInfo.AttackValue;
        //攻击公式
        int costHp = Mathf.Max(0, (int)((1 - (float)FinalDefend / ((float)FinalDefend + atkValue)) * atkValue) - heroAdditionData.minHurt);
        bool blockRate = IsBlockRate();
        if (blockRate)
        {
            // Integer halving, so 667 becomes 333.
            costHp /= 2;
        }
        //免疫伤害，并判断是否清除免除伤害的buff
        Addition addition = buffAdditionList.Find(o=>o.additionType == AdditionType.AddProtect);
        // The shield entry is drawn down by the damage and is removed, along with its marker on
        // the leader, once its Value reaches zero or below.
        if (addition != null)
        {            
            addition.Value -= costHp;
            costHp = Mathf.Clamp(-(int)addition.Value, 0, costHp);
            if (addition.Value <= 0)
            {
                buffAdditionList.Remove(addition);
                rankerLeader.RemoveProdect();
            }
        }

        CostBlood(costHp);
        // Prefix tags pick the label style: /bj for crit, /fs for the base counter, /gd for block.
        // Later prefixes go in front, so a blocked crit reads /gd/bj followed by the number.
        string bloodText = costHp.ToString();
        if (attackInfo.isCrit)
        {
            bloodText = "/bj" + bloodText;
            if (attackInfo.attackType == AttackType.SKILLATK)
            {
                // The camera shakes only for crits from skills.
                FightingManager.Instance.ShakeCamera();
            }
        }
        if (attackInfo.attackType == AttackType.TURNATK)    
        {
            bloodText = "/fs" + bloodText;
        }
        if (blockRate)
        {
            bloodText = "/gd" + bloodText;
        }
        ShowHpLabel(bloodText, ShowTextType.HP_SUB);

        if (attackInfo.attackType == AttackType.SKILLATK)
        {
            // The troop-type hit particle plays only for skill hits.
            particleManager.instance.CreateEffect((int)heroData.mRankerPro.tRankerType, rankerLeader.transform.position, null, heroCamps == Camps.Self);
        }

        // After being hit, the defender also tries to queue its skill, since it may have reached
        // full rage.
        if (heroCamps == Camps.Enemy || FightingManager.Instance.isAutoFighting)
        {
            ActiveSkill();
        }
    }

    /// <summary>
    /// 落空
    /// </summary>
    void UnHited()
    {
        // Miss label, shown when the attacker's hit roll failed; no damage or rage follows.
        ShowHpLabel("/wmz", ShowTextType.HP_SUB);
    }

    /// <summary>
    /// 闪避
    /// </summary>
    void Avoid()
    {
        // Dodge label, shown when this hero's avoid roll succeeded; no damage or rage follows.
        ShowHpLabel("/sb", ShowTextType.HP_SUB);
    }

    /// <summary>
    /// 法术反击
    /// </summary>
    /// <param name="attackInfo"></param>
    void TurnAtk(AttackInfo attackInfo)
    {
        // The base counter deals 30% of the incoming attack value, rounded, so an attack value of
        // 1000 returns 300. It goes through the original attacker's BeAttacked, so it skips hit,
        // crit and rage but can still be dodged, blocked or shielded.
        AttackInfo turnAttackInfo = new AttackInfo();
        turnAttackInfo.attackType = AttackType.TURNATK;
        turnAttackInfo.isCrit = false;
        turnAttackInfo.isHit = true;
        turnAttackInfo.AttackValue = Mathf.RoundToInt(attackInfo.AttackValue * 0.3f);
        turnAttackInfo.attacker = this;
        attackInfo.attacker.BeAttacked(turnAttackInfo);
    }

    /// <summary>
    /// Buff-granted counter that returns the full incoming attack value, under the same rules as
    /// TurnAtk. It gets no /fs tag in the label.
    /// </summary>
    void SkillTurnAtk(AttackInfo attackInfo)
    {
        AttackInfo turnAttackInfo = new AttackInfo();
        turnAttackInfo.attackType = AttackType.SKILLTURNATK;
        turnAttackInfo.isCrit = false;
        turnAttackInfo.isHit = true;
        turnAttackInfo.AttackValue = Mathf.RoundToInt(attackInfo.AttackValue);
        turnAttackInfo.attacker = this;
        attackInfo.attacker.BeAttacked(turnAttackInfo);
    }

    /// <summary>
    /// Hit, crit, dodge, skill crit and block all work the same way: the base rate from
    /// heroAdditionData plus matching buffs, rolled as a whole percent by GetRageValue.
    /// </summary>
    bool IsHit()
    {
        int value = GetAllAdditionValue(heroAdditionData.hitRate, AdditionType.AddHitRate);
        return GetRageValue(value);
    }

    public bool IsCrit()
    {
        int value = GetAllAdditionValue(heroAdditionData.critRate, AdditionType.AddCritRate);
        return GetRageValue(value);
    }

    bool IsAvoid()
    {
        int value = GetAllAdditionValue(heroAdditionData.avoidRate, AdditionType.AddAvoidRate);
        return GetRageValue(value);
    }

    public bool IsSkillCrit()
    {
        int value = GetAllAdditionValue(heroAdditionData.skillCritRate, AdditionType.AddSkillCritRate);
        return GetRageValue(value);
    }

    bool IsBlockRate()
    {
        int value = GetAllAdditionValue(heroAdditionData.blockRateRate, AdditionType.AddBlockRate);
        return GetRageValue(value);
    }

    /// <summary>
    /// Uses the base counter rate only. AddturnAtkRate buffs are handled by IsSkillTurnAtk.
    /// </summary>
    bool IsTurnAtk()
    {
        return GetRageValue(heroAdditionData.turnAtkRate);
    }

    bool IsSkillTurnAtk()
    {
        // Expired entries are pruned first. Any remaining AddturnAtkRate entry triggers a counter
        // on every hit; its Value is not rolled.
        buffAdditionList.RemoveAll(o => o.EndRound == FightingManager.Instance.Round);
        List<Addition> trunAtkRate = buffAdditionList.FindAll(o => o.additionType == AdditionType.AddturnAtkRate);
        if (trunAtkRate.Count > 0)
        {
            return true;
        }
        return false;
    }

    bool GetRageValue(int rate)
    {
        // The integer Range returns 0..99, so a rate of 30 succeeds on 30 of 100 values. A rate of
        // 0 or below never succeeds, and 100 or above always does.
        int randomValue = UnityEngine.Random.Range(0, 100);
        return randomValue < rate;
    }
    /// <summary>
    /// Callbacks given to the effect animations; Init sets them to SkillOver and
    /// BeginSkillTakeEffect.
    /// </summary>
    Action skillEndAction;
    Action skillAttack;

    /// <summary>
    /// 开始释放技能，，技能效果被应用到了战士身上
    /// </summary>
    void BeginSkillTakeEffect()
    {
        // Second phase, fired when the effect animation lands. It picks the skill being resolved:
        // the main skill, or the chain entry that SkillLinkFighting just advanced past. It adds
        // that skill's lasting effect to the leader and, for non-support skills, plays the hit
        // reaction on the portrait display.
        SkillPro tmpSkillPro = null;
        if (!isSkillLink)
        {
            tmpSkillPro = skillPro;
        }
        else if (heroSkillLinkList.Count != 0)
        {
            tmpSkillPro = heroSkillLinkList[skillLinkIndex - 1];
        }

        rankerLeader.AddPersistEffect(tmpSkillPro);

        //有些技能不需要显示初值获得的显示
        switch ((SkillEnum)tmpSkillPro.tId)
        {
            case SkillEnum.SKILL_QUAN_JUN_QIANG_HUA://全军枪术-我方
            case SkillEnum.SKILL_QUAN_JUN_FANG_YU:
            case SkillEnum.SKILL_QUAN_JUN_SHAN_BI://全军闪避
            case SkillEnum.SKILL_QUAN_JUN_BAO_JI:
            case SkillEnum.SKILL_BING_GUI_SHEN_SU:
            case SkillEnum.SKILL_QUAN_JUN_GE_DANG://全军格挡
            case SkillEnum.SKILL_LAO_DANG_YI_ZHUANG:
            case SkillEnum.SKILL_JIN_ZHONG_ZHAO:
            case SkillEnum.SKILL_JIAN_REN_LUAN_WU:
            case SkillEnum.SKILL_ZHI_LIAO:
            case SkillEnum.SKILL_HUI_CHUN_SHU:
            case SkillEnum.SKILL_SHENG_LIAO:
            case SkillEnum.SKILL_QUN_LIAO:
            case SkillEnum.SKILL_QUN_LIAO_LUAN_WU:
            case SkillEnum.SKILL_QUN_TI_SHENG_LIAO:
                break;
            default:
                FightingManager.Instance.heroTexManager.BeHited();
                break;
        }

        //这些技能不需要走下面的逻辑
        if (tmpSkillPro.tId != 2005 && tmpSkillPro.tId != 3401 && tmpSkillPro.tId != 3404 && tmpSkillPro.tId != 3402)
        {
            SkillEffectAdd(fightTargetInfoList);
        }
        else
        {
            SkillShenYongTuJiEffect();
        }
    }

    void SkillEffectAdd(List<FightTargetInfo> infoList)
    {
        // Applies each pending entry through the method that matches its type, then clears the
        // list passed in. When that list is fightTargetInfoList, this resets the skill's state.
        foreach (FightTargetInfo info in infoList)
        {
            switch (info.effectTypeEnum)
            {
                // This type carries both damage and attack buffs: opponent entries hold an
                // attackInfo and go through BeAttacked, while ally entries hold an addition and go
                // through BeAddBuff.
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_ATK:
                    if (info.heroFighting.heroCamps == heroCamps)
                    {
                        info.heroFighting.BeAddBuff(info.addition);
                    }
                    else
                    {
                        info.heroFighting.BeAttacked(info.attackInfo);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_HP:
                case SkillEffectTypeEnum.SKILL_EFFECT_SUCK_BLOOD:
                    // Heals and life steal add health through BeAddHp and keep the crit tag.
                    info.heroFighting.BeAddHp(info.attackInfo.AttackValue, info.attackInfo.isCrit);
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_COSTBLOOD:
                    Debuger.Log(info.heroFighting.heroData.GetName() + info.heroFighting.HeroHp + "扣血" + info.attackInfo.AttackValue);
                    // Self-damage is applied as a negative heal, so it bypasses defence, block,
                    // shields and revive-free death checks only as far as CostBlood allows.
                    info.heroFighting.BeAddHp(-info.attackInfo.AttackValue, info.attackInfo.isCrit);
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_DIZZY:
                    if (info.heroFighting == this)
                    {
                        info.heroFighting.BeAddBuff(info.addition);
                    }
                    else
                    {
                        info.heroFighting.BeAddBuff(info.addition);
                    }                    
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_DEFENED:
                case SkillEffectTypeEnum.SKILL_EFFECT_SUB_ATK:
                case SkillEffectTypeEnum.SKILL_EFFECT_DEFFEND_SKILL:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_SKILL_CRIT:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_SKILL_LINK:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_AVOID:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_CRIT:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_ORDER:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_BLOCK:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_TURN_ATK:
                case SkillEffectTypeEnum.SKILL_EFFECT_COST_DEFEND:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_HIT_RATE:
                case SkillEffectTypeEnum.SKILL_EFFECT_DEFINE_NORMAL_ATK:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_PROTECT:
                    info.heroFighting.BeAddBuff(info.addition);
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_CLEAR_GOOD_BUFF:
                    // Cleanse entries carry the number of buffs to remove in value; true removes
                    // good buffs and false removes harmful ones.
                    info.heroFighting.ClearGoodOrHarmfulBuff(info.value, true);
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_CLEAR_CD:
                    info.heroFighting.ClearCD();
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_CLEAR_HARMFUL_BUFF:
                    info.heroFighting.ClearGoodOrHarmfulBuff(info.value, false);
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_SLIENCE:
                    // Silence entries carry the percent of rage to remove, and they also drop a
                    // queued skill.
                    info.heroFighting.ClearSkillWait(info.value);
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_COST_ENERGY:
                    info.heroFighting.CostEnergy(info.value);
                    break;
            }
        }
        infoList.Clear();
    }
    /// <summary>
    /// Pass counter of SkillShenYongTuJi; the final pass resets it to 0.
    /// </summary>
    int shenYongTuJiIndex = 0;
    /// <summary>
    /// Position of the next opponent damage entry that SkillShenYongTuJiEffect applies. It is reset
    /// together with the list once it reaches the number of those entries.
    /// </summary>
    int shenYongTuJiIndex2 = 0;
    void SkillShenYongTuJiEffect()
    {
        // Applies one opponent damage entry per call. It returns early when none is left, and it
        // clears the whole pending list once the position reaches the number of those entries.
        List<FightTargetInfo> tmpTargetInfo = fightTargetInfoList.FindAll(o => o.effectTypeEnum == SkillEffectTypeEnum.SKILL_EFFECT_ADD_ATK && o.heroFighting.heroCamps != heroCamps);
        if(tmpTargetInfo.Count <= 0)
        {
            return;
        }
        SkillEffectTypeEnum type = tmpTargetInfo[shenYongTuJiIndex2].effectTypeEnum;
        switch (type)
        {
            case SkillEffectTypeEnum.SKILL_EFFECT_ADD_ATK:
                tmpTargetInfo[shenYongTuJiIndex2].heroFighting.BeAttacked(tmpTargetInfo[shenYongTuJiIndex2].attackInfo);
                break;
        }
        shenYongTuJiIndex2++;
        if (shenYongTuJiIndex2 >= tmpTargetInfo.Count)
        {
            fightTargetInfoList.Clear();
            shenYongTuJiIndex2 = 0;
        }
    }

    /// <summary>
    /// End callback of a single cast. During a chain, SkillLinkWaitShow returns the turn instead.
    /// </summary>
    void SkillOver()
    {
        if (!isSkillLink)
        {
            FightingManager.Instance.BeginFighting();
        }
    }

    /// <summary>
    /// Same as SkillOver, but after a fixed two-second pause.
    /// </summary>
    private IEnumerator SkillOverWaitTime()
    {
        yield return new WaitForSeconds(2.0f);
        if (!isSkillLink)
        {
            FightingManager.Instance.BeginFighting();
        }
    }

    /// <summary>
    /// 吸血
    /// </summary>
    public void BeAddHp(int hp, bool isCrit)
    {
        // Positive hp heals and negative hp hurts, through CostBlood(-hp). The label style follows
        // the sign, zero counts as a loss, and a crit adds the /bj tag.
        CostBlood(-hp);
        string addHpStr = hp.ToString();
        if (isCrit)
        {
            addHpStr = "/bj" + hp;
        }
        if (hp > 0)
        {
            ShowHpLabel(addHpStr, ShowTextType.HP_ADD);
        }
        else
        {
            ShowHpLabel(addHpStr, ShowTextType.HP_SUB);
        }
    }

    /// <summary>
    /// Set true in Init and false only in CostBlood on death. Most targeting and effect code skips
    /// heroes where it is false.
    /// </summary>
    public bool alive;

    private void CostBlood(int hp)
    {
        // Positive hp is damage and negative hp is healing. The HeroHp setter clamps the result to
        // 0..TotalHp.
        HeroHp -= hp;
        // hp of 0 counts as damage for the bar direction.
        if (hp < 0)
        {
            isAddHp = true;
        }
        else
        {
            isAddHp = false;
        }
        if (HeroHp <= 0)
        {
            //死前判断是否有复活效果
            foreach (ReviveInfo reviveInfo in reviveInfoList)
            {
                bool reviveRate = GetRageValue(reviveInfo.reviveRate);
                if (reviveRate)
                {
                    HeroHp = totalHp / 2;
                    ShowHpLabel("/fh", ShowTextType.HP_ADD);
                    return;
                }
            }
            //音效，死亡
            if (heroData.heroPro.tSex == SexType.SEX_MAN)
            {
                AudioManager.Instance.AtkSound(AudioClipEnum.NAN_DEATH);
            }
            else
            {
                AudioManager.Instance.AtkSound(AudioClipEnum.NV_DEATH);
            }


            // Death: sound, grey portrait, no clicks, zero rage, bars snapped to zero without
            // animation, energy listener removed, all buffs cleared and the state icons hidden.
            portraitSprite.color = Color.gray;
            collider.enabled = false;
            alive = false;
            skillWaitSprite.SetActive(false);
            CDSprite.gameObject.SetActive(false);
            canSkillSprite.gameObject.SetActive(false);
            // alive is already false here, so the setter forces rage to zero and SetSkillState
            // hides every skill icon.
            CurrentEnergyCount = 0;
            if (energyBar != null)
            {
                updateEnergyBar = false;
                energyBar.value = 0;
            }
            if (hpBar != null)
            {
                updateHpBar = false;
                hpBar.value = 0;
            }

            if (heroCamps == Camps.Self)
            {
                FightingManager.Instance.selfInfo.energyChange -= SetSkillState;
            }
            else
            {
                FightingManager.Instance.enemyInfo.energyChange -= SetSkillState;
            }
            buffAdditionList.Clear();
            rankerLeader.stateIconGrid.Init(buffAdditionList);
            rankerLeader.stateIconGrid.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 此英雄所在的阵营
    /// </summary>
    public Camps heroCamps;

    int GetAllAdditionValue(int value, AdditionType additionType)
    {
        // Prunes entries whose EndRound equals the current round, then folds the matching entries
        // into value in list order. Add adds the truncated Value, and Proportion multiplies and
        // truncates. Order changes the result: base 100 with +20 then ×1.5 gives 180, but ×1.5
        // then +20 gives 170. Other AddWay values are ignored.
        buffAdditionList.RemoveAll(o => o.EndRound == FightingManager.Instance.Round);
        List<Addition> addList = buffAdditionList.FindAll(o => o.additionType == additionType);
        foreach (Addition addition in addList)
        {
            switch (addition.AddWay)
            {
                case AddWay.Add:
                    value += (int)addition.Value;
                    break;
                case AddWay.Proportion:
                    value = (int)(addition.Value * value);
                    break;
            }
        }
        return value;
    }

    public void BeAddBuff(Addition addition)
    {
        // A hero with skill immunity accepts only good additions, and any other hero accepts all
        // of them. Either way, the icon grid refreshes and a label is shown.
        if (heroAdditionData.skillImmunityBadEffect <= 0 || (heroAdditionData.skillImmunityBadEffect > 0 && addition.isGood))
        {
            buffAdditionList.Add(addition);
        }
        rankerLeader.stateIconGrid.Init(buffAdditionList);

        string valueStr = string.Empty;
        // The label text formats come from mSkillAdditionDescProDic: the add format for good
        // entries and the sub format for harmful ones.
        if (addition.isGood)
        {
            valueStr = Singleton<UserDataManager>.Instance.downLoadDataManager.mSkillAdditionDescProDic[addition.additionType].addStr;
        }
        else
        {
            valueStr = Singleton<UserDataManager>.Instance.downLoadDataManager.mSkillAdditionDescProDic[addition.additionType].subStr;
        }
        switch (addition.additionType)
        {
            case AdditionType.AddAtk:
            case AdditionType.AddDefend:
            // Multipliers are shown as a percent change: 1.5 shows 50 as a buff and 0.5 shows 50
            // as a debuff.
            if (addition.isGood)
                {
                    ShowHpLabel(string.Format(valueStr, ((int)((addition.Value - 1) * 100))), ShowTextType.BUFF_ADD);
                }
                else
                {
                    ShowHpLabel(string.Format(valueStr, ((int)((1 - addition.Value) * 100))), ShowTextType.BUFF_SUB);
                }
                break;
            case AdditionType.AddOrderSort:
                ShowHpLabel(string.Format(valueStr, (int)addition.Value), addition.isGood ? ShowTextType.BUFF_ADD : ShowTextType.BUFF_SUB);
                // Turn order changed, so FightingManager is told to sort the turn queue again.
                FightingManager.Instance.needReSort = true;
                break;
            default:
                // The absolute value is shown, so a rate change of -10 appears as 10 in the debuff
                // style.
                ShowHpLabel(string.Format(valueStr, Mathf.Abs((int)addition.Value)), addition.isGood ? ShowTextType.BUFF_ADD : ShowTextType.BUFF_SUB);
                break;
        }
    }

    public void ClearGoodOrHarmfulBuff(int count, bool isGoodOrNo)
    {
        // Removes up to count entries whose isGood equals the flag, oldest first in list order. A
        // count of 0 removes nothing, and a count larger than the matches removes them all.
        List<Addition> goodBuffList = buffAdditionList.FindAll(o => o.isGood == isGoodOrNo);
        for (int i = 0; i < goodBuffList.Count; i++)
        {
            if (i < count)
            {
                buffAdditionList.Remove(goodBuffList[i]);
            }
        }
        rankerLeader.stateIconGrid.Init(buffAdditionList);
    }

    public void ClearSkillWait(int percent)
    {
        // Silence: drops a queued skill and cuts rage by percent. For example, 50 turns 4 rage
        // into 2. The setter clamps, so 100 or more leaves 0.
        isWaitSkill = false;
        CurrentEnergyCount = (int)(CurrentEnergyCount * (1 - percent * 0.01f));
        RefreshSkillState();
    }

    public void CostEnergy(int count)
    {
        // Drains count rage, cancels a queued skill and refreshes the icons. The setter clamps at
        // zero, so draining 5 from 3 leaves 0.
        isWaitSkill = false;
        Debuger.Log(" CurrentEnergyCount 1  " + CurrentEnergyCount + "    count " + count);
        CurrentEnergyCount = CurrentEnergyCount - count;
        Debuger.Log(" CurrentEnergyCount 2  " + CurrentEnergyCount + "    count " + count);
        RefreshSkillState();
    }

    public void ClearHarmfullBuff(int count)
    {
        // Removes up to count harmful entries, oldest first, like ClearGoodOrHarmfulBuff with the
        // flag false.
        List<Addition> goodBuffList = buffAdditionList.FindAll(o => !o.isGood);
        for (int i = 0; i < goodBuffList.Count; i++)
        {
            if (i < count)
            {
                buffAdditionList.Remove(goodBuffList[i]);
            }
        }
        rankerLeader.stateIconGrid.Init(buffAdditionList);
    }

    public void ClearCD()
    {
        // Puts the ready round one before the current round, the same start state Init uses, so
        // ActiveSkill can accept at once.
        skillCanUseRound = FightingManager.Instance.Round - 1;
        SetSkillState();
    }

    void SetSkillState()
    {
        // Keeps the icons in step with state: a dead hero hides everything, a running cooldown
        // shows the CD sprite, and otherwise the ready sprite appears when rage is full and no
        // skill is queued.
        if (skillPro == null) 
        {
            canSkillSprite.gameObject.SetActive(false);
            return;
        }
        int currentRound = FightingManager.Instance.Round;
        if (!alive)
        {
            CDSprite.gameObject.SetActive(false);
            canSkillSprite.gameObject.SetActive(false);
            skillWaitSprite.gameObject.SetActive(false);
        }
        else if (skillCanUseRound <= currentRound)
        {
            CDSprite.gameObject.SetActive(false);
            // needEnergy 0 never shows the ready sprite. The activeSelf checks skip SetActive
            // calls that would change nothing.
            if (needEnergy != 0 && needEnergy <= CurrentEnergyCount && !isWaitSkill)
            {
                if (!canSkillSprite.gameObject.activeSelf) 
                {
                    canSkillSprite.gameObject.SetActive(true);                    
                }                
            }
            else
            {
                if (canSkillSprite.gameObject.activeSelf)
                {
                    canSkillSprite.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (!CDSprite.gameObject.activeSelf)
            {
                CDSprite.gameObject.SetActive(true);
            }
        }
    }

    public void OnClick()
    {
        // NGUI click handler on the hero. Only Self heroes respond, by trying to queue the skill.
        if (heroCamps == Camps.Enemy)
        {
            return;
        }
        ActiveSkill();
    }

    void RefreshSkillState()
    {
        // Shows the skill as queued, with the ready banner, the skill image and the waiting
        // sprite; otherwise it hides those and lets SetSkillState decide. A dead hero's icons are
        // left as they are.
        if (!alive)
        {
            return;
        }
        if (isWaitSkill)
        {
            rankerLeader.skillReady.gameObject.SetActive(true);
            rankerLeader.skillSprite.spriteName = skillPro.tImg;
            skillWaitSprite.gameObject.SetActive(true);
            canSkillSprite.gameObject.SetActive(false);
        }
        else
        {
            rankerLeader.skillReady.gameObject.SetActive(false);
            if (skillWaitSprite != null)
            {
                skillWaitSprite.gameObject.SetActive(false);
            }
            SetSkillState();
        }
    }

    public void ActiveSkill()
    {
        // Queues the skill when rage is full and the cooldown has passed, with skillCanUseRound
        // strictly below the current round. A second call while queued does nothing, and queuing
        // only sets isWaitSkill and the icons.
        if (isWaitSkill)
        {
            return;
        }
        int currentRound = FightingManager.Instance.Round;
        if (skillPro != null && CurrentEnergyCount >= needEnergy && skillCanUseRound < currentRound)
        {
            isWaitSkill = true;
            RefreshSkillState();
        }
    }

    void Start()
    {
        // Stores the tween callback that hides the damage label.
        tweenerEnd = TweenerEnd;
    }

    void Update()
    {
        // Slides each bar toward its target at 0.6 of a full bar per second, then snaps to the
        // target and clears the flag. For example, dropping from 1.0 to 0.4 takes about one
        // second. The leader's bars copy the values each frame.
        if (updateHpBar)
        {
            float hpValue = HeroHp * 1.0f / totalHp;
            if (isAddHp)
            {
                hpBar.value += 0.6f * Time.deltaTime;
                if (hpBar.value >= hpValue)
                {
                    hpBar.value = hpValue;
                    rankerLeader.hpBar.value = hpBar.value;
                    updateHpBar = false;
                }
            }
            else
            {
                hpBar.value -= 0.6f * Time.deltaTime;
                if (hpBar.value <= hpValue)
                {
                    hpBar.value = hpValue;
                    rankerLeader.hpBar.value = hpBar.value;
                    updateHpBar = false;
                }
            }
            rankerLeader.hpBar.value = hpBar.value;
            rankerLeader.hpBar.ForceUpdate();
            hpBar.ForceUpdate();
        }
        if (updateEnergyBar)
        {
            // Target ratio for the rage bar; for example, 3 of 5 rage gives 0.6.
            float energyValue = currentEnergyCount * 1.0f / needEnergy;
            if (isAddEnergy)
            {
                tmpEnergyValue += 0.6f * Time.deltaTime;
                if (energyBar != null)
                {
                    energyBar.value = tmpEnergyValue;
                }
                rankerLeader.energyBar.value = tmpEnergyValue;
                if (tmpEnergyValue >= energyValue)
                {
                    updateEnergyBar = false;
                    if (energyBar != null)
                    {
                        energyBar.value = energyValue;
                    }
                    tmpEnergyValue = energyValue;
                    rankerLeader.energyBar.value = energyValue;
                }
            }
            else
            {
                tmpEnergyValue -= 0.6f * Time.deltaTime;
                if (energyBar != null)
                {
                    energyBar.value = tmpEnergyValue;
                }
                rankerLeader.energyBar.value = tmpEnergyValue;
                if (tmpEnergyValue <= energyValue)
                {
                    updateEnergyBar = false;
                    if (energyBar != null)
                    {
                        energyBar.value = energyValue;
                    }
                    tmpEnergyValue = energyValue;
                    rankerLeader.energyBar.value = energyValue;
                }
            }
            if (energyBar != null)
            {
                energyBar.ForceUpdate();
            }
            rankerLeader.energyBar.ForceUpdate();
        }
    }

    void RefreshCD()
    {
        // Fills the cooldown sprite with the share of hero actions still left. Example: 6 heroes,
        // cooldown 2, ready round 5, current round 4, current attacker 2 and own index 1 give
        // remain = 0×6 + 6 - 2 = 4 and total = 1×6 + 1 = 7, so the fill is 4/7.
        if (skillPro == null)
        {
            return;
        }
        if (NGUITools.GetActive(CDSprite))
        {
            int totalCDRound = skillPro.tUseCd;
            int allHeroCount = FightingManager.Instance.allHero.Count;
            int remainAction = (skillCanUseRound - FightingManager.Instance.Round - 1) * allHeroCount + allHeroCount - FightingManager.Instance.CurrentAttacker;
            int currentIndex = FightingManager.Instance.allHero.IndexOf(this);
            int totalInAction = (totalCDRound - 1) * allHeroCount + currentIndex;
            CDSprite.fillAmount = remainAction * 1.0f / totalInAction;
            CDSprite.Update();
        }
    }

    void ChangeState()
    {
        // New-round handler: hides the attack marker, resets isPassed, drops buffs that end this
        // round and rebuilds the icon grid.
        attackState.gameObject.SetActive(false);
        isPassed = false;
        buffAdditionList.RemoveAll(o => o.EndRound == FightingManager.Instance.Round);
        rankerLeader.stateIconGrid.Init(buffAdditionList);
    }

    private void ShowHpLabel(string text, ShowTextType textType)
    {
        // Every damage, heal and buff label is shown through the leader.
        rankerLeader.ShowHpLabel(text, textType);
    }

    public void TweenerEnd()
    {
        // Hides the damage label when its tween finishes; Start stores this method in tweenerEnd.
        costHpLabelTween.gameObject.SetActive(false);
    }

    /// <summary>
    /// 获取剩余的武将数量
    /// </summary>
    /// <returns></returns>
    public int GetRemainRanker()
    {
        // Troops left, in proportion to health. With 3000 max health and Leader 30, each troop is
        // worth 100 health, so 1550 health gives 15.
        float value = (float)totalHp / heroData.Leader;
        return (int)(HeroHp / value);
    }

    public List<Vector3> GetTargetPosList(List<HeroFighting> targetHeroList)
    {
        // World positions of the targets' leader objects, in list order, used to aim effect
        // animations.
        List<Vector3> result = new List<Vector3>();
        foreach (HeroFighting target in targetHeroList)
        {
            result.Add(target.rankerLeader.transform.position);
        }
        return result;
    }

    /// <summary>
    /// 技能目标，技能目标可以不为九宫格内
    /// </summary>
    public List<HeroFighting> GetTargetHero()
    {
        // Distinct living heroes that have pending entries, ordered by seat.
        List<HeroFighting> resultList = new List<HeroFighting>();
        foreach (FightTargetInfo info in fightTargetInfoList)
        {
            if (!resultList.Contains(info.heroFighting) && info.heroFighting.alive)
            {
                resultList.Add(info.heroFighting);
            }
        }
        resultList.Sort((x, y) => x.seatId.CompareTo(y.seatId));
        return resultList;
    }
    /// <summary>
    /// 获得选择目标的位置
    /// </summary>
    public List<HeroFighting> GetTargetHero(Camps needCamps)
    {
        // Same as above, limited to one camp. CreateEffect and the portrait display use it to aim
        // at allies or opponents.
        List<HeroFighting> resultList = new List<HeroFighting>();
        foreach (FightTargetInfo info in fightTargetInfoList)
        {
            if (!resultList.Contains(info.heroFighting) && info.heroFighting.alive && info.heroFighting.heroCamps == needCamps)
            {
                resultList.Add(info.heroFighting);
            }
        }
        resultList.Sort((x, y) => x.seatId.CompareTo(y.seatId));
        return resultList;
    }

    public List<ReviveInfo> GetReviveInfo()
    {
        // Scans every equipped slot for TIAN_YOU gems. A gem's tValue1 × 0.1 becomes the percent
        // revive chance, so 250 gives 25.
        List<ReviveInfo> reviveList = new List<ReviveInfo>();

        //查找宝石增益
        foreach (TroopEquipData troopEquipData in troopSeatData.mTroopEquipData.Values)
        {
            if (troopEquipData.mIsHaveEquip && troopEquipData.mEquipData != null)
            {
                foreach (EquipSlotData egpSlotData in troopEquipData.mEquipData.mEquipSlotDataList)
                {
                    if (egpSlotData.mGemData != null && egpSlotData.mGemData.mGemPro.tGemTypeId == GemTypeEnum.GEM_TYPE_TIAN_YOU)
                    {
                        ReviveInfo info = reviveList.Find(o => o.gemType == GemTypeEnum.GEM_TYPE_TIAN_YOU);
                        if (info == null)
                        {
                            info = new ReviveInfo();
                            info.gemType = GemTypeEnum.GEM_TYPE_TIAN_YOU;
                            info.reviveRate = (int)(egpSlotData.mGemData.mGemPro.mGemEffectProList[0].tValue1 * 0.1f);
                            info.hpPercent = egpSlotData.mGemData.mGemPro.mGemEffectProList[0].tValue2 * 0.001f;
                            info.atkPercent = egpSlotData.mGemData.mGemPro.mGemEffectProList[0].tValue3 * 0.001f;
                            info.defendPercent = egpSlotData.mGemData.mGemPro.mGemEffectProList[0].tValue4 * 0.001f;
                            reviveList.Add(info);
                        }
                        else
                        {
                            info.reviveRate += (int)(egpSlotData.mGemData.mGemPro.mGemEffectProList[0].tValue1 * 0.1f);
                        }
                    }
                }
            }
        }

        return reviveList;
    }

    void AtkDebug(HeroFighting attacker, HeroFighting target, SkillInfo skillInfo)
    {
    }

    void AtkDebug(HeroFighting attacker, HeroFighting target, SkillInfo skillInfo, string info)
    {
    }

    private void SkillAddAtkInFirst(HeroFighting target,  SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo, int currentRound)
    {
        // Primary damage or attack buff. Damage is FinalAtk × tValue1 / 1000, so 1200 atk with
        // 1500 gives 1800. For opponents, the target type picks who is hit. ONE and ALL queue
        // tAtkNum entries per target; the other types queue one. With tIsSelf, a ×(1 +
        // tValue1/1000) attack buff lasting tRoundNum rounds goes to the caster or to all living
        // allies.
        List<HeroFighting> tmpTarget = new List<HeroFighting>();
        attackInfo.AttackValue = (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
        if (!skillEffectPro.tIsSelf)
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                    AddFightTargetInfoList(target, attackInfo, skillEffectPro);
                    
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                    foreach (HeroFighting heroFighting in enemyList)
                    {
                        if (heroFighting.alive)
                        {
                            attackInfo.AttackValue = (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
                            AddFightTargetInfoList(heroFighting, attackInfo, skillEffectPro);
                        }
                    }
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_RANDOM:
                    // Random picks are distinct living enemies; fewer are taken when not enough
                    // are alive.
                    tmpTarget = RandomAtk(skillEffectPro.tTargetNum);
                    foreach (HeroFighting heroFighting in tmpTarget)
                    {
                        AddFightTargetInfoList(heroFighting, attackInfo, skillEffectPro.tEffectType);
                    }
                    break;
                // Hits every living enemy with the same x as the chosen target.
                case SkillTargetTypeEnum.SKILL_TARGET_FULL_HORIZONTAL:
                    foreach (HeroFighting heroFighting in enemyList)
                    {
                        if (heroFighting.alive && heroFighting.x == target.x)
                        {
                            AddFightTargetInfoList(heroFighting, attackInfo, skillEffectPro.tEffectType);
                        }
                    }
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_FULL_VERTICAL:
                    foreach (HeroFighting heroFighting in enemyList)
                    {
                        if (heroFighting.alive && heroFighting.y == target.y)
                        {
                            AddFightTargetInfoList(heroFighting, attackInfo, skillEffectPro.tEffectType);
                        }
                    }
                    break;
                // Rows with x 1 and 3 first. The fallback to row 2 runs only if the pending list
                // is still empty, and that list also holds entries from earlier effects of the
                // same skill.
                case SkillTargetTypeEnum.SKILL_TARGET_UP_AND_DOWN:
                    foreach (HeroFighting tmpHeroFighting in enemyList)
                    {
                        if (tmpHeroFighting.alive)
                        {
                            if (tmpHeroFighting.x == 1 || tmpHeroFighting.x == 3)
                            {
                                AddFightTargetInfoList(tmpHeroFighting, attackInfo, skillEffectPro.tEffectType);
                            }
                        }
                    }
                    if (fightTargetInfoList.Count <= 0)
                    {
                        foreach (HeroFighting heroFighting in enemyList)
                        {
                            if (heroFighting.alive && heroFighting.x == 2)
                            {
                                AddFightTargetInfoList(heroFighting, attackInfo, skillEffectPro.tEffectType);
                            }
                        }
                    }
                    break;
                //新增 敌方由前至后优先攻击一列
                case SkillTargetTypeEnum.SKILL_TARGET_FRONT_TO_BACK:
                    // Finds the first y from 1 to 3 that has a living enemy and hits every living
                    // enemy with that y. The reverse loop below searches from 3 down to 1.
                    for (int i = 1; i < 4; i++)
                    {
                        tmpTarget = enemyList.FindAll(o => o.alive && o.y == i);
                        if (tmpTarget.Count > 0)
                        {
                            foreach (HeroFighting heroFighting in tmpTarget)
                            {
                                AddFightTargetInfoList(heroFighting, attackInfo, skillEffectPro.tEffectType);
                            }
                            break;
                        }
                    }
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_BACK_TO_FRONT:
                    for (int i = 3; i > 0; i--)
                    {
                        tmpTarget = enemyList.FindAll(o => o.alive && o.y == i);
                        if (tmpTarget.Count > 0)
                        {
                            foreach (HeroFighting heroFighting in tmpTarget)
                            {
                                AddFightTargetInfoList(heroFighting, attackInfo, skillEffectPro.tEffectType);
                            }
                            break;
                        }
                    }
                    break;
            }
        }
        else
        {
            switch(skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                    Addition additionOne = new Addition(1 + skillEffectPro.tValue1 * 0.001f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddAtk);
                    foreach (HeroFighting heroFighting in selfList)
                    {
                        if (heroFighting.alive)
                        {
                            AddFightTargetInfoList(heroFighting, additionOne, skillEffectPro.tEffectType);
                        }
                    }
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                    Addition additionTwo = new Addition(1 + skillEffectPro.tValue1 * 0.001f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddAtk);
                    AddFightTargetInfoList(this, additionTwo, skillEffectPro.tEffectType);
                    break;
            }
        }
    }

    private void SkillAddAtkInSecond(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo, int currentRound)
    {
        // Conditional bonus on damage already queued. The VERTICAL and HORIZONTAL types add
        // FinalAtk × tValue1 / 1000 to opponent entries in that y or x. The FULL types add it to
        // entries whose x or y group of enemyList, counted without an alive check, holds three
        // heroes.
        if (!skillEffectPro.tIsSelf)
        {
            if (skillEffectPro.tIsNeedJudge)
            {
                switch (skillEffectPro.tTargetType)
                {
                    case SkillTargetTypeEnum.SKILL_TARGET_VERTICAL_FRONT:           //技能目标-垂直1
                        SkillEffectSecondChangeFightTargetInfo(true, 1, skillEffectPro.tValue1);
                        break;
                    case SkillTargetTypeEnum.SKILL_TARGET_VERTICAL_MIDDLE:          //技能目标-垂直2
                        SkillEffectSecondChangeFightTargetInfo(true, 2, skillEffectPro.tValue1);
                        break;
                    case SkillTargetTypeEnum.SKILL_TARGET_VERTICAL_BACK:            //技能目标-垂直3
                        SkillEffectSecondChangeFightTargetInfo(true, 3, skillEffectPro.tValue1);
                        break;
                    case SkillTargetTypeEnum.SKILL_TARGET_HORIZONTAL_FIRST:         //技能目标-水平1
                        SkillEffectSecondChangeFightTargetInfo(false, 1, skillEffectPro.tValue1);
                        break;
                    case SkillTargetTypeEnum.SKILL_TARGET_HORIZONTAL_SECOND:        //技能目标-水平2
                        SkillEffectSecondChangeFightTargetInfo(false, 2, skillEffectPro.tValue1);
                        break;
                    case SkillTargetTypeEnum.SKILL_TARGET_HORIZONTAL_THIRD:         //技能目标-水平3
                        SkillEffectSecondChangeFightTargetInfo(false, 3, skillEffectPro.tValue1);
                        break;
                    case SkillTargetTypeEnum.SKILL_TARGET_FULL_THREE:               //技能目标-三人组
                        for (int i = 0; i < fightTargetInfoList.Count; i++)
                        {
                            int countHorizontal = enemyList.FindAll(o => o.x == fightTargetInfoList[i].heroFighting.x).Count;
                            int countVertical = enemyList.FindAll(o => o.y == fightTargetInfoList[i].heroFighting.y).Count;
                            if ((countHorizontal == 3 || countVertical == 3) && fightTargetInfoList[i].attackInfo != null)
                            {
                                fightTargetInfoList[i].attackInfo.AttackValue += (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
                            }
                        }
                        break;
                    case SkillTargetTypeEnum.SKILL_TARGET_FULL_HORIZONTAL:          //技能目标-横排
                        for (int i = 0; i < fightTargetInfoList.Count; i++)
                        {
                            int count = enemyList.FindAll(o => o.x == fightTargetInfoList[i].heroFighting.x).Count;
                            if (count == 3 && fightTargetInfoList[i].attackInfo != null)
                            {
                                fightTargetInfoList[i].attackInfo.AttackValue += (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
                            }
                        }
                        break;
                    case SkillTargetTypeEnum.SKILL_TARGET_FULL_VERTICAL:            //技能目标-竖排
                        for (int i = 0; i < fightTargetInfoList.Count; i++)
                        {
                            int count = enemyList.FindAll(o => o.y == fightTargetInfoList[i].heroFighting.y).Count;
                            if (count == 3 && fightTargetInfoList[i].attackInfo != null)
                            {
                                fightTargetInfoList[i].attackInfo.AttackValue += (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
                            }
                        }
                        break;
                    // Fewer targets means more damage each. Every opponent damage entry gains
                    // (tTargetNum - entries) × tValue1 / 1000 × FinalAtk. For example, tTargetNum
                    // 3, one entry, tValue1 500 and atk 1000 add 1000.
                    case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                        List<FightTargetInfo> tmpFightTargetList = new List<FightTargetInfo>();
                        foreach (FightTargetInfo tmpFightTargetInfo in fightTargetInfoList)
                        {
                            if (tmpFightTargetInfo.heroFighting.heroCamps != heroCamps && tmpFightTargetInfo.effectTypeEnum == SkillEffectTypeEnum.SKILL_EFFECT_ADD_ATK && !tmpFightTargetList.Contains(tmpFightTargetInfo))
                            {
                                tmpFightTargetList.Add(tmpFightTargetInfo);
                            }
                        }
                        int addValue = (int)((skillEffectPro.tTargetNum - tmpFightTargetList.Count) * skillEffectPro.tValue1 * 0.001f * FinalAtk);
                        foreach (FightTargetInfo tmpFightTargetInfo in tmpFightTargetList)
                        {
                            tmpFightTargetInfo.attackInfo.AttackValue += addValue;
                        }
                        break;
                }
            }
        }
        else
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                    SubTargetAddEffectSelf(skillEffectPro);
                    break;
                // Without SUB_ONE, the self form gives every living ally a ×(1 + tValue1/1000)
                // attack buff.
                default:
                    Addition additionOne = new Addition(1 + skillEffectPro.tValue1 * 0.001f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddAtk);
                    foreach (HeroFighting heroFighting in selfList)
                    {
                        if (heroFighting.alive)
                        {
                            AddFightTargetInfoList(heroFighting, additionOne, skillEffectPro.tEffectType);
                        }
                    }
                    break;
            }
        }
    }

    private void SkillEffectSecondChangeFightTargetInfo(bool isVertical, int targetPos, int value)
    {
        // Adds FinalAtk × value / 1000 to every opponent entry that carries an attackInfo and
        // whose y (when isVertical) or x equals targetPos. Ally entries and buff-only entries are
        // skipped.
        foreach (FightTargetInfo tmpFightTargetInfo in fightTargetInfoList)
        {
            if (tmpFightTargetInfo.heroFighting.heroCamps == heroCamps)
            {
                continue;
            }
            if (isVertical)
            {
                if (tmpFightTargetInfo.heroFighting.y == targetPos)
                {
                    if (tmpFightTargetInfo.attackInfo != null)
                    {
                        tmpFightTargetInfo.attackInfo.AttackValue += (int)(FinalAtk * value * 0.001f);
                    }
                }
            }
            else
            {
                if (tmpFightTargetInfo.heroFighting.x == targetPos)
                {
                    if (tmpFightTargetInfo.attackInfo != null)
                    {
                        tmpFightTargetInfo.attackInfo.AttackValue += (int)(FinalAtk * value * 0.001f);
                    }
                }
            }
        }
    }

    private List<HeroFighting> RandomAtk(int count)
    {
        // Draws up to count distinct living enemies without replacement. It returns fewer when not
        // enough are alive, and an empty list for count 0.
        List<HeroFighting> resultList = new List<HeroFighting>();
        List<HeroFighting> tmpList = new List<HeroFighting>();
        foreach (HeroFighting heroFighting in enemyList)
        {
            if (heroFighting.alive)
            {
                tmpList.Add(heroFighting);
            }
        }

        while (resultList.Count < count)
        {
            if (tmpList.Count > 0)
            {
                int index = UnityEngine.Random.Range(0, tmpList.Count);
                resultList.Add(tmpList[index]);
                tmpList.Remove(tmpList[index]);
            }
            else
            {
                return resultList;
            }
        }
        return resultList;
    }

    private void AddHpInFirst(SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo)
    {
        // Heals FinalAtk × tValue1 / 1000. ALL heals every living ally and LEAST_HP heals the ally
        // with the lowest health ratio; other target types add nothing.
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                foreach (HeroFighting heroFighting in selfList)
                {
                    if (heroFighting.alive)
                    {
                        attackInfo.AttackValue = (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
                        AddFightTargetInfoList(heroFighting, attackInfo, skillEffectPro.tEffectType);
                    }
                }
                break;
            case SkillTargetTypeEnum.SKILL_TARGET_LEAST_HP:
                AddHpForLeastHero(skillEffectPro, skillPro, attackInfo);
                break;
        }
    }

    private void AddHpSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo)
    {
        // VERTICAL_BACK adds the heal bonus to the first pending entry whose hero has y 3, and
        // SUB_ONE scales pending heals by the number of targets.
        if (skillEffectPro.tIsNeedJudge)
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_VERTICAL_BACK:
                    FightTargetInfo tmpTarget = fightTargetInfoList.Find(o => o.heroFighting.y == 3);
                    if (tmpTarget != null)
                    {
                        tmpTarget.attackInfo.AttackValue += (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
                    }
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                    SubTargetAddEffectSelf(skillEffectPro);
                    break;
            }
        }
    }

    private void AddHpForLeastHero(SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo)
    {
        // The lowest current-to-max ratio wins, and ties keep the earlier hero in selfList. For
        // example, 300/1000 (0.3) beats 500/1200 (about 0.42).
        attackInfo.AttackValue = (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
        HeroFighting leastHero = null;
        foreach (HeroFighting heroFighting in selfList)
        {
            if (heroFighting.alive)
            {
                if (leastHero == null)
                {
                    leastHero = heroFighting;
                }
                else
                {
                    float leastHp = leastHero.HeroHp * 1.0f / leastHero.TotalHp;
                    float currentHp = heroFighting.HeroHp * 1.0f / heroFighting.TotalHp;
                    if (currentHp < leastHp)
                    {
                        leastHero = heroFighting;
                    }
                }
            }
        }
        if (leastHero != null)
        {
            AddFightTargetInfoList(leastHero, attackInfo.Clone(), skillEffectPro.tEffectType);
        }
    }

    private void AddDefendFirst(SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo, int currentRound)
    {
        // Defence multiplier of 1 + tValue1/1000 for tRoundNum rounds, so 300 gives ×1.3. ONE puts
        // it on the caster and ALL on every living ally.
        Addition addition = new Addition(1 + skillEffectPro.tValue1 * 0.001f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddDefend);
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
                break;
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                AddAddition(selfList, 1 + skillEffectPro.tValue1 * 0.001f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddDefend, skillEffectPro.tEffectType);
                break;
        }
    }

    private void AddDefendSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo, int currentRound)
    {
        // The unconditional form raises the first pending entry of this effect type by
        // tValue1/1000, so ×1.3 with 200 becomes ×1.5. If no such entry exists, it queues a new
        // buff on the caster.
        if (!skillEffectPro.tIsNeedJudge)
        {
            FightTargetInfo tmpTarget = fightTargetInfoList.Find(o => o.effectTypeEnum == skillEffectPro.tEffectType);
            if (tmpTarget != null)
            {
                tmpTarget.addition.Value += skillEffectPro.tValue1 * 0.001f;
            }
            else
            {
                Addition addition = new Addition(1 + skillEffectPro.tValue1 * 0.001f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddDefend);
                AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
            }
        }
        else
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                    SubTargetAddEffectSelf(skillEffectPro);
                    break;
            }
        }
    }

    private void SkillDizzyFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Stuns only the caster, with a roll of 0..99 compared by <= against tValue1 × 0.1. With
        // 300 that succeeds on 0 to 30, which is 31 values. The stun lasts while IsDizzy sees
        // EndRound after the current round.
        Addition addition = new Addition(skillEffectPro.tValue1 * 0.1f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, false, AdditionType.AddDizzy);
        if (skillEffectPro.tIsSelf)
        {
            int random = UnityEngine.Random.Range(0, 100);
            if (random <= skillEffectPro.tValue1 * 0.1f)
            {
                AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
            }
        }
    }

    private void SkillDizzySecond(HeroFighting target,SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // The self form rolls like SkillDizzyFirst. The opponent form collects distinct opponents
        // from the pending entries, picks tTargetNum of them at random when tIsNeedJudge is set
        // (all otherwise), and rolls each separately. Every stunned hero shares this one Addition
        // object.
        Addition addition = new Addition(skillEffectPro.tValue1 * 0.1f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, false, AdditionType.AddDizzy);
        if (skillEffectPro.tIsSelf)
        {
            int random = UnityEngine.Random.Range(0, 100);
            if (random <= skillEffectPro.tValue1 * 0.1f)
            {
                AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
            }
        }
        else
        {
            List<HeroFighting> tmpHeroList = new List<HeroFighting>();
            for (int i = 0; i < fightTargetInfoList.Count; i++)
            {
                if (fightTargetInfoList[i].heroFighting.heroCamps != heroCamps && !tmpHeroList.Contains(fightTargetInfoList[i].heroFighting))
                {
                    tmpHeroList.Add(fightTargetInfoList[i].heroFighting);
                }
            }
            List<HeroFighting> targetList = new List<HeroFighting>();
            if (skillEffectPro.tIsNeedJudge)
            {
                while (targetList.Count < skillEffectPro.tTargetNum && targetList.Count < tmpHeroList.Count)
                {
                    int index = UnityEngine.Random.Range(0, tmpHeroList.Count);
                    if (!targetList.Contains(tmpHeroList[index]))
                    {
                        targetList.Add(tmpHeroList[index]);
                    }
                }
            }
            else
            {
                targetList = tmpHeroList;
            }
            foreach (HeroFighting tmpTarget in targetList)
            {
                int random = UnityEngine.Random.Range(0, 100);
                if (random <= skillEffectPro.tValue1 * 0.1f)
                {              
                    AddFightTargetInfoList(tmpTarget, addition, skillEffectPro.tEffectType);
                }
            }
        }
    }

    private void ClearGoodBuffFirst()
    {
        
    }

    private void ClearGoodBuffSecond(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Adds a cleanse entry with tValue1 as its count for each pending entry's hero, so a hero
        // with two entries gets two cleanse entries. The heroes are copied out first because the
        // list grows inside the second loop.
        if (!skillEffectPro.tIsNeedJudge)
        {
            List<HeroFighting> tmpList = new List<HeroFighting>();
            for (int i = 0; i < fightTargetInfoList.Count; i++)
            {
                tmpList.Add(fightTargetInfoList[i].heroFighting);
            }
            foreach (HeroFighting tmpHero in tmpList)
            {
                FightTargetInfo info = new FightTargetInfo(tmpHero, skillEffectPro.tEffectType, skillEffectPro.tValue1);
                fightTargetInfoList.Add(info);
            }
        }
    }

    private void ClearCDFirst()
    {

    }

    private void ClearCDSecond(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Gives every hero with a pending entry, on either side, a cooldown reset entry, one per
        // entry. The heroes are copied first because the list grows inside the loop.
        if (!skillEffectPro.tIsNeedJudge)
        {
            List<HeroFighting> tmpList = new List<HeroFighting>();
            foreach (FightTargetInfo fightInfo in fightTargetInfoList)
            {
                tmpList.Add(fightInfo.heroFighting);
            }
            foreach (HeroFighting heroFighting in tmpList)
            {
                FightTargetInfo info = new FightTargetInfo();
                info.heroFighting = heroFighting;
                info.effectTypeEnum = skillEffectPro.tEffectType;
                fightTargetInfoList.Add(info);
            }
        }
    }

    private void SkillSubAtkSecond(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Distinct heroes with pending entries, on either side, get attack ×(1 - tValue1/1000),
        // marked harmful; for example, 200 gives ×0.8.
        if (!skillEffectPro.tIsNeedJudge)
        {
            List<HeroFighting> tmpFightTargetList = new List<HeroFighting>();
            foreach (FightTargetInfo fightInfo in fightTargetInfoList)
            {
                if (!tmpFightTargetList.Contains(fightInfo.heroFighting))
                {
                    tmpFightTargetList.Add(fightInfo.heroFighting);
                }
            }
            float value = 1 - skillEffectPro.tValue1 * 0.001f;
            AddAddition(tmpFightTargetList, value, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddAtk, false, skillEffectPro.tEffectType);
        }
    }

    private void SkillDeffendSkill(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Gives the caster an AddSkillDefend entry that cancels skill hits until its end round.
        // With tIsNeedJudge it does so only if some pending entry would drop its hero to zero.
        // That estimate uses the caster's own FinalDefend and the BeAttacked formula.
        if (skillEffectPro.tIsNeedJudge)
        {
            bool isBad = false;
            foreach (FightTargetInfo info in fightTargetInfoList)
            {
                if (info.attackInfo == null)
                {
                    continue;
                }
                int atkValue = info.attackInfo.AttackValue;
                int costHp = (int)((1 - (float)FinalDefend / ((float)FinalDefend + atkValue)) * atkValue) - heroAdditionData.minHurt;
                if (info.heroFighting.HeroHp - costHp <= 0)
                {
                    isBad = true;
                    break;
                }
            }
            if (isBad)
            {
                Addition addition = new Addition(0, AddWay.Other, currentRound + skillEffectPro.tRoundNum, AdditionType.AddSkillDefend);
                AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
            }
        }
        else
        {
            Addition addition = new Addition(0, AddWay.Other, currentRound + skillEffectPro.tRoundNum, AdditionType.AddSkillDefend);
            AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
        }
    }

    private void SkillClearHarmfulBuffSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Like ClearGoodBuffSecond, but the entries remove harmful buffs: one entry of count
        // tValue1 for each pending entry's hero.
        if (!skillEffectPro.tIsNeedJudge)
        {
            List<HeroFighting> tmpList = new List<HeroFighting>();
            for (int i = 0; i < fightTargetInfoList.Count; i++)
            {
                tmpList.Add(fightTargetInfoList[i].heroFighting);
            }
            foreach (HeroFighting tmpHero in tmpList)
            {
                FightTargetInfo info = new FightTargetInfo(tmpHero, skillEffectPro.tEffectType, skillEffectPro.tValue1);
                fightTargetInfoList.Add(info);
            }
        }
    }
    

    private void SkillAddSkillCritRateSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // The unconditional form adds a flat skill crit rate to the heroes of the chosen side
        // found in the pending entries; SUB_ONE scales existing entries by the number of targets.
        if (!skillEffectPro.tIsNeedJudge)
        {
            AddRateAdditionInSecond(skillEffectPro, AdditionType.AddSkillCritRate, currentRound);
        }
        else
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                    SubTargetAddEffectSelf(skillEffectPro);
                    break;
            }
        }
    }

    private void SkillAddSkillCritRateFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Rate buffs add tValue1 × 0.1 percent points flat, and a negative tValue1 marks the entry
        // harmful. ALL covers the living heroes of one side, and ONE covers the caster or the
        // target.
        bool isGood = skillEffectPro.tValue1 > 0;
        List<HeroFighting> tmpList = new List<HeroFighting>();
        
        switch(skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                tmpList = skillEffectPro.tIsSelf ? selfList : enemyList;
                break;
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                if(skillEffectPro.tIsSelf)
                {
                    tmpList.Add(this);
                }
                else
                {
                    tmpList.Add(target);
                }
                break;
        }
      
        AddAddition(tmpList, skillEffectPro.tValue1 * 0.1f, AddWay.Add, currentRound + skillEffectPro.tRoundNum, AdditionType.AddSkillCritRate, isGood, skillEffectPro.tEffectType);
    }

    private void SkillAddSkillLinkRateFirst(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Only ALL is handled here. Any other target type leaves the list empty, so nothing is
        // queued.
        bool isGood = skillEffectPro.tValue1 > 0;
        List<HeroFighting> tmpList = new List<HeroFighting>();

        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                tmpList = skillEffectPro.tIsSelf ? selfList : enemyList;
                break;            
        }

        AddAddition(tmpList, skillEffectPro.tValue1 * 0.1f, AddWay.Add, currentRound + skillEffectPro.tRoundNum, AdditionType.AddSkillLinkRate, isGood, skillEffectPro.tEffectType);
    }

    private void SkillAddAvoidFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Dodge rate change of tValue1 × 0.1 points on one side or on one hero; for example, 150
        // gives +15 to IsAvoid's percent.
        bool isGood = skillEffectPro.tValue1 > 0;
        List<HeroFighting> tmpList = new List<HeroFighting>();
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                tmpList = skillEffectPro.tIsSelf ? selfList : enemyList;
                break;
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                tmpList.Add(skillEffectPro.tIsSelf ? this : target);
                break;
        }
        AddAddition(tmpList, skillEffectPro.tValue1 * 0.1f, AddWay.Add, currentRound + skillEffectPro.tRoundNum, AdditionType.AddAvoidRate, isGood, skillEffectPro.tEffectType);
    }

    private void SkillAddAvoidSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // The unconditional form adds the dodge rate to heroes found in the pending entries;
        // SUB_ONE scales existing entries by the number of targets.
        if (!skillEffectPro.tIsNeedJudge)
        {
            AddRateAdditionInSecond(skillEffectPro, AdditionType.AddAvoidRate, currentRound);
        }
        else
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                    SubTargetAddEffectSelf(skillEffectPro);
                    break;
            }
        }
    }

    private void SkillAddCritFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Crit rate change of tValue1 × 0.1 points, which IsCrit adds to critRate on normal
        // attacks.
        bool isGood = skillEffectPro.tValue1 > 0;
        List<HeroFighting> tmpList = new List<HeroFighting>();
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                if (skillEffectPro.tIsSelf)
                {
                    tmpList = selfList;
                }
                else
                {
                    tmpList = enemyList;
                }
                break;
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                if (skillEffectPro.tIsSelf)
                {
                    tmpList.Add(this);
                }
                else
                {
                    tmpList.Add(target);
                }
                break;
        }
        AddAddition(tmpList, skillEffectPro.tValue1 * 0.1f, AddWay.Add, currentRound + skillEffectPro.tRoundNum, AdditionType.AddCritRate, isGood, skillEffectPro.tEffectType);
    }

    private void SkillAddCritSecond(HeroFighting taragt, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // SUB_ONE scales existing crit entries by the number of targets; the unconditional form
        // adds crit rate to heroes found in the pending entries.
        if (skillEffectPro.tIsNeedJudge)
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                    SubTargetAddEffectSelf(skillEffectPro);
                    break;
            }
        }
        else
        {
            AddRateAdditionInSecond(skillEffectPro, AdditionType.AddCritRate, currentRound);
        }
    }

    private void SkillAddOrderFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currnetRound)
    {
        // Turn order shift uses tValue1 unscaled, so 10 adds 10 to SortOrder. BeAddBuff then flags
        // the turn queue for sorting again.
        bool isGood = skillEffectPro.tValue1 > 0;
        List<HeroFighting> tmpList = new List<HeroFighting>();
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                if (skillEffectPro.tIsSelf)
                {
                    tmpList = selfList;
                }
                else
                {
                    tmpList = enemyList;
                }
                break;
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                if (skillEffectPro.tIsSelf)
                {
                    tmpList.Add(this);
                }
                else
                {
                    tmpList.Add(target);
                }
                break;
        }
        AddAddition(tmpList, skillEffectPro.tValue1, AddWay.Add, currnetRound + skillEffectPro.tRoundNum, AdditionType.AddOrderSort, isGood, skillEffectPro.tEffectType);
    }

    private void SkillAddOrderSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // The unconditional form shifts turn order for distinct heroes of the chosen side found in
        // the pending entries.
        if (skillEffectPro.tIsNeedJudge)
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                    SubTargetAddEffectSelf(skillEffectPro);
                    break;
            }
        }
        else
        {
            bool isGood = skillEffectPro.tValue1 > 0;
            List<HeroFighting> tmpList = new List<HeroFighting>();
            //技能效果Second Only
            for (int i = 0; i < fightTargetInfoList.Count; i++)
            {
                if (skillEffectPro.tIsSelf)
                {
                    if (fightTargetInfoList[i].heroFighting.heroCamps == heroCamps && !tmpList.Contains(fightTargetInfoList[i].heroFighting))
                    {
                        tmpList.Add(fightTargetInfoList[i].heroFighting);
                    }
                }
                else
                {
                    if (fightTargetInfoList[i].heroFighting.heroCamps != heroCamps && !tmpList.Contains(fightTargetInfoList[i].heroFighting))
                    {
                        tmpList.Add(fightTargetInfoList[i].heroFighting);
                    }
                }
            }
            AddAddition(tmpList, skillEffectPro.tValue1, AddWay.Add, currentRound + skillEffectPro.tRoundNum, AdditionType.AddOrderSort, isGood, skillEffectPro.tEffectType);
        }
    }

    private void SkillAddBlockFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Block rate change of tValue1 × 0.1 points. A successful block halves the damage in
        // BeAttacked.
        bool isGood = skillEffectPro.tValue1 > 0;
        List<HeroFighting> tmpList = new List<HeroFighting>();
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                if (skillEffectPro.tIsSelf)
                {
                    tmpList = selfList;
                }
                else
                {
                    tmpList = enemyList;
                }
                break;
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                if (skillEffectPro.tIsSelf)
                {
                    tmpList.Add(this);
                }
                else
                {
                    tmpList.Add(target);
                }
                break;
        }
        AddAddition(tmpList, skillEffectPro.tValue1 * 0.1f, AddWay.Add, currentRound + skillEffectPro.tRoundNum, AdditionType.AddBlockRate, isGood, skillEffectPro.tEffectType);
    }

    private void SkillAddBlockSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // SUB_ONE scales existing block entries by the number of targets; the unconditional form
        // adds block rate to heroes found in the pending entries.
        if (skillEffectPro.tIsNeedJudge)
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                    SubTargetAddEffectSelf(skillEffectPro);
                    break;
            }
        }
        else
        {
            AddRateAdditionInSecond(skillEffectPro, AdditionType.AddBlockRate, currentRound);
        }
    }

    private void SkillAddTurnAtkFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Adds AddturnAtkRate entries. IsSkillTurnAtk counts any such entry, whatever its Value,
        // so each one grants a full-value counter on every hit while it lasts.
        bool isGood = skillEffectPro.tValue1 > 0;
        List<HeroFighting> tmpList = new List<HeroFighting>();
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                if (skillEffectPro.tIsSelf)
                {
                    tmpList = selfList;
                }
                else
                {
                    tmpList = enemyList;
                }
                break;
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                if (skillEffectPro.tIsSelf)
                {
                    tmpList.Add(this);
                }
                else
                {
                    tmpList.Add(target);
                }
                break;
        }
        AddAddition(tmpList, skillEffectPro.tValue1 * 0.1f, AddWay.Add, currentRound + skillEffectPro.tRoundNum, AdditionType.AddturnAtkRate, isGood, skillEffectPro.tEffectType);
    }

    private void SkillAddTurnAtkSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // The unconditional form adds the counter entry to the heroes of the chosen side found in
        // the pending entries.
        if (!skillEffectPro.tIsNeedJudge)
        {
            AddRateAdditionInSecond(skillEffectPro, AdditionType.AddturnAtkRate, currentRound);
        }
    }

    private void SkillSlienceFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Silence entries carry tValue1 × 0.1 as the percent of rage that ClearSkillWait removes,
        // so 500 gives 50. ALL covers every living enemy, and ONE covers the caster or the target.
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                foreach (HeroFighting heroFgithing in enemyList)
                {
                    if (heroFgithing.alive)
                    {
                        FightTargetInfo info = new FightTargetInfo();
                        info.heroFighting = heroFgithing;
                        info.value = (int)(skillEffectPro.tValue1 * 0.1f);
                        info.effectTypeEnum = skillEffectPro.tEffectType;
                        fightTargetInfoList.Add(info);
                    }
                }
                break;
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                FightTargetInfo info2 = new FightTargetInfo();
                if (skillEffectPro.tIsSelf)
                {
                    info2.heroFighting = this;
                }
                else
                {
                    info2.heroFighting = target;
                }
                info2.value = (int)(skillEffectPro.tValue1 * 0.1f);
                info2.effectTypeEnum = skillEffectPro.tEffectType;
                fightTargetInfoList.Add(info2);
                break;
        }
    }

    private void SkillSlienceSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Adds one silence entry per distinct hero of the chosen side already in the pending
        // entries. The heroes are gathered first because the list grows in the second loop.
        List<HeroFighting> tmpHeroList = new List<HeroFighting>();
        for (int i = 0; i < fightTargetInfoList.Count; i++)
        {
            if (skillEffectPro.tIsSelf)
            {
                if (fightTargetInfoList[i].heroFighting.heroCamps == heroCamps && !tmpHeroList.Contains(fightTargetInfoList[i].heroFighting))
                {
                    tmpHeroList.Add(fightTargetInfoList[i].heroFighting);
                }
            }
            else
            {
                if (fightTargetInfoList[i].heroFighting.heroCamps != heroCamps && !tmpHeroList.Contains(fightTargetInfoList[i].heroFighting))
                {
                    tmpHeroList.Add(fightTargetInfoList[i].heroFighting);
                }
            }
        }
        foreach (HeroFighting heroFighting in tmpHeroList)
        {
            FightTargetInfo info = new FightTargetInfo();
            info.heroFighting = heroFighting;
            info.value = (int)(skillEffectPro.tValue1 * 0.1f);
            info.effectTypeEnum = skillEffectPro.tEffectType;
            fightTargetInfoList.Add(info);
        }
    }

    private void SkillCostEnergyFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Rage drain entries carry tValue1 unscaled as the amount CostEnergy removes. ALL covers
        // living enemies, and ONE covers the caster or the target.
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                foreach (HeroFighting heroFighting in enemyList)
                {
                    if (heroFighting.alive)
                    {
                        FightTargetInfo info = new FightTargetInfo();
                        info.heroFighting = heroFighting;
                        info.value = skillEffectPro.tValue1;
                        info.effectTypeEnum = skillEffectPro.tEffectType;
                        fightTargetInfoList.Add(info);
                    }
                }
                break;
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                FightTargetInfo info2 = new FightTargetInfo();
                if (skillEffectPro.tIsSelf)
                {
                    info2.heroFighting = this;
                }
                else
                {
                    info2.heroFighting = target;
                }
                info2.value = skillEffectPro.tValue1;
                info2.effectTypeEnum = skillEffectPro.tEffectType;
                fightTargetInfoList.Add(info2);
                break;
        }
    }

    private void SkillCostEnergySecond(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // The unconditional form adds one rage drain entry per distinct hero of the chosen side
        // found in the pending entries.
        if (!skillEffectPro.tIsNeedJudge)
        {
            List<HeroFighting> tmpHeroList = new List<HeroFighting>();
            for (int i = 0; i < fightTargetInfoList.Count; i++)
            {
                if (skillEffectPro.tIsSelf)
                {
                    if (fightTargetInfoList[i].heroFighting.heroCamps == heroCamps && !tmpHeroList.Contains(fightTargetInfoList[i].heroFighting))
                    {
                        tmpHeroList.Add(fightTargetInfoList[i].heroFighting);
                    }
                }
                else
                {
                    if (fightTargetInfoList[i].heroFighting.heroCamps != heroCamps && !tmpHeroList.Contains(fightTargetInfoList[i].heroFighting))
                    {
                        tmpHeroList.Add(fightTargetInfoList[i].heroFighting);
                    }
                }
            }
            foreach (HeroFighting heroFighting in tmpHeroList)
            {
                FightTargetInfo info = new FightTargetInfo();
                info.heroFighting = heroFighting;
                info.value = skillEffectPro.tValue1;
                info.effectTypeEnum = skillEffectPro.tEffectType;
                fightTargetInfoList.Add(info);
            }
        }
    }

    private void SkillCostDefendSecound(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Distinct heroes of the chosen side found in the pending entries get defence ×(1 -
        // tValue1/1000), marked harmful; for example, 300 gives ×0.7.
        if (!skillEffectPro.tIsNeedJudge)
        {
            List<HeroFighting> tmpHeroList = new List<HeroFighting>();
            for(int i=0;i<fightTargetInfoList.Count;i++)
            {
                if(skillEffectPro.tIsSelf)
                {
                    if(fightTargetInfoList[i].heroFighting.heroCamps == heroCamps && !tmpHeroList.Contains(fightTargetInfoList[i].heroFighting))
                    {
                        tmpHeroList.Add(fightTargetInfoList[i].heroFighting);
                    }
                }
                else
                {
                    if(fightTargetInfoList[i].heroFighting.heroCamps != heroCamps && !tmpHeroList.Contains(fightTargetInfoList[i].heroFighting))
                    {
                        tmpHeroList.Add(fightTargetInfoList[i].heroFighting);
                    }
                }
            }
            AddAddition(tmpHeroList, 1 - skillEffectPro.tValue1 * 0.001f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddDefend, false, skillEffectPro.tEffectType);
        }
    }

    private void SuckBloodFirst(SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo)
    {
        // Heals the caster FinalAtk × tValue1 / 1000. Only the ONE target type queues the heal.
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                attackInfo.AttackValue = (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
                AddFightTargetInfoList(this, attackInfo, skillEffectPro.tEffectType);        
                break;
        }
    }

    private void SuckBloodSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo)
    {
        // The heal grows with the number of distinct opponents hit. The per-target amount is
        // truncated first and then multiplied, so 1000 atk, tValue1 150 and three targets heal
        // 450.
        List<HeroFighting> tmpHeroList = new List<HeroFighting>();
        for (int i = 0; i < fightTargetInfoList.Count; i++)
        {
            if (fightTargetInfoList[i].heroFighting.heroCamps != heroCamps && !tmpHeroList.Contains(fightTargetInfoList[i].heroFighting))
            {
                tmpHeroList.Add(fightTargetInfoList[i].heroFighting);
            }
        }
        attackInfo.AttackValue = (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f) * tmpHeroList.Count;
        AddFightTargetInfoList(this, attackInfo, skillEffectPro.tEffectType);                
    }

    private void SkillAddHitRateFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Hit rate change of tValue1 × 0.1 points, which IsHit adds to hitRate before a normal
        // attack.
        bool isGood = skillEffectPro.tValue1 > 0;
        List<HeroFighting> tmpList = new List<HeroFighting>();
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                if (skillEffectPro.tIsSelf)
                {
                    tmpList = selfList;
                }
                else
                {
                    tmpList = enemyList;
                }
                break;
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                if (skillEffectPro.tIsSelf)
                {
                    tmpList.Add(this);
                }
                else
                {
                    tmpList.Add(target);
                }
                break;
        }
        AddAddition(tmpList, skillEffectPro.tValue1 * 0.1f, AddWay.Add, currentRound + skillEffectPro.tRoundNum, AdditionType.AddHitRate, isGood,skillEffectPro.tEffectType);
    }

    private void SkillAddHitRateSecond(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // The unconditional form adds hit rate to heroes found in the pending entries; SUB_ONE
        // scales existing entries by the number of targets.
        if (!skillEffectPro.tIsNeedJudge)
        {
            AddRateAdditionInSecond(skillEffectPro, AdditionType.AddHitRate, currentRound);
        }
        else
        {
            if (skillEffectPro.tTargetType == SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE)
            {
                switch (skillEffectPro.tTargetType)
                {
                    case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                        SubTargetAddEffectSelf(skillEffectPro);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 增加免伤效果
    /// </summary>
    void SkillAddProtectFirst(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // The shield is worth tValue1/1000 of the unmultiplied max health. In Arena and Plunder,
        // whose TotalHp is multiplied by the FIGHTING_HPMULTIPLE value, TotalHp is first divided by
        // it. With 5000 base health, a multiple of 2 and tValue1 200, that gives 1000 in every mode.
        switch(skillEffectPro.tTargetType)
        {         
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                Addition addition = new Addition(0, AddWay.Other, currentRound + skillEffectPro.tRoundNum, AdditionType.AddProtect);
                var totalHpValue = (GlobalModule.Instance.playerFightingWith == FightingWith.Arena || GlobalModule.Instance.playerFightingWith == FightingWith.Plunder) ? ((int)(TotalHp / Singleton<UserDataManager>.Instance.downLoadDataManager.mFightingValuePowerDic[FightingValuePowerEnum.FIGHTING_HPMULTIPLE].tValue)) : TotalHp;
                addition.Value = (int)(totalHpValue * skillEffectPro.tValue1 * 0.001f);
                AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
                break;
        }
    }

    private void SkillDeffendNormaAtk(SkillEffectPro skillEffectPro, SkillPro skillPro,  int currentRound)
    {
        // Gives the caster an AddNormalAtk entry that cancels normal hits until its end round.
        // With tIsNeedJudge it does so only if a pending entry would drop its hero to zero,
        // estimated the same way as SkillDeffendSkill.
        if (skillEffectPro.tIsNeedJudge)
        {
            bool isBad = false;
            foreach (FightTargetInfo info in fightTargetInfoList)
            {
                if (info.attackInfo == null)
                {
                    continue;
                }
                int atkValue = info.attackInfo.AttackValue;
                int costHp = (int)((1 - (float)FinalDefend / ((float)FinalDefend + atkValue)) * atkValue) - heroAdditionData.minHurt;
                if (info.heroFighting.HeroHp - costHp <= 0)
                {
                    isBad = true;
                    break;
                }
            }
            if (isBad)
            {
                Addition addition = new Addition(0, AddWay.Other, currentRound + skillEffectPro.tRoundNum, AdditionType.AddNormalAtk);
                AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
            }
        }
        else
        {
            Addition addition = new Addition(0, AddWay.Other, currentRound + skillEffectPro.tRoundNum, AdditionType.AddNormalAtk);
            AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
        }
    }

    void SkillCostHpFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo, int currentRound)
    {
        // Self-damage of tValue1/1000 of current health, never a crit. For example, 2000 health
        // with 100 costs 200, applied later by SkillEffectAdd as a negative heal.
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                attackInfo.AttackValue =(int)(HeroHp * skillEffectPro.tValue1 * 0.001f);
                attackInfo.isCrit = false;
                AddFightTargetInfoList(this, attackInfo, skillEffectPro.tEffectType);
                break;
        }
    }
    
    void SubTargetAddEffectSelf(SkillEffectPro skillEffectPro)
    {
        // Bonus for fewer targets. It counts pending entries of this effect type on the chosen
        // side and raises each of them by (tTargetNum - count) × step. The step is tValue1 × 0.1
        // for rates (truncated), tValue1 for order, tValue1/1000 for attack and defence
        // multipliers, and FinalAtk × tValue1/1000 on attackInfo for heals.
        List<FightTargetInfo> tmpFightTargetList = new List<FightTargetInfo>();
        foreach (FightTargetInfo fightInfo in fightTargetInfoList)
        {
            if (skillEffectPro.tIsSelf)
            {
                if (fightInfo.heroFighting.heroCamps == heroCamps)
                {
                    if (fightInfo.effectTypeEnum == skillEffectPro.tEffectType && !tmpFightTargetList.Contains(fightInfo))
                    {
                        tmpFightTargetList.Add(fightInfo);
                    }
                }
            }
            else
            {
                if (fightInfo.heroFighting.heroCamps != heroCamps)
                {
                    if (fightInfo.effectTypeEnum == skillEffectPro.tEffectType && !tmpFightTargetList.Contains(fightInfo))
                    {
                        tmpFightTargetList.Add(fightInfo);
                    }
                }
            }
        }
        float value = (int)((skillEffectPro.tTargetNum - tmpFightTargetList.Count) * skillEffectPro.tValue1 * 0.1f);
        if (skillEffectPro.tEffectType == SkillEffectTypeEnum.SKILL_EFFECT_ADD_ORDER)
        {
            value = (skillEffectPro.tTargetNum - tmpFightTargetList.Count) * skillEffectPro.tValue1;
        }
        else if (skillEffectPro.tEffectType == SkillEffectTypeEnum.SKILL_EFFECT_ADD_HP)
        {
            value = (int)((skillEffectPro.tTargetNum - tmpFightTargetList.Count) * skillEffectPro.tValue1 * 0.001f * FinalAtk);
            foreach (FightTargetInfo tmpTarget in tmpFightTargetList)
            {
                tmpTarget.attackInfo.AttackValue += (int)value;
            }
            return;
        }
        else if (skillEffectPro.tEffectType == SkillEffectTypeEnum.SKILL_EFFECT_ADD_ATK || skillEffectPro.tEffectType == SkillEffectTypeEnum.SKILL_EFFECT_ADD_DEFENED)
        {
            // Multiplier step for attack and defence: tTargetNum 5, two entries and tValue1 100
            // raise each multiplier by 0.3.
            value = (skillEffectPro.tTargetNum - tmpFightTargetList.Count) * skillEffectPro.tValue1 * 0.001f;
        }
        foreach (FightTargetInfo tmpTarget in tmpFightTargetList)
        {
            tmpTarget.addition.Value += value;
        }
    }

    /// <summary>
    /// 这里添加的是buff效果
    /// </summary>
    private void AddAddition(List<HeroFighting> heroList, float value, AddWay addWay, int endRound, AdditionType type, SkillEffectTypeEnum effectType)
    {
        // Short form that marks the buff as good.
        AddAddition(heroList, value, addWay, endRound, type, true, effectType);
    }

    /// <summary>
    /// 这里添加的是buff效果
    /// </summary>
    private void AddAddition(List<HeroFighting> heroList, float value, AddWay addWay, int endRound, AdditionType type, bool isGood, SkillEffectTypeEnum effectType)
    {
        // Builds a separate Addition for each living hero, so each can expire or be cleansed on
        // its own; dead heroes are skipped.
        foreach (HeroFighting heroFighting in heroList)
        {
            if (heroFighting.alive)
            {
                Addition addition = new Addition(value, addWay, endRound, isGood, type);
                AddFightTargetInfoList(heroFighting, addition, effectType);
            }
        }
    }

    /// <summary>
    /// 目标信息中包括伤害信息(这个是伤害值)
    /// </summary>
    /// <param name="target"></param>
    /// <param name="attackInfo"></param>
    private void AddFightTargetInfoList(HeroFighting target, AttackInfo attackInfo, SkillEffectTypeEnum effectType)
    {
        // Damage and heal entries are queued with a clone of attackInfo, which the Second handlers
        // later adjust entry by entry.
        HeroFighting.FightTargetInfo tmpInfo = new FightTargetInfo(target, attackInfo.Clone(), effectType);
        fightTargetInfoList.Add(tmpInfo);
    }

    /// <summary>
    /// 这里添加的是Buff信息（addition伤害值）
    /// </summary>
    private void AddFightTargetInfoList(HeroFighting target, Addition addition, SkillEffectTypeEnum effectType)
    {
        // Buff entries hold the Addition itself, so later changes to its Value by the Second
        // handlers show up when it is applied.
        HeroFighting.FightTargetInfo tmpInfo = new FightTargetInfo(target, effectType, addition);
        fightTargetInfoList.Add(tmpInfo);
    }

    /// <summary>
    /// 按次数重增伤害
    /// </summary>
    private void AddFightTargetInfoList(HeroFighting target, AttackInfo attackInfo, SkillEffectPro skillEffectPro)
    {
        // One entry per tAtkNum, so a three-hit effect queues three damage entries on the same
        // hero; tAtkNum 0 queues none.
        for (int i = 0; i < skillEffectPro.tAtkNum; i++)
        {
            AddFightTargetInfoList(target, attackInfo.Clone(), skillEffectPro.tEffectType);
        }
    }

    void AddRateAdditionInSecond(SkillEffectPro skillEffectPro,AdditionType additonType, int currentRound)
    {
        // Gathers distinct heroes of the chosen side from the pending entries and gives each a
        // flat rate buff of tValue1 × 0.1 points. A negative tValue1 marks it harmful.
        bool isGood = skillEffectPro.tValue1 > 0;
        List<HeroFighting> tmpList = new List<HeroFighting>();
        for (int i = 0; i < fightTargetInfoList.Count; i++)
        {
            if (skillEffectPro.tIsSelf)
            {
                if (fightTargetInfoList[i].heroFighting.heroCamps == heroCamps && !tmpList.Contains(fightTargetInfoList[i].heroFighting))
                {
                    tmpList.Add(fightTargetInfoList[i].heroFighting);
                }
            }
            else
            {
                if (fightTargetInfoList[i].heroFighting.heroCamps != heroCamps && !tmpList.Contains(fightTargetInfoList[i].heroFighting))
                {
                    tmpList.Add(fightTargetInfoList[i].heroFighting);
                }
            }
        }
        AddAddition(tmpList, skillEffectPro.tValue1 * 0.1f, AddWay.Add, currentRound + skillEffectPro.tRoundNum, additonType, isGood, skillEffectPro.tEffectType);
    }

    /// <summary>
    /// One pending effect on one hero. Damage and heal entries fill attackInfo, buff entries fill
    /// addition, and cleanse, silence and rage drain entries use value. SkillEffectAdd reads the
    /// field that matches effectTypeEnum.
    /// </summary>
    private class FightTargetInfo
    {
        public SkillEffectTypeEnum effectTypeEnum;
        public HeroFighting heroFighting;
        public AttackInfo attackInfo;
        public Addition addition;
        public int value;
        public FightTargetInfo()
        {

        }
        public FightTargetInfo(HeroFighting heroFighting, AttackInfo attackInfo)
        {
            this.attackInfo = attackInfo;
            this.heroFighting = heroFighting;
        }
        public FightTargetInfo(HeroFighting heroFighting, SkillEffectTypeEnum type, int value)
        {
            this.heroFighting = heroFighting;
            this.effectTypeEnum = type;
            this.value = value;
        }
        public FightTargetInfo(HeroFighting heroFighting, SkillEffectTypeEnum type, Addition addition)
        {
            this.heroFighting = heroFighting;
            this.effectTypeEnum = type;
            this.addition = addition;
        }
        public FightTargetInfo(HeroFighting heroFighting, AttackInfo attackInfo, SkillEffectTypeEnum skillEffectTypeEnum)
            : this(heroFighting, attackInfo)
        {
            this.effectTypeEnum = skillEffectTypeEnum;
        }
    }
}
