/*
 * Runs one turn-based battle between two troops of up to five heroes each. Start calls Init, which
 * reads user and config data, picks music and background for the battle mode, fills the hero slots
 * with SetTroop, sorts every hero into one turn order and starts the battle coroutine.
 * BeginFighting is the turn loop. It checks for a result, takes the next attacker from GetAttacker
 * and a target from GetTarget, then plays the turn in StartMove. A normal attack ends by calling
 * BeginFighting again. When one side's total HP reaches zero, the result is sent for the current
 * mode, and a server reply opens the result panel. Every animation wait goes through the static
 * GetWaitTime, which scales configured times by fightingSpeed on the shared Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class FightingManager : MonoBehaviour
{
    /// <summary>
    /// Hero slot arrays for each camp. SetTroop fills them from index 0 and touches indices 0 to 4,
    /// so each needs at least five entries. Slots left unused get alive set to false, are
    /// deactivated and get seatId -1.
    /// </summary>
    public HeroFighting[] selfHero;
    public HeroFighting[] enemyHero;
    public Transform dieParent;
    public TroopInit selfInit;
    public TroopInit enemyInit;
    public HeroTexManager heroTexManager;
    /// <summary>
    /// Maps a seat id to the hero placed there, one map per camp, rebuilt by SetTroop. GetTarget,
    /// the remaining-HP writers and GetFightScore look heroes up here.
    /// </summary>
    public Dictionary<int, HeroFighting> selfHeroDic;
    public Dictionary<int, HeroFighting> enemyHeroDic;
    public int maxEnergy = 8;
    public static string enemyName = null;
    public GameObject row;
    /// <summary>
    /// Multiplier applied to every configured wait by GetWaitTime. It is set to the reciprocal of
    /// the chosen speed value, so a higher speed value gives shorter waits.
    /// </summary>
    public float fightingSpeed = 1f;
    public SpeedUpInfo[] speedUpInfoList;
    public UIToggle autoFightingBtn;
    public PlayerBaseInfo selfInfo;
    public PlayerBaseInfo enemyInfo;
    public UITexture bgUpTex;
    public UITexture bgDownTex;
    public UITexture bgTitleTex;
    public GameObject quitFightingBtn;
    public UISprite roundProcess;
    public GameObject canAutoFightingSprite;
    public UILabel roundLabel;
    /// <summary>
    /// Heroes of both camps in turn order. SortHero sorts them by SortOrder, highest first, and
    /// currentAttacker indexes into this list.
    /// </summary>
    public List<HeroFighting> allHero;
    public Action newRoundStart;
    public Action attackerChange;
    public SkillLinkShowManager skillLinkShowManger;
    public int[,] targetMatrix;
    /// <summary>
    /// Index of the next allHero entry to examine for a turn. After a pick it sits just past the
    /// chosen hero, and Update uses it to drive the round progress bar.
    /// </summary>
    private int currentAttacker;
    public int enemyBeCostEnergy;
    public int selfBeCostEnergy;
    /// <summary>
    /// When true, the next SortHero call reorders allHero. It is set at start-up and at each new
    /// round, and every SortHero call clears it.
    /// </summary>
    public bool needReSort;
    private int round;
    private int selfTotalHp;
    private int enemyTotalHp;
    private bool selfWin;
    private bool isShowWinOrLosePanel;
    /// <summary>
    /// One-based count of turns within the current round. BeginFighting passes it to the dialogue
    /// lookup before StartMove increments it.
    /// </summary>
    private int currentOrder;
    /// <summary>
    /// True while the quit confirmation is open. BeginFighting starts no turn while it is set,
    /// which pauses the loop.
    /// </summary>
    public bool isWaitingQuit;
    /// <summary>
    /// Records whether the latest BeginFighting call found a quit prompt open. CancelQuit uses this
    /// to know it must restart the halted loop.
    /// </summary>
    private bool isStoppedByQuit;
    private bool isCustomFighting;
    public bool isAutoFighting;
    /// <summary>
    /// Remaining enemy HP in thousandths of the starting total, computed only for plunder results.
    /// </summary>
    public int enemyHpRate;
    public Dictionary<string, Texture> textureList;
    public bool IsWin
    {
        get
        {
            return selfWin;
        }
    }

    public int Round
    {
        get
        {
            return round;
        }
    }

    public int CurrentAttacker
    {
        get
        {
            return currentAttacker;
        }
    }

    /// <summary>
    /// Counts living heroes of both camps together.
    /// </summary>
    public int AliveCount
    {
        get
        {
            List<HeroFighting> alive = allHero.FindAll(hero => hero.alive);
            return alive.Count;
        }
    }
    /// <summary>
    /// Set in Awake and OnEnable, cleared in OnDisable. The static GetWaitTime reads the speed
    /// through it, so waits can only be computed while a manager is enabled.
    /// </summary>
    public static FightingManager Instance;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        isWaitingQuit = false;
        isShowWinOrLosePanel = false;
        Init();
        Resources.UnloadUnusedAssets();

        // Handlers are attached after Init has already started the battle coroutine. That
        // coroutine's first step runs no earlier than the next frame.
        UIEventListener.Get(autoFightingBtn.gameObject).onClick = AutoFighting;
        UIEventListener.Get(speedUpInfoList[0].gameObject).onClick = SpeedUp;
    }

    private void Init()
    {
        textureList = new Dictionary<string, Texture>();
        needReSort = true;
        currentAttacker = 0;
        skillLinkShowManger.gameObject.SetActive(false);
        enemyBeCostEnergy = 0;
        selfBeCostEnergy = 0;
        // Target preference per attacker seat. Row index is attacker seatId minus 1, and each
        // entry plus 1 is an enemy seat id, tried in order. Attackers in seats 1–3 try 1 to 9.
        // Seats 4–6 try 4,5,6, then 1,2,3, then 7,8,9. Seats 7–9 try 7,8,9, then 4,5,6, then
        // 1,2,3.
        targetMatrix = new int[,] { 
        { 0, 1, 2, 3, 4, 5, 6, 7, 8 },
        { 0, 1, 2, 3, 4, 5, 6, 7, 8 },
        { 0, 1, 2, 3, 4, 5, 6, 7, 8 },
        { 3, 4, 5, 0, 1, 2, 6, 7, 8 },
        { 3, 4, 5, 0, 1, 2, 6, 7, 8 },
        { 3, 4, 5, 0, 1, 2, 6, 7, 8 },
        { 6, 7, 8, 3, 4, 5, 0, 1, 2 },
        { 6, 7, 8, 3, 4, 5, 0, 1, 2 },
        { 6, 7, 8, 3, 4, 5, 0, 1, 2 }, };
        canAutoFightingSprite.gameObject.SetActive(false);
        // The auto-battle toggle is shown and restored from the saved setting only when the user
        // level reaches the configured unlock level. Otherwise auto stays off.
        int userLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        int openLv = Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_BATTLE_AUTO_OPEN_LV].tValue;
        if (userLv >= openLv)
        {
            autoFightingBtn.gameObject.SetActive(true);
            isAutoFighting = (Singleton<UserDataManager>.Instance.mUserAttr.tIsOpenAutoBattle==1);
            autoFightingBtn.value = isAutoFighting;
        }
        else
        {
            isAutoFighting = false;
        }

        // A saved speed level of 0 counts as step 1, and guide fights always use step 2. Step 3
        // also raises the target frame rate to 40.
        int step = 1;
        if (Singleton<UserDataManager>.Instance.mUserAttr.tBattleSpeedLv == 0)
        {
            step = 1;
        }
        else
        {
            step = Singleton<UserDataManager>.Instance.mUserAttr.tBattleSpeedLv;
        }

        if (GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting)
        {
            step = 2;
        }

        if (step == 3)
        {
            Application.targetFrameRate = 40;
        }

        // If the configured value for the chosen step is 2, fightingSpeed becomes 0.5 and every
        // wait is halved.
        fightingSpeed = 1/GetSpeedValue(step);
        speedUpInfoList[0].InitFirst(step, false);
        speedUpInfoList[1].Hide();
        speedUpInfoList[2].Hide();
        // The quit button is hidden while the guide progress id is anything but NULL.
        if (Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum != GuildeProIdEnum.NULL)
        {
            quitFightingBtn.gameObject.SetActive(false);
        }

        allHero = new List<HeroFighting>();
        round = 1;
        roundLabel.text = round.ToString();
        roundProcess.fillAmount = 0;
        row.SetActive(false);
        UIEventListener.Get(quitFightingBtn).onClick = QuitFighting;
        AudioManager.Instance.PlayAudio(4010);
        TroopBattleManager tbm = Singleton<UserDataManager>.Instance.troopDataManager;
        Dictionary<int, TroopSeatData> tsdList = tbm.mTroopSeatDataList;

        PopViewManager.CreatePopPanel("Fighting/LeadTalkPop");

        if (GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting)
        {
            LeadHelper.Instance.ShowLaber(1);
        }

        string bgUp = string.Empty;
        string bgDown = string.Empty;
        // Chooses music and background names per mode. For Level and GuideFighting, a nonzero
        // tCustomGateProId swaps the own troop to the custom seat data and marks the fight as
        // custom, which later stops SetRemainRankerToData. A configured background of "0" leaves
        // the name empty, so no texture is loaded.
        switch (GlobalModule.Instance.playerFightingWith)
        {
            case FightingWith.Level:
            case FightingWith.GuideFighting:
                if (GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting)
                {
                    AudioManager.Instance.PlayMusic(2000);
                }
                else
                {
                    AudioManager.Instance.PlayMusic(2002);
                }

                if (Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[GlobalModule.Instance.currentGate].tCustomGateProId != 0)
                {
                    tsdList = tbm.mCustomGateTroopSeatDataList;
                    isCustomFighting = true;
                }
                GatePro gp = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[GlobalModule.Instance.currentGate];
                if (gp.tBGUp != "0")
                {
                    bgUp = gp.tBGUp;
                }
                if (gp.tBGDown != "0")
                {
                    bgDown = gp.tBGDown;
                }
                break;
            case FightingWith.Elite:
                AudioManager.Instance.PlayMusic(2002);
                ElitePro ep = Singleton<UserDataManager>.Instance.downLoadDataManager.mEliteProList[GlobalModule.Instance.currentGate];
                if (ep.tBGUp != "0")
                {
                    bgUp = ep.tBGUp;
                }
                if (ep.tBGDown != "0")
                {
                    bgDown = ep.tBGDown;
                }
                break;
            case FightingWith.Arena:
                bgUp = "shang03";
                bgDown = "xia08";
                AudioManager.Instance.PlayMusic(2000);
                break;
            case FightingWith.Plunder:
                bgUp = "shang03";
                bgDown = "xia07";
                AudioManager.Instance.PlayMusic(2001);
                break;
            case FightingWith.Actity:
                AudioManager.Instance.PlayMusic(2002);
                if (Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro != null)
                {
                    bgUp = Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro.tBGUp.Trim();
                    bgDown = Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro.tBGDown.Trim();
                }
                else
                {
                    bgUp = "shang03";
                    bgDown = "xia07";
                }
                break;
            default:
                bgUp = "shang03";
                bgDown = "xia07";
                AudioManager.Instance.PlayMusic(2002);
                break;
        }
        enemyInfo.nameLabel.text = GlobalModule.Instance.fightingTargetUserNickName;
        // Loads the upper background and, under the same name with "_1" appended, the title
        // texture. A failed load leaves the texture already set.
        if (!string.IsNullOrEmpty(bgUp))
        {
            Texture tex = Resources.Load("FightingBackground/" + bgUp) as Texture;
            if (tex != null)
            {
                bgUpTex.mainTexture = tex;
            }
            tex = Resources.Load("FightingBackground/" + bgUp + "_1") as Texture;
            if (tex != null)
            {
                bgTitleTex.mainTexture = tex;
            }
        }
        if (!string.IsNullOrEmpty(bgDown))
        {
            Texture tex = Resources.Load("FightingBackground/" + bgDown) as Texture;
            if (tex != null)
            {
                bgDownTex.mainTexture = tex;
            }
        }
        // Order matters here. SetTroop fills allHero before SortHero runs, and GetTotalHp needs
        // the alive flags set so the first totals become the HP bars' starting values.
        SetTroop(selfHero, tsdList, Camps.Self);
        SetTroop(enemyHero, tbm.mEnemyTroopSeatDataList, Camps.Enemy);

        selfInit.Init(selfHero, Camps.Self);
        enemyInit.Init(enemyHero, Camps.Enemy);
        SortHero();

        GetTotalHp();
        selfInfo.initHp = selfTotalHp;
        enemyInfo.initHp = enemyTotalHp;
        selfInfo.UpdateHp(selfTotalHp);
        enemyInfo.UpdateHp(enemyTotalHp);
        selfInfo.nameLabel.text = Singleton<UserDataManager>.Instance.mUserAttr.tNickName;
        // With round still 1, this makes the first StartMove play the opening delay.
        currentOrder = 1;

        StartCoroutine(StartFighting());
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Places up to five living heroes of one camp into the slot array and the camp's seat map, and
    /// appends them to allHero. Entries with no hero data or with HP 0 are skipped. Any living
    /// heroes beyond the fifth are ignored.
    /// </summary>
    private void SetTroop(HeroFighting[] heroFightingList, Dictionary<int, TroopSeatData> troopSeatData, Camps camp)
    {
        int heroCount = 0;
        Dictionary<int, HeroFighting> d;
        if (camp == Camps.Self)
        {
            selfHeroDic = new Dictionary<int, HeroFighting>();
            d = selfHeroDic;
        }
        else
        {
            enemyHeroDic = new Dictionary<int, HeroFighting>();
            d = enemyHeroDic;
        }
        List<TroopSeatData> tsdList = new List<TroopSeatData>();
        for (int i = 1; i < 4; ++i)
        {
            for (int j = 1; j < 4; ++j)
            {
                // Seats are read in the order 1,4,7,2,5,8,3,6,9. For example, i=2 and j=3 gives
                // (3-1)*3+2 = 8.
                int seatId = (j - 1) * 3 + i;
                if (troopSeatData.ContainsKey(seatId))
                {
                    tsdList.Add(troopSeatData[seatId]);
                }
            }
        }
        foreach (TroopSeatData troopSeatDataItem in tsdList)
        {
            if (troopSeatDataItem.mHeroData != null && troopSeatDataItem.mHeroData.Hp > 0)
            {
                if (heroCount >= 5)
                {
                    break;
                }
                heroFightingList[heroCount].gameObject.SetActive(true);
                heroFightingList[heroCount].Init(troopSeatDataItem, camp);
                // If a seat id is already mapped, the first hero keeps it, but the later hero is
                // still placed and joins allHero.
                if (!d.ContainsKey(troopSeatDataItem.tSeatId))
                {
                    d.Add(troopSeatDataItem.tSeatId, heroFightingList[heroCount]);
                }
                allHero.Add(heroFightingList[heroCount]);
                ++heroCount;
            }
        }
        // Disables the remaining slots so that GetTotalHp and the loops over selfHero skip them.
        for (int i = heroCount; i < 5; ++i)
        {
            heroFightingList[i].alive = false;
            heroFightingList[i].gameObject.SetActive(false);
            heroFightingList[i].seatId = -1;
        }
    }

    /// <summary>
    /// A zero-second wait still defers the first turn to a later frame, after Init and Start have
    /// finished.
    /// </summary>
    private IEnumerator StartFighting()
    {
        yield return new WaitForSeconds(0f);
        BeginFighting();
    }

    /// <summary>
    /// Writes each placed own hero's remaining ranker count back to the troop seat entry with the
    /// same seat id. Seat -1, seats missing from the troop data and seats without hero data are
    /// skipped.
    /// </summary>
    public void SetRemainRankerToData()
    {

        Dictionary<int, TroopSeatData> tsdList = Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList;
        //自定义关卡记录战斗前的队伍
        if (isCustomFighting)
        {
            return;
        }
        foreach (HeroFighting hero in selfHeroDic.Values)
        {
            int key = hero.seatId;
            if (key != -1 && tsdList.ContainsKey(key) && tsdList[key].mHeroData != null)
            {
                tsdList[key].tRankerNum = hero.GetRemainRanker();
            }
        }
    }

    /// <summary>
    /// Array index i holds the HP of enemy seat i+1, and seats with no placed enemy get 0. For
    /// example, with enemies only in seats 2 and 5, indices 1 and 4 get HP and the rest get 0. HP
    /// is written whatever the alive flag.
    /// </summary>
    public void SetRemainGateRankerNum()
    {
        GateData gd = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData;
        for (int i = 0; i < gd.mGateHeroHp.Length; ++i)
        {
            if (enemyHeroDic.ContainsKey(i + 1))
            {
                gd.mGateHeroHp[i] = enemyHeroDic[i + 1].HeroHp;
            }
            else
            {
                gd.mGateHeroHp[i] = 0;
            }
        }
    }

    /// <summary>
    /// Uses the same index-to-seat mapping as the gate version, but dead heroes are also written as
    /// 0.
    /// </summary>
    public void SetRemainDevilRankerNum(ActivityDevilData p)
    {
        for (int i = 0; i < p.mHeroHp.Length; ++i)
        {
            if (enemyHeroDic.ContainsKey(i + 1) && enemyHeroDic[i + 1].alive)
            {
                p.mHeroHp[i] = enemyHeroDic[i + 1].HeroHp;
            }
            else
            {
                p.mHeroHp[i] = 0;
            }
        }
    }

    /// <summary>
    /// Plays one turn. Every wait except the opening one comes from GetWaitTime, so battle speed
    /// scales it.
    /// </summary>
    public IEnumerator StartMove(HeroFighting attacker, HeroFighting target)
    {
        // The very first turn waits 0.5 s, shows the intro, then waits 1 s. These two waits are
        // fixed and not scaled by speed.
        if (round == 1 && currentOrder == 1)//第一轮第一人开始战斗
        {
            yield return new WaitForSeconds(0.5f);
            heroTexManager.ShowFighting();
            yield return new WaitForSeconds(1f);
        }
        currentOrder++;
        // The normal-attack animation runs only when the attacker is neither waiting on a skill
        // nor in a skill link.
        if (!attacker.isWaitSkill && !attacker.isSkillLink)
        {
            heroTexManager.ShowHero(attacker, target);
            yield return new WaitForSeconds(GetWaitTime(FightingTimeTypeEnum.HERO_COMEOUT_WAITTIME));

            attacker.rankerLeader.MovePosition(target.rankerLeader, GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME));

            // Bow attackers apply the attack as the move starts. They then wait the move and fight
            // times before the attack and hit animations, and one more fight time before
            // returning.
            if (attacker.heroData.mRankerPro.tRankerType == RankerTypeEnum.RANKER_TYPE_BOWS)
            {
                attacker.Fighting(target);
                yield return new WaitForSeconds(GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME));
                yield return new WaitForSeconds(GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME));

                attacker.rankerLeader.StartFighting();

                target.rankerLeader.BeAttacked();
                row.gameObject.SetActive(false);
                attacker.rankerLeader.FightingOver();
                yield return new WaitForSeconds(GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME));
                attacker.rankerLeader.MoveBackOver();
            }
            else
            {
                // Melee attackers attack on arrival. The fight time is split in two halves around
                // the target's hit reaction, followed by the move-back time.
                yield return new WaitForSeconds(GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME));

                attacker.rankerLeader.StartFighting();

                attacker.Fighting(target);

                yield return new WaitForSeconds(GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME) * 1 / 2f);

                target.rankerLeader.BeAttacked();

                yield return new WaitForSeconds(GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME) / 2f);

                attacker.rankerLeader.FightingOver();
                row.gameObject.SetActive(false);

                yield return new WaitForSeconds(GetWaitTime(FightingTimeTypeEnum.HERO_MOVE_BACK_TIME));

                attacker.rankerLeader.MoveBackOver();
            }

            // Continues the loop by starting the next turn.
            GuideShow(attacker, target);
        }
        else
        {
            // Skill turns hand off to FightingWithSkill, and this coroutine does not call
            // BeginFighting on that path.
            attacker.FightingWithSkill(target);
        }
    }

    /// <summary>
    /// Ends a normal-attack turn by calling BeginFighting for the next one.
    /// </summary>
    private void GuideShow(HeroFighting attacker, HeroFighting target)
    {
        HeroFighting moveHero = null;
        if (attacker.heroCamps == Camps.Self)
        {
            moveHero = attacker;
        }
        else
        {
            moveHero = target;
        }
        BeginFighting();
    }

    /// <summary>
    /// Shows the auto-battle hint only when auto is off, the feature is unlocked and some living
    /// own hero has its skill-ready or skill-wait sprite active. In guide fights it returns before
    /// touching the hint.
    /// </summary>
    private void SetAutoFightingTips()
    {
        if (GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting)
        {
            return;
        }
        if (canAutoFightingSprite.gameObject.activeSelf)
        {
            canAutoFightingSprite.gameObject.SetActive(false);
        }
        int userLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        int openLv = Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_BATTLE_AUTO_OPEN_LV].tValue;
        if (!isAutoFighting && userLv >= openLv)
        {
            for (int i = 0; i < selfHero.Length; ++i)
            {
                if (selfHero[i].alive)
                {
                    if (selfHero[i].canSkillSprite.gameObject.activeSelf || selfHero[i].skillWaitSprite.activeSelf)
                    {
                        canAutoFightingSprite.gameObject.SetActive(true);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Entry point for each turn, called from StartFighting, GuideShow and CancelQuit. It does
    /// nothing once WinOrLose reports a result or while a quit prompt is pending. In Level and
    /// guide fights, PlayDialogue may show dialogue for this gate, round and order and then start
    /// the turn from its callback. A false return means no dialogue, so the turn starts at once.
    /// </summary>
    public void BeginFighting()
    {
        SetAutoFightingTips();
        // Read before any early exit, so CancelQuit can tell whether this call halted the loop.
        isStoppedByQuit = isWaitingQuit;
        if (!WinOrLose() && !isWaitingQuit)
        {
            HeroFighting attacker = GetAttacker();
            HeroFighting target = GetTarget(attacker);
            if (GlobalModule.Instance.playerFightingWith == FightingWith.Level || GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting)
            {
                Action fightingCallBack = () =>
                    {
                        StartCoroutine( StartMove(attacker, target));	

                    };
                if (!LeadHelper.Instance.PlayDialogue(GlobalModule.Instance.currentGate, Round, currentOrder, fightingCallBack))
                {
                    StartCoroutine(StartMove(attacker, target));	
                }
            }
            else
            {
                StartCoroutine(StartMove(attacker, target));	
            }

        }
    }

    /// <summary>
    /// Swap sort, highest SortOrder first. kp always holds allHero[i]. For example, orders [1,3,2]
    /// become [3,1,2] after the first pass and [3,2,1] after the second. It runs only when
    /// needReSort is set, and the flag is cleared either way.
    /// </summary>
    public void SortHero()
    {
        if (needReSort)
        {
            HeroFighting kp = null;
            for (int i = 0; i < allHero.Count; ++i)
            {
                kp = allHero[i];
                for (int j = i + 1; j < allHero.Count; ++j)
                {
                    if (allHero[i].SortOrder < allHero[j].SortOrder)
                    {
                        allHero[i] = allHero[j];
                        allHero[j] = kp;
                        kp = allHero[i];
                    }
                }
            }
        }
        needReSort = false;
    }

    /// <summary>
    /// Returns the next living hero that is neither dizzy nor passed, or null when no heroes are
    /// placed.
    /// </summary>
    private HeroFighting GetAttacker()
    {
        if (allHero.Count == 0)
        {
            return null;
        }
        // Running past the end starts a new round. The index and order reset, the round label
        // advances, newRoundStart listeners run, and a re-sort is requested so the SortHero call
        // below reorders allHero.
        if (currentAttacker >= allHero.Count)
        {
            currentAttacker = 0;
            currentOrder = 1;
            round++;
            roundLabel.text = round.ToString();
            int getEnergy = round <= maxEnergy ? round : maxEnergy;
            if (newRoundStart != null)
            {
                newRoundStart();
            }
            needReSort = true;
            roundProcess.fillAmount = 0;
        }
        SortHero();
        for (int i = currentAttacker; i < allHero.Count; ++i)
        {
            // The index advances for every hero examined, including skipped ones, so the next call
            // resumes just after the returned hero.
            currentAttacker++;
            if (allHero[i].alive && !allHero[i].IsDizzy && !allHero[i].isPassed)
            {
                if (attackerChange != null)
                {
                    attackerChange();
                }
                return allHero[i];
            }
        }
        // No eligible hero remains this round, so currentAttacker now equals the count and the
        // recursive call starts the next round.
        return GetAttacker();
    }

    /// <summary>
    /// Tries enemy seats in the order given by the attacker's row of targetMatrix and returns the
    /// first living hero found. For example, an attacker in seat 5 tries seats 4,5,6, then 1,2,3,
    /// then 7,8,9. It returns null if no enemy is alive.
    /// </summary>
    public HeroFighting GetTarget(HeroFighting attacker)
    {
        Dictionary<int, HeroFighting> heroDic;
        if (attacker.heroCamps == Camps.Self)
        {
            heroDic = enemyHeroDic;
        }
        else
        {
            heroDic = selfHeroDic;
        }
        for (int i = 0; i < 9; ++i)
        {
            int seatId = targetMatrix[attacker.seatId - 1, i] + 1;
            if (heroDic.ContainsKey(seatId) && heroDic[seatId].alive)
            {
                return heroDic[seatId];
            }
        }
        return null;
    }

    /// <summary>
    /// Refreshes the totals and HP bars, then decides. The enemy side is checked first, so both
    /// sides at zero counts as a win, and selfWin is set only on that path. In Level and guide
    /// fights, a true return from PlayEndDialogue means the result is sent from its callback after
    /// the dialogue. Otherwise the result is sent at once.
    /// </summary>
    public bool WinOrLose()
    {
        GetTotalHp();
        if (enemyTotalHp == 0)
        {
            selfWin = true;
            if (GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting || GlobalModule.Instance.playerFightingWith == FightingWith.Level)
            {
                if(LeadHelper.Instance.PlayEndDialogue(GlobalModule.Instance.currentGate,()=>{
                    StartCoroutine(SendWinOrLoseToServer(true));                    	
                }))
                {
                    return true;
                }
            }
            StartCoroutine(SendWinOrLoseToServer(true));	
            return true;
        }
        else if (selfTotalHp == 0)
        {
            if (GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting || GlobalModule.Instance.playerFightingWith == FightingWith.Level)
            {
                if (LeadHelper.Instance.PlayEndDialogue(GlobalModule.Instance.currentGate, () =>
                {
                    StartCoroutine(SendWinOrLoseToServer(false));
                }))
                {
                    return true;
                }
            }
            StartCoroutine(SendWinOrLoseToServer(false));	
            return true;
        }
        return false;
    }

    /// <summary>
    /// Looks up the score row whose total matches the number of own heroes placed and whose death
    /// count matches those now dead. For example, 4 placed with 1 dead matches tTotalNum 4 and
    /// tDieNum 1. It returns 0 when no row matches.
    /// </summary>
    public int GetFightScore()
    {
        int totalCount = selfHeroDic.Count;
        int aliveCount = 0;
        foreach (int key in selfHeroDic.Keys)
        {
            if (selfHeroDic[key].alive)
            {
                aliveCount++;
            }
        }
        FightingScorePro fsp = Singleton<UserDataManager>.Instance.downLoadDataManager.mFightingScoreProList.Find(o => o.tTotalNum == totalCount && o.tDieNum == (totalCount - aliveCount));
        if (fsp != null)
        {
            return fsp.tScore;
        }
        return 0;
    }

    private IEnumerator SendWinOrLoseToServer(bool isWin)
    {
        // Once a server reply has opened the result panel, later calls send nothing.
        if (isShowWinOrLosePanel)
        {
            yield break;
        }
        yield return new WaitForSeconds(1f);//等一秒发送
        // A quit prompt still open when the result is decided is closed, and its flag is cleared.
        if (isWaitingQuit)
        {
            isWaitingQuit = false;
            PopViewManager.CloseSecondPop("WindowTips");
        }
        if (LeadHelper.Instance != null)
        {
            LeadHelper.Instance.TipClick(null);
        }
        if (GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting)
        {
            LeadHelper.Instance.ShowLaber(2);
        }
        else
        {
            // Outside guide fights, a current guide step whose send type is battle is finished
            // here.
            GuideData gd = Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData;
            if (gd.mGuildeProIdEnum != GuildeProIdEnum.NULL && gd.mGuidePro.mGuideSendTypeEnum == GuideSendTypeEnum.GUIDE_SEND_TYPE_BATTLE)
            {
                Singleton<UserDataManager>.Instance.mGuideDataManager.GuideProFinish(GuideSendTypeEnum.GUIDE_SEND_TYPE_BATTLE);
            }
        }
        switch (GlobalModule.Instance.playerFightingWith)
        {
            case FightingWith.Arena:
                Singleton<SendPacket>.Instance.ARENA_BATTLE_OVER(isWin ? 1 : 0);
                break;
            case FightingWith.Level:
                // Level results save the enemies' remaining HP first. Test levels open the result
                // panel locally instead of sending.
                SetRemainGateRankerNum();
                if (!GlobalModule.Instance.isTestLevel)
                {
                    Singleton<SendPacket>.Instance.GATE_WIN(GlobalModule.Instance.currentGate, isWin ? 1 : 0, GetFightScore());
                }
                else
                {
                    PopViewManager.CreatePopPanel("Fighting/WinOfLosePanel");
                }
                break;
            case FightingWith.Elite:
                Singleton<SendPacket>.Instance.ELITE_BATTLE_OVER(GlobalModule.Instance.currentGate, isWin ? 1 : 0);
                break;
            case FightingWith.Plunder:
                // Uses the totals from the latest GetTotalHp. For example, 300 remaining of 1200
                // gives 250.
                enemyHpRate = (int)((((float)enemyTotalHp) / enemyInfo.initHp) * 1000);
                Singleton<SendPacket>.Instance.PLUNDER_BATTLE_OVER(isWin ? 1 : 0, enemyHpRate);
                break;
            case FightingWith.Actity:
                ActivityBattleOver(isWin);
                break;
            // Guide fights send no result.
            case FightingWith.GuideFighting:
                break;
        }
    }

    /// <summary>
    /// Sends the activity result by the type of the activity entered. An unknown activity id or an
    /// unhandled type only logs and sends nothing.
    /// </summary>
    private void ActivityBattleOver(bool isWin)
    {
        int activityId = Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterActivityId;  //活动ID
        ActivityPro ap = null;

        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityProList.ContainsKey(activityId))
        {
            ap = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityProList[activityId];
        }
        else
        {
            Debuger.LogError("SendWinOrLoseToServer activityPro not found, activityProId = " + activityId);
            return;
        }
        switch (ap.tType)
        {
            case ActivityTypeEnum.ACTIVITY_TYPE_ADVANCE:
                int activityAdvanceId = Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterAdvanceId; //深渊关卡ID
                int activityAdvanceEliteId = Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterAdvanceEliteId; //深渊精英ID
                Singleton<SendPacket>.Instance.ADVACNE_BATTLE_OVER(activityAdvanceId, activityAdvanceEliteId, isWin ? 1 : 0);
                break;
            case ActivityTypeEnum.ACTIVITY_TYPE_DEVIL:
                // If the devil data for this activity is missing, a tip is shown and the lobby is
                // loaded instead of sending.
                ActivityDevilData d = null;
                if (Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityDevilDataList.ContainsKey(ap.tModuleId))
                {
                    d = Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityDevilDataList[ap.tModuleId];
                }
                else
                {
                    GlobalModule.Instance.ShowTextTips("活动五点刷新，昨天的活动已经到期了");
                    GlobalModule.Instance.LoadLevel("Lobby");
                    return;
                }
                SetRemainDevilRankerNum(d);
                Singleton<SendPacket>.Instance.DEVIL_BATTLE_OVER(d.tDevilId, isWin ? 1 : 0);
                break;
            case ActivityTypeEnum.ACTIVITY_TYPE_TREASURE:
                Singleton<SendPacket>.Instance.TREASURE_BATTLE_OVER(Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterTreasureProId, isWin ? 1 : 0);
                break;
            default:
                Debuger.LogError("activityPro type err, type = " + ap.tType + " activityId = " + activityId);
                return;
        }
    }

    /// <summary>
    /// Sums HeroHp over living slots of both arrays, so disabled slots are skipped, and pushes both
    /// totals to the HP bars. Every win check and every quit press refreshes the bars this way.
    /// </summary>
    private void GetTotalHp()
    {
        selfTotalHp = 0;
        enemyTotalHp = 0;
        for (int i = 0; i < selfHero.Length; ++i)
        {
            if (selfHero[i].alive)
            {
                selfTotalHp += selfHero[i].HeroHp;
            }
        }
        for (int i = 0; i < enemyHero.Length; ++i)
        {
            if (enemyHero[i].alive)
            {
                enemyTotalHp += enemyHero[i].HeroHp;
            }
        }
        selfInfo.UpdateHp(selfTotalHp);
        enemyInfo.UpdateHp(enemyTotalHp);
    }

    /// <summary>
    /// Does nothing when both totals are zero. Otherwise it sets isWaitingQuit, which halts the
    /// loop at its next BeginFighting, and opens the confirmation prompt.
    /// </summary>
    private void QuitFighting(GameObject sender)
    {
        GetTotalHp();
        if ((selfTotalHp + enemyTotalHp) == 0)
        {
            return;
        }
        else
        {
            isWaitingQuit = true;
            GlobalModule.Instance.ShowTips("您确定要逃跑吗？", EnsureQuitFighting, CancelQuit);
        }
    }

    /// <summary>
    /// Sends a loss unless selfWin is already set, because WinOrLose has already started the win
    /// send in that case.
    /// </summary>
    private void EnsureQuitFighting()
    {
        isWaitingQuit = false;
        if (!IsWin)
        {
            StartCoroutine(SendWinOrLoseToServer(false));
        }
    }

    private void CancelQuit()
    {
        isWaitingQuit = false;
        // 只有等待逃跑时停下的回合才在这里继续，进行中的回合结束时自己继续
        if (isStoppedByQuit)
        {
            BeginFighting();
        }
    }

    /// <summary>
    /// Subscribes to packet events while enabled, so result replies reach OnReceive. OnDisable
    /// removes the handler and clears Instance.
    /// </summary>
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
        Instance = this;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
        Instance = null;
    }

    /// <summary>
    /// The shake duration is the configured skill shake time scaled by battle speed.
    /// </summary>
    public void ShakeCamera()
    {
        Vector3 originPosition = Camera.main.transform.TransformPoint(new Vector3(30f, 20f, 0));
        iTween.ShakePosition(Camera.main.gameObject, originPosition, GetWaitTime(FightingTimeTypeEnum.SKILL_SHAKETIME));
    }

    /// <summary>
    /// Any battle-over reply opens the result panel and sets the flag that makes later result sends
    /// exit early.
    /// </summary>
    void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.GATE_WIN:
            case Opcodes.ARENA_BATTLE_OVER:
            case Opcodes.ELITE_BATTLE_OVER:
            case Opcodes.PLUNDER_BATTLE_OVER:
            case Opcodes.ADVACNE_BATTLE_OVER:
            case Opcodes.DEVIL_BATTLE_OVER:
            case Opcodes.TREASURE_BATTLE_OVER:
                PopViewManager.CreatePopPanel("Fighting/WinOfLosePanel");
                isShowWinOrLosePanel = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Moves the progress bar toward the share of this round's heroes examined. For example, 3 of
    /// 10 gives 0.3. It only grows, at 0.3 per second, and Init and each new round reset it to 0.
    /// </summary>
    void Update()
    {
        float a = (float)currentAttacker / allHero.Count;
        if (Mathf.Abs(roundProcess.fillAmount - a) > 0.005f)
        {
            if (roundProcess.fillAmount - a < 0)
            {
                roundProcess.fillAmount += 0.3f * Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Toggles the speed menu. Closing hides both extra options. Opening shows the two speeds other
    /// than the current one, each enabled if allowed.
    /// </summary>
    private void SpeedUp(GameObject sender)
    {
        Debuger.Log(speedUpInfoList[0].isOpen);
        if (speedUpInfoList[0].isOpen)
        {
            Debuger.Log(speedUpInfoList[0].isOpen + "Close");
            speedUpInfoList[0].isOpen = false;
            speedUpInfoList[1].Hide();
            speedUpInfoList[2].Hide();
        }
        else
        {
            speedUpInfoList[0].isOpen = true;
            Debuger.Log(speedUpInfoList[0].isOpen + "Open");

            int vipLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
            VipLvPro vipPro = null;
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList.ContainsKey(vipLv))
            {
                vipPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList[vipLv];
            }

            // The allowed maximum is 2 if the user level reaches the configured level, else 1,
            // raised to the VIP row's tSpeedLv when that is higher. For example, level too low
            // with tSpeedLv 3 gives 3.
            int maxStep = 1;

            int userLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
            int openLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BATTLE_AUTO_SPEED_LV2);
            if (userLv >= openLv)
            {
                maxStep = 2;
            }

            if (vipPro != null)
            {
                maxStep = maxStep > vipPro.tSpeedLv ? maxStep : vipPro.tSpeedLv;
            }

            // If the current speed is 2, the list becomes {1, 3}, so with a maximum of 2, speed 1
            // is offered enabled and speed 3 disabled.
            List<int> list = new List<int> { 1, 2, 3 };
            list.RemoveAll(o => o == speedUpInfoList[0].currentValue);
            speedUpInfoList[1].Init(list[0], maxStep >= list[0] ? true : false);
            speedUpInfoList[2].Init(list[1], maxStep >= list[1] ? true : false);
        }
    }

    /// <summary>
    /// Maps steps 1 to 3 to their configured speed values; any other step gives 0.
    /// </summary>
    private float GetSpeedValue(int step)
    {
        var fightingValuePowerDic = Singleton<UserDataManager>.Instance.downLoadDataManager.mFightingValuePowerDic;
        switch (step)
        {
            case 1:
                return fightingValuePowerDic[FightingValuePowerEnum.FIGHTING_SPEEDONE].tValue;
            case 2:
                return fightingValuePowerDic[FightingValuePowerEnum.FIGHTING_SPEEDTWO].tValue;
            case 3:
                return fightingValuePowerDic[FightingValuePowerEnum.FIGHTING_SPEEDTHREE].tValue;
        }
        return 0f;
    }

    /// <summary>
    /// For an enabled option, it becomes the current speed, updates fightingSpeed and the frame
    /// rate (40 for step 3, 30 otherwise) and notifies the server. For a disabled option, a
    /// requirement tip is shown and the menu closes.
    /// </summary>
    public void SpeedChange(SpeedUpInfo info)
    {
        if (info.isOpen)
        {
            speedUpInfoList[0].InitFirst(info.currentValue, false);
            speedUpInfoList[1].Hide();
            speedUpInfoList[2].Hide();
            fightingSpeed = 1 / GetSpeedValue(info.currentValue);
            Debuger.Log(GetSpeedValue(info.currentValue));
            if (info.currentValue == 3)
            {
                Application.targetFrameRate = 40;
            }
            else
            {
                Application.targetFrameRate = 30;
            }
            Singleton<SendPacket>.Instance.BATTLE_CHANGE_SPEED(info.currentValue);
        }
        else
        {
            string str = "VIP等级达到{0}级开启{1}级加速！";
            string str2 = "VIP等级达到{0}级或玩家等级达到{1}级开启{2}级加速！";
            List<VipLvPro> list = Singleton<UserDataManager>.Instance.mVipDataManager.GetVipLvPro();
            // The tip uses the first VIP row whose tSpeedLv equals the chosen step. Step 2 also
            // names the user-level threshold.
            var vipPro = list.Find(o => o.tSpeedLv == info.currentValue);
            if (info.currentValue == 2)
            {
                GlobalModule.Instance.ShowTextTips(string.Format(str2, vipPro.tLv, Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_BATTLE_AUTO_SPEED_LV2].tValue, info.currentValue));
            }
            else
            {
                GlobalModule.Instance.ShowTextTips(string.Format(str, vipPro.tLv, vipPro.tSpeedLv));
            }
            speedUpInfoList[0].isOpen = false;
            speedUpInfoList[1].Hide();
            speedUpInfoList[2].Hide();
        }
    }

    /// <summary>
    /// Below the unlock level, it shows a tip, turns the toggle back off and sends nothing.
    /// Otherwise it follows the toggle. Turning auto on hides the hint and calls ActiveSkill on
    /// each living own hero, and every accepted click notifies the server.
    /// </summary>
    private void AutoFighting(GameObject sender)
    {
        int userLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        int openLv = Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_BATTLE_AUTO_OPEN_LV].tValue;

        if (userLv < openLv)
        {
            string str = "等级达到{0}级开启！";
            GlobalModule.Instance.ShowTextTips(string.Format(str, openLv));
            autoFightingBtn.value = false;
            return;
        }

        isAutoFighting = autoFightingBtn.value;
        if (isAutoFighting)
        {
            canAutoFightingSprite.gameObject.SetActive(false);
            for (int i = 0; i < selfHero.Length; ++i)
            {
                if (selfHero[i].alive)
                {
                    selfHero[i].ActiveSkill();
                }
            }
        }
        Singleton<SendPacket>.Instance.BATTLE_CHANGE_AUTO();
    }

    /// <summary>
    /// Ids 1 to 5 map to own slots 0 to 4, and larger ids give null.
    /// </summary>
    public GameObject GetGuideObjById(int id)
    {
        if (id <= 5)
        {
            return selfHero[id - 1].gameObject;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Returns the configured time for the type multiplied by fightingSpeed, or 0 when the type has
    /// no entry. A zero multiplier is replaced with 0.1 first. For example, a configured 1.0 s at
    /// multiplier 0.5 gives 0.5 s.
    /// </summary>
    public static float GetWaitTime(FightingTimeTypeEnum typeEnum)
    {
        if (Instance.fightingSpeed == 0)
        {
            Instance.fightingSpeed = 0.1f;
        }
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mFightingTimePro.ContainsKey(typeEnum))
        {
            return Singleton<UserDataManager>.Instance.downLoadDataManager.mFightingTimePro[typeEnum].tValue * Instance.fightingSpeed; 
        }
        else
        {
            return 0;
        }
    }
}
