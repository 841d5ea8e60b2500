/*
 * Runs the lobby hub that leads into the main-line gate panel and the elite panel. Both panels are
 * created under this transform on first use and then reused. It shows badges for features not yet
 * entered, using the feature-enter flags. A coroutine keeps the stamina label current and asks the
 * server for recovery when the cooldown has run out. It restarts that coroutine whenever a stamina
 * or sweep packet arrives. FightingBack reopens the panel matching the last fight type with a
 * shorter animation.
 */
using UnityEngine;
using System.Collections;

public class GateInManager : CommonSecondPop {
    public enum PopType {
        Gate,
        Elite
    }
    public GameObject mainLineBtn;
    public UIButton eliteBtn;

    public GameObject buyMuscleBtn;
    public UILabel muscleLabel;

    public GameObject newSprite;
    public GameObject gateNewSprite;
    /// <summary>
    /// Static handle set in Awake and cleared in OnDestroy. GateBtn calls SetGateNewSpriteState
    /// through it.
    /// </summary>
    public static GateInManager Instance;

    private GateManager gateManger;
    private NewEliteManager eliteManager;
    private Coroutine muscleRoutine;
    /// <summary>
    /// Handlers are wired before base.Awake. The badges and the stamina loop start once the base
    /// setup has run.
    /// </summary>
    protected override void Awake() {
        Instance = this;
        UIEventListener.Get(mainLineBtn).onClick += EnterFunc;
        UIEventListener.Get(eliteBtn.gameObject).onClick += EnterFunc;
        UIEventListener.Get(buyMuscleBtn).onClick += BuyMuscle;
        base.Awake();
        SetEliteNewSpriteState();
        SetGateNewSpriteState();
        muscleRoutine = StartCoroutine(RefreshMuscleNum());
    }

