/*
 * Drives the main lobby screen. On start it wires button clicks to handlers that open named popup
 * panels, fills the header labels from the shared UserDataManager singleton, and sends the player
 * to the screen a finished fight should return to. While the object is enabled, server packets
 * arrive through PacketManager.OnReceiveEvent. Depending on the opcode they trigger a full value
 * refresh, a red-dot recount, chat updates or a restart of the stamina loop. Two self-restarting
 * coroutines tick once per second, one for the war-protection countdown and one for stamina
 * recovery. The menu scroll view slides away and back with iTween, and HideBoxCollider turns
 * menuCollider off when a slide tween completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LobbyManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy or ResetInstance. Code such as PillageFunc reaches the
    /// lobby through it, and it is null while no lobby object is alive.
    /// </summary>
    public static LobbyManager Instance
        = null;

    /// <summary>
    /// Clears only the static reference and leaves this object alive; Instance stays null until
    /// another LobbyManager runs Awake.
    /// </summary>
    public void ResetInstance()
    {
        Instance = null;
        Debuger.LogError("Reset Lobby Instance");
    }

    public UILabel nameLabel;
    public UILabel levelLabel;
    public UILabel expLabel;

    public UILabel workerNameLabel;
    public UILabel workerNumLabel;

    public UILabel silverMaxNumLabel;
    public UILabel silverLabel;

    public UILabel forageMaxNumLabel;
    public UILabel forageLabel;

    public UILabel goldLabel;
    public UILabel mailNumLab;
    public UILabel chatNumLab;
    public UILabel chatMiniLab;
    public UISprite chatBtnBackGround;
    public UILabel vipLevelLabel;

    public UILabel exploitMaxLabel;
    public UILabel exploitLabel;

    public UILabel heroBanneretLabel;

    public UILabel registNumLabel;

    //任务数量
    public UILabel missionNumLabel;

    public UILabel totalTipsNumLabel;

    //和平时间倒计时
    public UILabel defendTimeLabel;
    public UILabel muscleLabel;
    public UILabel RewardLabel;
    public UILabel PayNumLabel;
    public UILabel fightingEffectLabel;

    //红点
    public UILabel lobbyBtnTipsLabel;
    public UILabel heroBtnTipsLabel;
    public UILabel funcBtnTipsLabel;
    public GameObject menuScrollView;
    public BoxCollider menuCollider;
    public TweenPosition bottomBtns;

    //底部按钮
    public GameObject troopSettingsBtn;
    public GameObject MissionBtn;
    public GameObject gateSelectBtn;
    public GameObject addWorkerBtn;
    public GameObject addGoldBtn;
    public GameObject vipBtn;
    public GameObject openMailBox;
    public GameObject openChatWindow;
    public GameObject openChatMini;
    public GameObject chatNumsprite;
    public UILabel fightingBtnTipsLabel;
    public GameObject mailNumSprite;
    public GameObject LuckyBox;
    public GameObject payAndVipPanel;
    public GameObject registerBtn;
    public SystemChat systemChat;

    public GameObject RankBtn;
    public GameObject PlotBtn;
    public GameObject SetupBtn;
    public GameObject addMuscleBtn;
    public GameObject buySliverBtn;
    public GameObject buyExploitBtn;
    public GameObject settingsBtn;
    public GameObject homeBtn;
    public UserAttrInfo forageInfo;
    public UserAttrInfo sliverInfo;
    public UserAttrInfo exploitInfo;
    public UserAttrInfo expInfo;
    public SelectLevelManager selectLevelManager;
    public WineManager wineManager;
    public ArenaManager arenaManager;
    public UIButton OpenBtn;
    public UIProgressBar expscroll;
    public UISprite headPic;
    public UIProgressBar exploitBar;
    public GameObject chipUpBtn;
    /// <summary>
    /// Collects callbacks from JumpToTarget calls. JumpToTargetFinish invokes all of them together
    /// and then clears the field, so each callback runs for one centering only.
    /// </summary>
    private Action JumpToTargetFinishAction;
    /// <summary>
    /// Invoked with no arguments at the end of InitStart and InitValueChange, after the labels
    /// already hold the fresh values.
    /// </summary>
    public InfoChangeDelegate infoChange;
    /// <summary>
    /// Raised by RefreshTipsNum after every red-dot badge has been recomputed.
    /// </summary>
    public Action tipsCountChange;
    /// <summary>
    /// MenuCenterOver searches this list for the toggle whose controledObj name equals the name of
    /// the centered child.
    /// </summary>
    public List<LobbyMenuToggle> lobbyMenuToggleList;
    public UICenterOnChild mCenterOnChild;

    /// <summary>
    /// Because Awake runs before any Start, Instance is set before other objects' Start methods
    /// run. The collider starts disabled and is switched on only while the menu slides.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        mCenterOnChild.onStart += MenuCenterOver;
        menuCollider.enabled = false;
    }

    /// <summary>
    /// Stopping coroutines here ends the per-second countdown and stamina loops, which would
    /// otherwise keep restarting themselves.
    /// </summary>
    private void OnDestroy()
    {
        Instance = null;
        StopAllCoroutines();
    }

    private void Start()
    {
        AudioManager.Instance.SetBool();
        homeBtn.gameObject.SetActive(false);
        settingsBtn.gameObject.SetActive(true);
        AudioManager.Instance.PlayMusic(2004);
        // Most buttons get their handler by assignment, which replaces any earlier onClick.
        // homeBtn uses += instead, so a handler already attached to it keeps running alongside
        // BackToHome.
        UIEventListener.Get(troopSettingsBtn).onClick = Shopping;
        UIEventListener.Get(gateSelectBtn).onClick = SelectLevel;
        UIEventListener.Get(openMailBox).onClick = MailBox;
        UIEventListener.Get(openChatMini).onClick = OpenChatMini;

        UIEventListener.Get(LuckyBox).onClick = LuckyBoxGame;
        UIEventListener.Get(payAndVipPanel).onClick = PayAndVid;
        UIEventListener.Get(registerBtn).onClick = GetRegister;
        UIEventListener.Get(RankBtn).onClick = OnCkickRankBtn;
        UIEventListener.Get(PlotBtn).onClick = OnCkickPlotBtn;
        UIEventListener.Get(SetupBtn).onClick = OnCkickSetupBtn;
        UIEventListener.Get(MissionBtn).onClick = OnClickMissionBtn;
        UIEventListener.Get(addWorkerBtn).onClick = AddWorker;
        UIEventListener.Get(addMuscleBtn).onClick = BuyMuscle;

        UIEventListener.Get(homeBtn).onClick += BackToHome;
        UIEventListener.Get(chipUpBtn).onClick = ChipUp;
        // InitStart fills the header, red dots and both timers before any guide, fight-return or
        // announcement popup is created below.
        InitStart();
        ChatMiniLab();
        RefreshChatNum();
        // Only one guide path runs. If the main guide progress is not at its base value, the guide
        // popup opens directly; otherwise a pending triggered guide is shown through CreateGuide.
        if (Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum != GuildeProIdEnum.GUIDE_PRO_ID_BASE)
        {
            PopViewManager.CreateChildPopPanel("Lobby/NoviceLeadPop", PopViewManager.Instance.transform);
        }
        else if (Singleton<UserDataManager>.Instance.mGuideDataManager.mTriggerGuideEnum != GuildeProIdEnum.GUIDE_PRO_ID_BASE)
        {
            CreateGuide();
        }
        // Reads and then resets GlobalModule's fight info, so a return-from-fight jump happens on
        // this Start only.
        FightingJump();
        // The flag is set right after the panel is created, so later Starts skip the announcement
        // while it stays true.
        if (!Singleton<UserDataManager>.Instance.isAnounced)
        {
            PopViewManager.CreateSecondPopPanel("Lobby/Announcement");
            Singleton<UserDataManager>.Instance.isAnounced = true;
        }
    }
    /// <summary>
    /// 打开 升级皮肤
    /// </summary>
    private void ChipUp(GameObject go)
    {
        PopViewManager.CreatePopPanel("Lobby/ChipUpPanel");
    }

    private void GetRewardFuc(GameObject go)
    {
        //在线领取奖励
        PopViewManager.CreatePopPanel("Lobby/OnLineRewardPanel");
    }
    /// <summary>
    /// Reuses an existing NoviceLead by reactivating it and calling Create. Only when none exists
    /// does it open a new guide popup, and then only if a triggered guide is pending.
    /// </summary>
    public void CreateGuide()
    {
        if (null != NoviceLead.instance)
        {
            NoviceLead.instance.gameObject.SetActive(true);
            NoviceLead.instance.Create();
            return;
        }

        if (Singleton<UserDataManager>.Instance.mGuideDataManager.mTriggerGuideEnum != GuildeProIdEnum.GUIDE_PRO_ID_BASE)
        {
            PopViewManager.CreateChildPopPanel("Lobby/NoviceLeadPop", PopViewManager.Instance.transform);
        }
    }

    /// <summary>
    /// Centers the scroll view on the target's parent rather than on the target itself, and queues
    /// onFinish to run when the centering reports finished.
    /// </summary>
    public void JumpToTarget(GameObject target, Action onFinish)
    {
        JumpToTargetFinishAction += onFinish;
        mCenterOnChild.onFinished += JumpToTargetFinish;
        mCenterOnChild.CenterOn(target.transform.parent);
    }
    /// <summary>
    /// Unsubscribes itself after running, so later centerings, for example from swipes, do not
    /// re-invoke callbacks that have already run.
    /// </summary>
    private void JumpToTargetFinish()
    {
        if (JumpToTargetFinishAction != null)
        {
            Debuger.LogError("JumpToTargetFinishAction");
            JumpToTargetFinishAction.Invoke();
        }
        JumpToTargetFinishAction = null;
        mCenterOnChild.onFinished -= JumpToTargetFinish;
    }

    /// <summary>
    /// Called from Start. Arriving from any fight other than no fight or the guide fight slides the
    /// menu away first. fightingJumpTo then picks the panel to open, and for JumpToLobby the fight
    /// type chooses the destination. ResetFightingInfo runs last, after both fields have been read.
    /// </summary>
    private void FightingJump()
    {
        if (GlobalModule.Instance.playerFightingWith != FightingWith.NO_FIGHTING && GlobalModule.Instance.playerFightingWith != FightingWith.GuideFighting)
        {
            // Passing null means nothing extra opens when the slide's wait ends.
            HideMenuScrollView(null);
        }
        switch (GlobalModule.Instance.fightingJumpTo)
        {
            case FightingJumpTo.JumpToLobby:
                FightingJumpLobby();
                break;
            case FightingJumpTo.JumpToStarSoul:
                PopViewManager.CreatePopPanel("Lobby/StarSoulPanel");
                break;
            case FightingJumpTo.JumpToWineHouse:
                PopViewManager.CreatePopPanel("Lobby/WinePanel");
                break;
            case FightingJumpTo.JumpToHeroHouse:
                PopViewManager.CreatePopPanel("Lobby/SelectHeroPop");
                break;
            default:

                break;
        }
        GlobalModule.Instance.ResetFightingInfo();
    }

    /// <summary>
    /// Maps the fight type to its entry screen. Level and Elite both reopen the gate panel, Arena
    /// opens the arena panel, Plunder goes through the level check in PillageFunc, and Actity goes
    /// through the level check in OnCkickPlotBtn. Any other value opens nothing.
    /// </summary>
    private void FightingJumpLobby()
    {
        switch (GlobalModule.Instance.playerFightingWith)
        {
            case FightingWith.Level:
                EnterChapter(FightingWith.Level);
                break;
            case FightingWith.Arena:
                EnterArena();
                break;
            case FightingWith.Plunder:
                PillageFunc();
                break;
            case FightingWith.Elite:
                EnterChapter(FightingWith.Elite);
                break;
            case FightingWith.Actity:
                OnCkickPlotBtn(this.gameObject);
                break;
        }
    }

    /// <summary>
    /// 打开充值界面 
    /// </summary>
    /// <param name="go"></param>
    private void OnClickShowChongBtn(GameObject go)
    {
        PopViewManager.CreatePopPanel("Lobby/RechargePanel");
    }

    private void OnClickMissionBtn(GameObject go)
    {
        PopViewManager.CreatePopPanel("Lobby/MissionPanel");
    }

    private void QuicklyBuyWorker(GameObject go)
    {
    }

    /// <summary>
    /// 刷新红点数
    /// </summary>
    public void RefreshTipsNum()
    {
        RefreshLobbyTipsCount();
        RefreshFuncTipsCount();
        RefreshFightingTipsCount();
        if (tipsCountChange != null)
        {
            tipsCountChange();
        }
    }
    /// <summary>
    /// 计算城镇的红点数
    /// </summary>
    private void RefreshLobbyTipsCount()
    {
        // Sums every claimable item for the lobby button. Example: 2 daily and 1 main task
        // rewards, no pay or month-card rewards, one lucky box with a one-draw price of 0, and a
        // first pay in neither excluded state give 2+1+1+1 = 5, shown as "5".
        int lobbyTipsCount = 0;
        //日常任务
        lobbyTipsCount += Singleton<UserDataManager>.Instance.mTaskDataManager.GetDailyTaskWaitRewardNum();
        //主线任务
        lobbyTipsCount += Singleton<UserDataManager>.Instance.mTaskDataManager.GetMainTaskWaitRewardNum();
        //一本万利
        lobbyTipsCount += Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.GetOnePay;
        lobbyTipsCount += Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.GetSumPay;
        //月卡
        lobbyTipsCount += Singleton<UserDataManager>.Instance.mMonthCardDataManager.GetCanGetRewardNum();
        PayFirstStatusEnum firstPayStatus = Singleton<UserDataManager>.Instance.mPaymentDataManager.GetPayFirstStatus();
        // Each lucky box whose GetPriceOne returns 0 adds one red dot.
        foreach (LuckyBoxData data in Singleton<UserDataManager>.Instance.mLuckyBoxDataManager.mLuckyBoxDataDic.Values)
        {
            if (data.GetPriceOne() == 0)
            {
                lobbyTipsCount++;
            }
        }
        int publicRed = 0;
        // First pay adds at most one dot, and only in states other than already-rewarded and
        // not-paid.
        if (firstPayStatus != PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_GET_REWARD && firstPayStatus != PayFirstStatusEnum.PAY_FIRST_STATUS_NOT_PAY)
        {
            publicRed = 1;
        }
        lobbyTipsCount += publicRed;
        // The badge is the label's parent object, so toggling the parent shows or hides the
        // background and the number together. A total of 0 hides it.
        if (lobbyTipsCount > 0)
        {
            lobbyBtnTipsLabel.transform.parent.gameObject.SetActive(true);
            lobbyBtnTipsLabel.text = lobbyTipsCount.ToString();
        }
        else
        {
            lobbyBtnTipsLabel.transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 计算功能界面红点数
    /// </summary>
    private void RefreshFuncTipsCount()
    {
        // Same pattern for the function button: unopened mails, online rewards and sign-ins, plus
        // one when tIsGetNewReward is anything other than 1. Example: 3 mails, 0 online rewards,
        // tIsGetNewReward 0 and 1 sign-in give 3+0+1+1 = 5.
        int funcTipsCount = 0;
        //邮件
        funcTipsCount += Singleton<UserDataManager>.Instance.mSystemMailManager.GetAllMailUnOpenNum();
        //在线奖励
        funcTipsCount += Singleton<UserDataManager>.Instance.mOnlineRewardDataManager.GetRewardNum();
        //新手奖励
        funcTipsCount += Singleton<UserDataManager>.Instance.mNewRewardDataManager.tIsGetNewReward == 1 ? 0 : 1;
        //签到
        funcTipsCount += Singleton<UserDataManager>.Instance.mSignInDataManager.GetWaitOpenNum();
        if (funcTipsCount > 0)
        {
            funcBtnTipsLabel.transform.parent.gameObject.SetActive(true);
            funcBtnTipsLabel.text = funcTipsCount.ToString();
        }
        else
        {
            funcBtnTipsLabel.transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 计算出征界面红点数
    /// </summary>
    private void RefreshFightingTipsCount()
    {
        int fightingTipsCount = 0;

        if (fightingTipsCount > 0)
        {
            fightingBtnTipsLabel.transform.parent.gameObject.SetActive(true);
            fightingBtnTipsLabel.text = fightingTipsCount.ToString();
        }
        else
        {
            fightingBtnTipsLabel.transform.parent.gameObject.SetActive(false);
        }

        int heroTipsCount = 0;

        if (heroTipsCount > 0)
        {
            heroBtnTipsLabel.transform.parent.gameObject.SetActive(true);
            heroBtnTipsLabel.text = heroTipsCount.ToString();
        }
        else
        {
            heroBtnTipsLabel.transform.parent.gameObject.SetActive(false);
        }
    }

    IEnumerator Timing(int time)
    {
        yield return new WaitForSeconds(time + 1);
    }
    /// <summary>
    /// Fills every header widget once from UserDataManager and starts the two per-second
    /// coroutines. InitValueChange later repeats most of this with ValueChange calls instead of
    /// Init.
    /// </summary>
    private void InitStart()
    {
        int icon = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_HEAD_IMG_ID);
        // The head-image attribute is used as the key into heroProList, and that entry's image
        // name becomes the avatar sprite.
        headPic.spriteName = Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList[icon].GetImg();
        RefreshMailNum();
        StartCoroutine("AvoidTimeCountDown");

        int curLevel = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        nameLabel.text = Singleton<UserDataManager>.Instance.mUserAttr.tNickName;
        levelLabel.text = curLevel.ToString();

        int curExp = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXP);
        // The bar maximum is the tExp of the mLevelInfoProList entry keyed by the current level;
        // for example, level 5 reads entry 5.
        int maxExp = Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[curLevel].tExp;

        // 官阶
        heroBanneretLabel.text
            = Singleton<UserDataManager>.Instance.mUserAttr.mBanneretPro.tName.Trim();

        expInfo.Init(maxExp, curExp);
        workerNameLabel.text = "建筑工匠";
        FloorDataManager floorDataManager = Singleton<UserDataManager>.Instance.mFloorDataManager;

        UserAttr userAttr = Singleton<UserDataManager>.Instance.mUserAttr;

        // Counts build-queue entries holding a floor (tFloorProId not 0) against the total number
        // of entries. Example: three entries with ids 0, 12 and 0 show "1/3".
        int curBuildNum = 0;
        foreach (FloorCd floorCd in floorDataManager.mFloorCdDataList.Values)
        {
            if (floorCd.tFloorProId != 0)
            {
                curBuildNum++;
            }
        }
        workerNumLabel.text = string.Format("{0}/{1}", curBuildNum, floorDataManager.mFloorCdDataList.Count);

        // Silver is capped at int.MaxValue, so its info widget has no practical maximum.
        int silverMaxNum = int.MaxValue;
        int curSilver = userAttr.GetAttr(AttrType.ATTR_SILVER);
        sliverInfo.Init(silverMaxNum, curSilver);

        // The exploit maximum is whatever GetForageHouseVolume returns when given int.MaxValue.
        int exploitMaxNum = BuildingInfoPop.GetForageHouseVolume(int.MaxValue);
        int curExploit = userAttr.GetAttr(AttrType.ATTR_EXPLOLT);
        exploitInfo.Init(exploitMaxNum, curExploit);

        vipLevelLabel.text = userAttr.GetAttr(AttrType.ATTR_VIP_LV).ToString();

        goldLabel.text = userAttr.GetAttr(AttrType.ATTR_GOLD).ToString();

        
        int muscleNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
        // The stamina cap is the configured initial value minus one, plus the player level. With
        // INT_USER_MUSCLE_MAX_INIT 60 and level 10, the cap is 69 and the label reads, for
        // example, "45/69". InitValueChange and RefreshMuscleNum use the same formula.
        int maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1 + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        muscleLabel.text = string.Format("{0}/{1}", muscleNum, maxNum);

        if (infoChange != null)
        {
            infoChange();
        }

        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_PAY_IS_HIDE_ONE_AND_SUM_REWARD) == 1)
        {
        }
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_PAY_IS_HIDE_FIRST_PAY_REWARD) == 1)
        {
        }


        RefreshTipsNum();

        // When CreateShopShowData returns null for shop entry 999, the add-worker button is
        // hidden. Nothing in this class shows it again.
        ShopPro shopPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mShopProList[999];
        ShopShowData showData = Singleton<UserDataManager>.Instance.mShopDataManager.CreateShopShowData(shopPro);
        if (showData == null)
        {
            addWorkerBtn.gameObject.SetActive(false);
        }
        // Started by name so that OnReceive can stop and restart it with the same string on
        // USER_MUSCLE_RECOVER.
        StartCoroutine("RefreshMuscleNum");
    }

    /// <summary>
    /// Writes the remaining protection time as HH:mm:ss. While time is left, it waits one second
    /// and starts a fresh copy of itself; once the remainder is 0 or less, the last text stays and
    /// the chain ends.
    /// </summary>
    private IEnumerator AvoidTimeCountDown()
    {
        int avoidTime = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_AVOID_WAR_EXPIRE);
        int lessTime = TimeManager.GetFitureSyn(avoidTime);
        defendTimeLabel.text = TimeManager.GetTimeString(lessTime, "HH:mm:ss");
        if (lessTime > 0)
        {
            yield return new WaitForSeconds(1);
            StartCoroutine(AvoidTimeCountDown());
        }
    }

    /// <summary>
    /// Called from OnReceive on building and user-attribute opcodes. Unlike InitStart, it animates
    /// the info widgets through ValueChange and ValueChangeForExp and leaves the avatar, name, rank
    /// and mail count untouched.
    /// </summary>
    private void InitValueChange()
    {
        FloorDataManager floorDataManager = Singleton<UserDataManager>.Instance.mFloorDataManager;
        UserAttr userAttr = Singleton<UserDataManager>.Instance.mUserAttr;

        int curLevel = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        int curExp = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXP);
        int maxExp = Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[curLevel].tExp;

        levelLabel.text = curLevel.ToString();
        // Restarts the protection countdown, so a changed ATTR_AVOID_WAR_EXPIRE shows up at once.
        StartCoroutine("AvoidTimeCountDown");

        expInfo.ValueChangeForExp(maxExp, curExp);

        int silverMaxNum = int.MaxValue;
        int curSilver = userAttr.GetAttr(AttrType.ATTR_SILVER);
        sliverInfo.ValueChange(silverMaxNum, curSilver);

        int forageMaxNum = int.MaxValue;
        // The exploit widget takes GetForageHouseVolume(int.MaxValue) as its first argument, the
        // same maximum that InitStart passes.
        int curForage = BuildingInfoPop.GetForageHouseVolume(forageMaxNum);
        exploitInfo.ValueChange(curForage, userAttr.GetAttr(AttrType.ATTR_EXPLOLT));

        vipLevelLabel.text = userAttr.GetAttr(AttrType.ATTR_VIP_LV).ToString();

        goldLabel.text = userAttr.GetAttr(AttrType.ATTR_GOLD).ToString();

        workerNameLabel.text = "建筑工匠";
        int muscleNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
        int maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1 + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        muscleLabel.text = string.Format("{0}/{1}", muscleNum, maxNum);

        int curBuildNum = 0;
        foreach (FloorCd floorCd in floorDataManager.mFloorCdDataList.Values)
        {
            if (floorCd.tFloorProId != 0)
            {
                curBuildNum++;
            }
        }
        workerNumLabel.text = string.Format("{0}/{1}", curBuildNum, floorDataManager.mFloorCdDataList.Count);

        if (infoChange != null)
        {
            infoChange();
        }

        RefreshTipsNum();

        ShopPro shopPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mShopProList[999];
        ShopShowData showData = Singleton<UserDataManager>.Instance.mShopDataManager.CreateShopShowData(shopPro);
        if (showData == null)
        {
            addWorkerBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Updates the stamina label and waits one second. If the recovery cooldown is still running,
    /// it starts itself again. Once the cooldown has elapsed, it asks the server to recover stamina
    /// only when stamina is below the cap, and the loop then ends until OnReceive restarts it.
    /// </summary>
    private IEnumerator RefreshMuscleNum()
    {
        int muscleNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
        int maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1 + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);

        muscleLabel.text = string.Format("{0}/{1}", muscleNum, maxNum);

        // nextTime is computed before the one-second wait. After the wait, only maxNum is re-read,
        // so the decision below uses the cooldown and stamina values from the start of this tick.
        int nextTime = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.tMuscleCd);

        yield return new WaitForSeconds(1);

        maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1 + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        // Example: with cap 69, stamina 40 and nextTime 0, one recover request is sent and this
        // run ends. With stamina 69 at nextTime 0, nothing is sent and the loop stays stopped.
        if (nextTime <= 0)
        {
            if (muscleNum < maxNum)
            {
                Singleton<SendPacket>.Instance.USER_MUSCLE_RECOVER();
            }
        }
        else
        {
            StartCoroutine("RefreshMuscleNum");
        }
    }

    /// <summary>
    /// An empty unread text hides the badge sprite; any other text shows it.
    /// </summary>
    public void RefreshChatNum()
    {
        chatNumLab.text = Singleton<UserDataManager>.Instance.mChatDataManager.GetNotSeeMsgNumStr();
        if (chatNumLab.text == string.Empty)
        {
            chatNumsprite.SetActive(false);
        }
        else
        {
            chatNumsprite.SetActive(true);
        }
    }

    /// <summary>
    /// Same rule as the chat badge: the mail badge is visible exactly when the unopened-mail text
    /// is non-empty.
    /// </summary>
    public void RefreshMailNum()
    {
        mailNumLab.text = Singleton<UserDataManager>.Instance.mSystemMailManager.GetAllMailUnOpenNumStr();
        if (mailNumLab.text != string.Empty)
        {
            mailNumSprite.SetActive(true);
        }
        else
        {
            mailNumSprite.SetActive(false);
        }
    }

    /// <summary>
    /// Subscribing in OnEnable and unsubscribing in OnDisable keeps the static event from reaching
    /// a disabled or destroyed lobby and prevents double subscription when the object is toggled.
    /// </summary>
    private void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    private void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// Dispatches on opcode. Building and attribute changes refresh all values, a new chat message
    /// refreshes the chat badge and preview and may show a notice, stamina recovery restarts the
    /// stamina loop, and the listed reward, task, mail and pay opcodes only recount red dots. Other
    /// opcodes are ignored.
    /// </summary>
    private void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.FLOOR_BUILD_UP_LV:
            case Opcodes.FLOOR_FIHISH_UP_LV:
            case Opcodes.FLOOR_BUILD_CREATE:
            case Opcodes.USER_ATTR_CHANGE:
                InitValueChange();
                break;
            case Opcodes.CHAT_MSG_ADD_ONE:
                RefreshChatNum();
                ChatMiniLab();
                // GM messages go to systemChat at once. Item-box notices go after a 5-second
                // delay, and other notices go at once.
                ChatMsg msg = Singleton<UserDataManager>.Instance.mChatDataManager.mNocticeMsg;
                if (msg != null)
                {
                    if (msg.mChatMsgTypeEnum == ChatMsgTypeEnum.CHAT_MSG_TYPE_GM_SAY)
                    {
                        systemChat.GetStart(Singleton<UserDataManager>.Instance.mChatDataManager.mNocticeMsg.GetMsgText());
                    }
                    else if (msg.mChatMsgTypeEnum == ChatMsgTypeEnum.CHAT_MSG_TYPE_NOTICE)
                    {
                        if (msg.mChatMsgIncValue.mNoticeMsgTypeEnum == NoticeMsgTypeEnum.NOTICE_MSG_ITEM_BOX)
                        {
                            StartCoroutine(ShowItemBoxNotice(msg.GetMsgText()));
                        }
                        else
                        {
                            systemChat.GetStart(msg.GetMsgText());
                        }
                    }
                }
                // Cleared whether or not a notice was shown, so a later chat packet does not show
                // the same message again.
                Singleton<UserDataManager>.Instance.mChatDataManager.mNocticeMsg = null;
                break;
            case Opcodes.PAY_BUY:
                RefreshTipsNum();
                PayFirstStatusEnum firstPayStatus = Singleton<UserDataManager>.Instance.mPaymentDataManager.GetPayFirstStatus();
                if (firstPayStatus == PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_PAY_NOT_REWARD)
                {
                }
                break;
            case Opcodes.USER_MUSCLE_RECOVER:
                // Stopping by name first leaves a single stamina loop running, because every copy
                // of it is started with this same string.
                StopCoroutine("RefreshMuscleNum");
                StartCoroutine("RefreshMuscleNum");
                break;

            case Opcodes.ONLINE_REWARD_CHANGE:
            case Opcodes.ONLINE_REWARD_GET:
            case Opcodes.NEW_REWARD_INIT:
            case Opcodes.NEW_REWARD_GET:
            case Opcodes.PAY_FIRST_GET_REWARD:
            case Opcodes.SIGN_IN_GET_REWARD:
            case Opcodes.TASK_MAIN_CHANGE:
            case Opcodes.TASK_DAILY_CHANGE:
            case Opcodes.MAIL_CHANGE:
            case Opcodes.MONTH_CARD_INIT:
            case Opcodes.LUCKY_BOX_GET_REWARD_ONE:
            case Opcodes.PAY_ONE_REWARD_GET:
            case Opcodes.PAY_SUM_GET_REWARD:
                RefreshTipsNum();
                break;
            default:
                break;
        }
    }

    private void UpdateSplash()
    {

    }

    /// <summary>
    /// The text is captured as an argument when the coroutine starts, so clearing mNocticeMsg right
    /// afterwards does not affect what is shown 5 seconds later.
    /// </summary>
    private IEnumerator ShowItemBoxNotice(string msg)
    {
        yield return new WaitForSeconds(5.0f);
        systemChat.GetStart(msg);
    }

    /// <summary>
    /// Shows the confirmation only when IsGoldEnough accepts the cost from RecoverMuscleNeedGold;
    /// the confirm action sends USER_MUSCLE_BUY. The prompt shows that cost and
    /// INT_USER_MUSCLE_BUY_NUM as the amount bought, and nothing else happens here when the check
    /// fails.
    /// </summary>
    void BuyMuscle(GameObject sender)
    {
        int addMax = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_GAP);
        int addNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_NUM);
        int needGold = Singleton<UserDataManager>.Instance.mUserAttr.RecoverMuscleNeedGold();
        if (GlobalModule.Instance.IsGoldEnough(needGold))
        {
            // {0} is the gold cost and {1} the stamina amount. The [FF0000]...[-] pair is NGUI
            // color markup around the cost.
            string temp = "确定花费[FF0000]{0}元宝[-]购买{1}体力吗？";
            GlobalModule.Instance.ShowTips(string.Format(temp, needGold, addNum), Singleton<SendPacket>.Instance.USER_MUSCLE_BUY);
        }
    }

    void Shopping(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Lobby/MallPanel");
    }

    void SelectLevel(GameObject sender)
    {
        // Replaces whatever SelectLevelManager the field held before with the one on the newly
        // created panel, then initializes it.
        selectLevelManager = PopViewManager.CreatePopPanel("Lobby/SelectLevelPop").GetComponent<SelectLevelManager>();
        selectLevelManager.Init();
    }

    void BuyGold(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Lobby/VipPanel");
    }

    void AddWorker(GameObject sender)
    {
        // Builds the show data for shop entry 999 again at click time and opens the buy
        // confirmation only when IsNeedShowBuyBtn is true.
        ShopPro shopPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mShopProList[999];
        ShopShowData showData = Singleton<UserDataManager>.Instance.mShopDataManager.CreateShopShowData(shopPro);
        if (showData.IsNeedShowBuyBtn())
        {
            GameObject ensurBuyObj = PopViewManager.CreateSecondPopPanel("Lobby/BuyEnsurePanel");
            BuyManager buyManager = ensurBuyObj.GetComponent<BuyManager>();
            buyManager.Init(showData);
        }
    }

    void EnterChapter(FightingWith fightingWith)
    {
        GateInManager gateInManager = PopViewManager.CreatePopPanel("Lobby/GateInPanel").GetComponent<GateInManager>();
        gateInManager.FightingBack();
    }

    void EnterArena()
    {
        // The static flag is set before the arena panel is created.
        ArenaManager.isReturnFromFighting = true;
        ArenaInManager arenaInManager = PopViewManager.CreatePopPanel("Lobby/ArenaInPanel").GetComponent<ArenaInManager>();
    }

    /// <summary>
    /// 资源机制
    /// </summary>
    public void PillageFunc()
    {
        //打开资源等级
        int tPlunderOpenLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_OPEN_LV);
        // Below PLUNDER_OPEN_LV, only a text tip appears. Example: with open level 15 and player
        // level 14, the tip shows 15. At or above the open level, the menu slides away and the
        // plunder panel opens in the callback, 0.3 s after the slide starts.
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) < tPlunderOpenLv)
        {
            string str = "等级达到{0:D}后解锁该功能";
            string content = string.Format(str, tPlunderOpenLv);
            GlobalModule.Instance.ShowTextTips(content);
            return;
        }
        Instance.HideMenuScrollView(() =>
        {
            PopViewManager.CreatePopPanel("Lobby/PlunderInPanel");
        });
    }

    void MailBox(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Lobby/MailBoxPanel");
    }

    void PayAndVid(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Lobby/VipPanel");
    }

    void GetRegister(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Lobby/RegisterPanel");
    }

    void ChatWindow(GameObject sender)
    {
        PopViewManager.CreateSecondPopPanel("Lobby/ChatWindowPanel");
    }

    void LuckyBoxGame(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Lobby/LuckyBoxPanel");
    }

    /// <summary>
    /// Toggles the mini chat window. Closing marks chat closed and sets the closed button sprite;
    /// opening does the reverse. RefreshChatNum runs last in both branches, so the badge's final
    /// visibility follows the unread text either way.
    /// </summary>
    public void OpenChatMini(GameObject sender)
    {
        if (NGUITools.GetActive(openChatWindow))
        {
            Singleton<UserDataManager>.Instance.mChatDataManager.SetIsOpen(false);
            openChatWindow.SetActive(false);
            chatNumsprite.SetActive(true);
            chatBtnBackGround.spriteName = "liaotian01";
            RefreshChatNum();
        }
        else
        {
            Singleton<UserDataManager>.Instance.mChatDataManager.SetIsOpen(true);
            openChatWindow.SetActive(true);
            chatNumsprite.SetActive(false);
            chatBtnBackGround.spriteName = "liaotian02";
            RefreshChatNum();
        }
    }

    /// <summary>
    /// 打开排行榜按钮
    /// </summary>
    /// <param name="sender"></param>
    public void OnCkickRankBtn(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Lobby/RankingPanel");
    }

    public void OnCkickSetupBtn(GameObject sender)
    {
        settingsBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Below INT_ACTIVITY_OPEN_LV, a tip names the required level; otherwise the plot panel opens.
    /// FightingJumpLobby also calls this for Actity fights.
    /// </summary>
    public void OnCkickPlotBtn(GameObject sender)
    {
        int curLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        int openLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ACTIVITY_OPEN_LV);
        if (curLv < openLv)
        {
            GlobalModule.Instance.ShowTextTips(string.Format("等级达到{0}级开启活动", openLv));
            return;
        }
        PopViewManager.CreatePopPanel("Lobby/PlotPanel");
    }

    /// <summary>
    /// Ascending comparer on mMsgId for List.Sort; equal ids compare as 0.
    /// </summary>
    private int SortByMsgId(ChatMsg c1, ChatMsg c2)
    {
        if (c1.mMsgId < c2.mMsgId)
        {
            return -1;
        }
        else if (c1.mMsgId > c2.mMsgId)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 系统筛选聊天内容
    /// </summary>
    public void ChatMiniLab()
    {
        // Takes at most the last three messages, sorts them by id, and joins their non-empty texts
        // with newlines. Example: with 5 messages the loop visits indices 4, 3 and 2. With 2
        // messages it visits 1, 0 and -1, and the i >= 0 check drops -1.
        List<ChatMsg> msgList = Singleton<UserDataManager>.Instance.mChatDataManager.mAllChatMsgList;
        string outStr = string.Empty;
        List<ChatMsg> temMsgList = new List<ChatMsg>();
        if (msgList.Count != 0)
        {
            for (int i = msgList.Count - 1; i > msgList.Count - 4; i--)
            {
                if (i >= 0)
                {
                    temMsgList.Add(msgList[i]);
                }
            }
        }
        // The messages were collected from the highest index down; sorting puts them in ascending
        // id order for display.
        temMsgList.Sort(SortByMsgId);
        int index = 0;
        foreach (ChatMsg msg in temMsgList)
        {
            string chatStr = msg.GetMsgText();
            if (string.Empty == chatStr)
            {
                continue;
            }
            // The newline is added only before a second or later text, so the result has no
            // leading or trailing newline, and skipped empty texts leave no blank lines.
            if (string.Empty != outStr)
            {
                outStr += "\n";
            }
            outStr += chatStr;
            index++;
        }

        chatMiniLab.text = outStr;
        // When the printed height exceeds twice the font size, the label is anchored at its
        // bottom-right corner; otherwise it is anchored top-left.
        if (chatMiniLab.printedSize.y > chatMiniLab.fontSize * 2)
        {
            chatMiniLab.pivot = UIWidget.Pivot.BottomRight;
        }
        else
        {
            chatMiniLab.pivot = UIWidget.Pivot.TopLeft;
        }
    }

    void BuySliver(GameObject sender)
    {
        // Opens the gold-point panel with zoom-in and zoom-out animations and initializes it for
        // silver. BuyExploit does the same for exploit.
        GameObject goldPointObj = PopViewManager.CreateSecondPopPanel("Lobby/GoldPointPanel", PopViewInOutAnim.ZoomIn, PopViewInOutAnim.ZoomOut, 0.5f);
        GoldPointManager goldManager = goldPointObj.GetComponent<GoldPointManager>();
        goldManager.Init(AttrType.ATTR_SILVER);
    }

    void BuyExploit(GameObject sender)
    {
        GameObject goldPointObj = PopViewManager.CreateSecondPopPanel("Lobby/GoldPointPanel", PopViewInOutAnim.ZoomIn, PopViewInOutAnim.ZoomOut, 0.5f);
        GoldPointManager goldManager = goldPointObj.GetComponent<GoldPointManager>();
        goldManager.Init(AttrType.ATTR_EXPLOLT);
    }

    /// <summary>
    /// Runs when UICenterOnChild starts centering (subscribed in Awake). It finds the toggle whose
    /// controlled object shares the centered object's name and switches it on if it is off, keeping
    /// the toggle row in step with the scroll view.
    /// </summary>
    void MenuCenterOver()
    {
        // 当前选中菜单Toggle选中
        LobbyMenuToggle menuToggle = lobbyMenuToggleList.Find((LobbyMenuToggle o) =>
        {
            return o.controledObj.name == mCenterOnChild.centeredObject.name;
        });
        if (!menuToggle.controlToggle.value)
        {
            menuToggle.controlToggle.value = true;
        }
    }

    /// <summary>
    /// Shows the resource buttons, swaps the home button for settings, starts ShowMenuWait with the
    /// given delay and recounts red dots.
    /// </summary>
    public void ShowMenuScrollView(float time)
    {
        HideOrShowBtns(true);

        homeBtn.gameObject.SetActive(false);
        settingsBtn.gameObject.SetActive(true);
        StartCoroutine(ShowMenuWait(time));
        RefreshTipsNum();
    }

    /// <summary>
    /// Enables the collider at once. After the delay, if any popup is still listed, it stops
    /// without moving the menu. Otherwise it slides the menu back over 0.5 s and plays bottomBtns
    /// in reverse.
    /// </summary>
    IEnumerator ShowMenuWait(float time)
    {
        menuCollider.enabled = true;
        yield return new WaitForSeconds(time);

        if (PopViewManager.allPopViewList.Count > 0)
        {
            yield break;
        }
        // The target is the parent's local origin converted to world space. When the tween
        // completes, iTween calls HideBoxCollider on this object by name.
        Hashtable hash = iTween.Hash("position", menuScrollView.transform.parent.TransformPoint(new Vector3(0, 0, 0)),
                                        "time", 0.5f,
                                        "oncompletetarget", this.gameObject,
                                        "oncomplete", "HideBoxCollider");
        iTween.MoveTo(menuScrollView.gameObject, hash);
        bottomBtns.PlayReverse();
    }

    /// <summary>
    /// Blocks input with the collider and hides settings and the resource buttons. HideMenuWait
    /// then slides the menu away and runs showMethod.
    /// </summary>
    public void HideMenuScrollView(Action showMethod)
    {
        menuCollider.enabled = true;
        settingsBtn.gameObject.SetActive(false);
        HideOrShowBtns(false);
        StartCoroutine(HideMenuWait(showMethod));
    }

    IEnumerator HideMenuWait(Action showMethod)
    {
        menuCollider.enabled = true;
        // The target is the parent's local point (0, 720, 0) converted to world space.
        Hashtable hash = iTween.Hash("position", menuScrollView.transform.parent.TransformPoint(new Vector3(0, 720, 0)),
                                        "time", 0.5f,
                                        "oncompletetarget", this.gameObject,
                                        "oncomplete", "HideBoxCollider");
        iTween.MoveTo(menuScrollView.gameObject, hash);
        bottomBtns.PlayForward();
        bottomBtns.duration = 0.3f;
        // showMethod runs 0.3 s after the slide starts, while the 0.5 s menu tween is still
        // moving.
        yield return new WaitForSeconds(0.3f);
        settingsBtn.gameObject.SetActive(false);
        homeBtn.gameObject.SetActive(true);

        if (showMethod != null)
        {
            showMethod();
        }
    }

    /// <summary>
    /// iTween calls this by its string name through oncomplete in both slide tweens, so renaming it
    /// breaks both callbacks.
    /// </summary>
    void HideBoxCollider()
    {
        menuCollider.enabled = false;
    }

    /// <summary>
    /// Destroys every tracked popup and clears the list before calling ShowMenuScrollView(0).
    /// ShowMenuWait therefore finds the list empty after its wait and slides the menu back.
    /// </summary>
    public void BackToHome(GameObject sender)
    {
        for (int i = 0; i < PopViewManager.allPopViewList.Count; i++)
        {
            GameObject.Destroy(PopViewManager.allPopViewList[i]);
        }
        PopViewManager.allPopViewList.Clear();
        ShowMenuScrollView(0);
        homeBtn.gameObject.SetActive(false);
        settingsBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// ShowMenuScrollView passes true and HideMenuScrollView passes false, so these four buttons
    /// always change visibility together.
    /// </summary>
    private void HideOrShowBtns(bool state)
    {
        buySliverBtn.SetActive(state);
        addGoldBtn.SetActive(state);
        buyExploitBtn.SetActive(state);
        vipBtn.SetActive(state);


    }
    /// <summary>
    /// Signature used by infoChange: no arguments and no result.
    /// </summary>
    public delegate void InfoChangeDelegate();
}