    public void SetEliteNewSpriteState() {
        GatePro mCurGatePro = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.mGatePro;
        GatePro mFirstEliteOpenGate = Singleton<UserDataManager>.Instance.downLoadDataManager.mFirstEliteOpenGate;
        newSprite.gameObject.SetActive(false);
        // The elite entry is dimmed while the progress gate id is below the first elite-opening
        // gate. Once it is open, the badge shows if any of the three elite feature flags is still
        // unentered.
        if (mFirstEliteOpenGate.tId > mCurGatePro.tId) {
            //精英关卡不可打
            SetBtnAlpha(eliteBtn, 0.5f);
        } else {
            SetBtnAlpha(eliteBtn, 1f);
            if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteOut].tIsEnter == 0) {
                newSprite.gameObject.SetActive(true);
            } else if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteChapter].tIsEnter == 0) {
                newSprite.gameObject.SetActive(true);
            } else if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteGate].tIsEnter == 0) {
                newSprite.gameObject.SetActive(true);
            }
        }
    }

    public void SetGateNewSpriteState() {
        gateNewSprite.gameObject.SetActive(false);
        // The badge shows if either the chapter flag or the gate feature flag is unentered. The
        // lobby tip count is then refreshed.
        if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumGateChapter].tIsEnter == 0) {
            gateNewSprite.gameObject.SetActive(true);
        } else if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumGate].tIsEnter == 0) {
            gateNewSprite.gameObject.SetActive(true);
        }

        LobbyManager.Instance.RefreshTipsNum();
    }

    void EnterFunc(GameObject sender) {
        // Dispatches on the sender's GameObject name, so the scene objects must be named exactly
        // EliteBtn and MainLineBtn.
        switch (sender.name) {
            case "EliteBtn":
                EnterElite();
                break;
            case "MainLineBtn":
                EnterGate();
                HideMenu();
                break;
        }
    }


    public void FightingBack() {
        // HideMenu is delayed to the end of the frame by HideMenuWait, while the panel is set up
        // in this frame.
        StartCoroutine(HideMenuWait());
        // Lazily creates the matching panel, rebuilds it, and jumps back to the level or elite
        // view with a 0.1 s slide instead of the normal 0.5 s.
        if (GlobalModule.Instance.playerFightingWith == FightingWith.Level) {
            if (gateManger == null) {
                GameObject gameObject = PopViewManager.CreateChildPopPanel("Lobby/GatePanel", transform);
                gateManger = gameObject.GetComponent<GateManager>();
            }
            gateManger.InitGate();
            gateManger.FightingBack();
            if (IsNeedShow(gateManger.gameObject)) {
                PopViewAnimManager.PlayIn(gateManger.gameObject, PopViewInOutAnim.RightToLeft, 0.1f);
            }
        }else if (GlobalModule.Instance.playerFightingWith == FightingWith.Elite)
        { 
            if (eliteManager == null)
            {
                GameObject elitePopGameObjsect = PopViewManager.CreateChildPopPanel("Lobby/ElitePanel", transform);
                eliteManager = elitePopGameObjsect.GetComponent<NewEliteManager>();
            }
            eliteManager.InitElite();
            eliteManager.FightingBack();
            if (IsNeedShow(eliteManager.gameObject))
            {
                PopViewAnimManager.PlayIn(eliteManager.gameObject, PopViewInOutAnim.RightToLeft, 0.1f);
                eliteManager.PlayIn();
            }
        }
    }

    IEnumerator HideMenuWait() {
        yield return new WaitForEndOfFrame();
        HideMenu();
    }

    void EnterGate() {
        if (gateManger == null) {
            GameObject gameObject = PopViewManager.CreateChildPopPanel("Lobby/GatePanel", transform);
            gateManger = gameObject.GetComponent<GateManager>();
        }
        gateManger.InitGate();
        if (IsNeedShow(gateManger.gameObject)) {
            PopViewAnimManager.PlayIn(gateManger.gameObject, PopViewInOutAnim.RightToLeft, 0.5f);
        }
    }

    void EnterElite() {
        GatePro mCurGatePro = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.mGatePro;
        GatePro mFirstEliteOpenGate = Singleton<UserDataManager>.Instance.downLoadDataManager.mFirstEliteOpenGate;
        // While elite play is still locked, shows a tip naming the chapter and gate to finish, and
        // opens nothing.
        if (mFirstEliteOpenGate.tId > mCurGatePro.tId) {
            //精英副本未开放
            string msgBoxContent = "完成 “{0} {1}”后开启！";
            GateChapterPro mChapterPro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList[mFirstEliteOpenGate.tChapterId];
            string tipsInfo = string.Format(msgBoxContent, mChapterPro.tName, mFirstEliteOpenGate.tName);
            GlobalModule.Instance.ShowTextTips(tipsInfo);
            return;
        }
        //判断是否已经点击过，如果没有，就请求开启
        if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteOut].tIsEnter == 0) {
            Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteOut);
            newSprite.gameObject.SetActive(false);
        }
        // Here the menu hides before the panel is shown; the main-line path in EnterFunc hides it
        // afterwards.
        HideMenu();
        if (eliteManager == null) {
            GameObject elitePopGameObjsect = PopViewManager.CreateChildPopPanel("Lobby/ElitePanel", transform);
            eliteManager = elitePopGameObjsect.GetComponent<NewEliteManager>();
        }
        eliteManager.InitElite();

        if (IsNeedShow(eliteManager.gameObject)) {
            PopViewAnimManager.PlayIn(eliteManager.gameObject, PopViewInOutAnim.RightToLeft, 0.5f);
            eliteManager.PlayIn();
        }
    }

    public override void OtherPlayOutAnim(GameObject target) {
        // Slides the target out. Both badges are refreshed so entries made inside the sub-panel
        // show up on return.
        PopViewAnimManager.PlayOut(target, PopViewInOutAnim.LeftToRight, 0.5f);
        if (eliteManager != null && target == eliteManager.gameObject) {
            eliteManager.PlayOut();
        }
        SetGateNewSpriteState();
        SetEliteNewSpriteState();
    }

    //---------------------------生命周期-------------------------------

    protected override void OnReceive(Opcodes protocolID) {
        // Stamina recovery, a stamina purchase or a sweep can change stamina. The running loop is
        // stopped before a fresh one starts, so only one loop runs at a time.
        switch (protocolID) {
            case Opcodes.USER_MUSCLE_RECOVER:
            case Opcodes.USER_MUSCLE_BUY:
            case Opcodes.GATE_SWEEP:
                if (muscleRoutine != null) {
                    StopCoroutine(muscleRoutine);
                }
                muscleRoutine = StartCoroutine(RefreshMuscleNum());
                break;
        }
    }

    //购买体力
    void BuyMuscle(GameObject sender)
    {
        int gap = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_GAP);
        int num = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_NUM);
        //花费的钻石
        int needGold = Singleton<UserDataManager>.Instance.mUserAttr.RecoverMuscleNeedGold();
        if (GlobalModule.Instance.IsGoldEnough(needGold)) {
            string content = "确定花费[FF0000]{0}元宝[-]购买{1}体力吗？";
            GlobalModule.Instance.ShowTips(string.Format(content, needGold, num), Singleton<SendPacket>.Instance.USER_MUSCLE_BUY);
        }
        
    }

    /// <summary>
    /// Refreshes the label once, waits a second, then either requests recovery or starts itself
    /// again. It stores the new handle so OnReceive can stop it.
    /// </summary>
    System.Collections.IEnumerator RefreshMuscleNum() {
        int muscleNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
        // The cap is the configured initial maximum minus one plus the player level: initial 60 at
        // level 10 gives 69.
        int maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT)- 1+ Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        muscleLabel.text = string.Format("{0}/{1}", muscleNum, maxNum);
        // The cooldown is measured before the one-second wait.
        int nextTime = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.tMuscleCd);
        yield return new WaitForSeconds(1f);
        maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1 + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        // When the cooldown has ended and stamina is already at the cap, the loop stops until one
        // of the OnReceive packets restarts it.
        if (nextTime <= 0) {
            if (muscleNum < maxNum) {
                Singleton<SendPacket>.Instance.USER_MUSCLE_RECOVER();
            }
        } else {
            muscleRoutine = StartCoroutine(RefreshMuscleNum());
        }
    }

    //精英副本购买次数
    void AddTime(GameObject go)
    {
        // Confirms the full-refill cost, then sends the elite attempt purchase with no follow-up
        // entry.
        string content = "您确定要消{0:D}元宝补充满挑战次数吗？";
        int needGold = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.ELITE_ATK_RECOVER_FULL_COST_GOLD);
        content = string.Format(content, needGold);
        GlobalModule.Instance.ShowTips(content, BuyAtkNum);
    }

    void BuyAtkNum()
    {
        Singleton<SendPacket>.Instance.ELITE_BUY_ATK_NUM();
    }

    void OnDestroy() {
        // Clears the static handle so nothing reaches a destroyed hub.
        Instance = null;
    }
}
