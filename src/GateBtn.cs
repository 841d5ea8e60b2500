/*
 * Drives one button in the gate level list or the elite list. For a main-line gate it shows the
 * pass state and stars, and for an elite gate it shows attempt counts and rewards. Init and
 * InitElite each set popType, and OnClick uses it to choose EnterLevel or EnterElite. Both paths
 * record the chosen gate on GlobalModule and open the EnsureFightingPop panel. When the player has
 * no elite attempts left, it sends a purchase request, waits for the ELITE_BUY_ATK_NUM packet, and
 * then runs EnterElite again.
 */
using UnityEngine;
using System.Collections.Generic;

public class GateBtn : MonoBehaviour {
    public UILabel titleLabel;
    public UILabel countLabel;
    /// <summary>
    /// Holds whichever of Init or InitElite ran last, so a reused button follows its latest setup
    /// when clicked.
    /// </summary>
    private GateInManager.PopType popType;
    public UISprite heroPortraitSprite;
    public UISprite passSprite;
    public UISprite[] starSprite;
    public GameObject sweepBtn;
    public GameObject newSprite;

    void Start() {
        if (sweepBtn != null) {
            UIEventListener.Get(sweepBtn).onClick += ShowSweep;
        }
    }

    /// <summary>
    /// isPass dims the button to half alpha and shows the pass marker. Stars and sweep visibility
    /// come from this gate's saved GateData, looked up by tId in mGateDataDic, so that entry must
    /// exist.
    /// </summary>
    public void Init(GatePro gatePro, bool isPass, bool isNew) {
        mIsNew = isNew;
        if (isNew) {
            newSprite.gameObject.SetActive(true);
        } else {
            newSprite.gameObject.SetActive(false);
        }
        popType = GateInManager.PopType.Gate;
        gateId = gatePro.tId;
        mGatePro = gatePro;
        // Cached on first use, because Init can run more than once on a reused button.
        if (button == null) {
            button = GetComponent<UIButton>();
        }
        if (isPass) {
            passSprite.gameObject.SetActive(true);
            SetBtnAlpha(button, 0.5f);
        } else {
            passSprite.gameObject.SetActive(false);
            SetBtnAlpha(button, 1f);
        }

        titleLabel.text = gatePro.tName;
        GateData mGateData = Singleton<UserDataManager>.Instance.mGateDataManager.mGateDataDic[gatePro.tId];
        SetStar(mGateData.tStarLv);
        // Sweep needs at least three stars on this gate.
        if (mGateData.tStarLv >= 3) {
            sweepBtn.gameObject.SetActive(true);
        } else {
            sweepBtn.gameObject.SetActive(false);
        }
        GateData currentGateData = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData;
        // Sweep is also hidden for every gate while the player's progress gate id is below the
        // configured minimum sweep gate id.
        if (currentGateData.mGatePro.tId < Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_GATE_SWEEP_MIN_GATE_ID)) {
            sweepBtn.gameObject.SetActive(false);
        }
        //英雄头像
        int mainHeroSeatId = gatePro.tMainHeroSeatId;
        // tMainHeroSeatId is 1-based: seat 2 reads mSeatHeroList[1]. The portrait is only set when
        // that hero id is in gateHeroProData.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData.ContainsKey(gatePro.mSeatHeroList[mainHeroSeatId - 1])) {
            HeroData mHeroData = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[gatePro.mSeatHeroList[mainHeroSeatId - 1]];
            heroPortraitSprite.spriteName = mHeroData.GetImg();
            KitBagAtlasManager.Instance.SetSprite(heroPortraitSprite, mHeroData.GetImg());
        }
    }

    /// <summary>
    /// Sets the same alpha on the default, hover and pressed colours, so the dim look holds while
    /// the button is hovered or pressed.
    /// </summary>
    void SetBtnAlpha(UIButton mButton, float value) {
        Color color = mButton.defaultColor;
        color.a = value;
        mButton.defaultColor = color;
        color = mButton.hover;
        color.a = value;
        mButton.hover = color;
        color = mButton.pressed;
        color.a = value;
        mButton.pressed = color;
    }

    void EnterLevel() {
        // The first entry to a new gate sends a feature-entered packet, clears the local new badge
        // and asks GateInManager to refresh its own badge.
        if (mIsNew) {
            Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumGate);
            mIsNew = false;
            newSprite.gameObject.SetActive(false);
            GateInManager.Instance.SetGateNewSpriteState();
        }
        
        // currentChpater is read later by GateManager.FightingBack to reopen this chapter's level
        // list after the fight.
        GlobalModule.Instance.currentGate = gateId;
        GlobalModule.Instance.currentChpater = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[gateId].tChapterId;
        GameObject ensureFightingPopGo = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop");
        EnsurePopManager mEnsurePopManager = ensureFightingPopGo.GetComponent<EnsurePopManager>();
        mEnsurePopManager.Init(gateId);
    }

    //精英副本
    public EliteData eliteData;
    private GatePro mGatePro;
    private UIButton button;
    public GameObject itemGrid;
    public GameObject itemPrefab;

    /// <summary>
    /// Elite buttons never show the new or passed markers. The label combines remaining free
    /// attempts with remaining purchases.
    /// </summary>
    public void InitElite(EliteData eliteData) {
        mIsNew = false;
        newSprite.gameObject.SetActive(false);
        popType = GateInManager.PopType.Elite;
        this.eliteData = eliteData;
        titleLabel.text = eliteData.mElitePro.tName;
        int canAtkNum = GetCanAtkNum();
        // Purchases left equal the daily gold attempts minus those used, less one more while a
        // bought attempt is pending. Daily 5, used 2, pending gives 5 − 2 − 1 = 2.
        int buyAtkNum = eliteData.mElitePro.tDailyGoldAtkNum - eliteData.tGoldAtkNum;
        if (eliteData.tIsInGoldAtk == 1) {
            buyAtkNum -= 1;
        }
        countLabel.text = "可挑战次数:" + canAtkNum + "  购买次数:" + buyAtkNum;
        // Renames this GameObject to the elite id.
        name = eliteData.tEliteProId.ToString();

        passSprite.gameObject.SetActive(false);
        //英雄头像
        int mainHeroSeatId = eliteData.mElitePro.tMainHeroSeatId;
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData.ContainsKey(eliteData.mElitePro.mSeatHeroList[mainHeroSeatId - 1])) {
            HeroData mHeroData = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[eliteData.mElitePro.mSeatHeroList[mainHeroSeatId - 1]];
            KitBagAtlasManager.Instance.SetSprite(heroPortraitSprite, mHeroData.GetImg());
        }
        InitReward(eliteData.mElitePro.mRewardGoodList);
    }

    /// <summary>
    /// Reuses pooled reward items by index and adds new ones under itemGrid only when the pool is
    /// short. Cards whose table type is TABLE_TYPE_ATTR are skipped and take up no slot.
    /// </summary>
    public void InitReward(List<RewardGoodPro> rewardGoodProList) {
        if (showGoodList == null) {
            showGoodList = new List<GoodPrefab>();
        }
        int i = 0;
        foreach (RewardGoodPro rewardGoodPro in rewardGoodProList) {
            if (rewardGoodPro.mCard.GetTableType() == TableType.TABLE_TYPE_ATTR) {
                continue;
            }
            GoodPrefab goodItem = null;
            if (i < showGoodList.Count) {
                goodItem = showGoodList[i];
                goodItem.gameObject.SetActive(true);
            } else {
                GameObject obj = NGUITools.AddChild(itemGrid.gameObject, itemPrefab);
                goodItem = obj.GetComponent<GoodPrefab>();
                showGoodList.Add(goodItem);
            }
            goodItem.Init(rewardGoodPro.mCard);
            goodItem.GetComponent<UISprite>().depth = 10;
            goodItem.transform.localScale = Vector3.one * 0.9f;
            // Lays items out by hand at 45-unit steps: the first three sit at x = 0, 45 and 90.
            goodItem.transform.localPosition = new Vector3(i * 45, 0, 0);
            i++;
        }
        // Hides pooled items left over from a longer earlier list. Three shown from a pool of five
        // hides the last two.
        for (; i < showGoodList.Count; i++) {
            showGoodList[i].gameObject.SetActive(false);
        }
    }

    private List<GoodPrefab> showGoodList;
    private int gateId;
    public bool mIsNew;

    /// <summary>
    /// isWaitingElite is set only when the gold check passes, so only this button reacts to the
    /// purchase reply.
    /// </summary>
    public void BuyAtkNum(int needGold) {
        if (GlobalModule.Instance.IsGoldEnough(needGold)) {
            isWaitingElite = true;
            Singleton<SendPacket>.Instance.ELITE_BUY_ATK_NUM();
        }
    }

    /// <summary>
    /// Same counts as InitElite. Three outcomes follow: pay gold for a single entry, report that no
    /// attempts or purchases are left, or offer to refill attempts.
    /// </summary>
    void EnterElite() {
        if (mIsNew) {
            Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteGate);
            mIsNew = false;
            newSprite.gameObject.SetActive(false);
        }
        int canAtkNum = GetCanAtkNum();
        int buyAtkNum = eliteData.mElitePro.tDailyGoldAtkNum - eliteData.tGoldAtkNum;
        if (eliteData.tIsInGoldAtk == 1) {
            buyAtkNum -= 1;
        }
        // No free attempts on this gate, purchases left, and the account-wide elite attempt
        // attribute still above zero: confirm a per-entry gold cost and then enter.
        if (canAtkNum == 0 && buyAtkNum > 0 && Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ELITE_ATK_NUM) > 0) {
            //弹框处理
            int needGold = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.ELITE_ATK_SAME_COST_GOLD);
            string content = "该关卡的通关次数不足，您确定要消耗{0:D}元宝进入关卡吗？";
            content = string.Format(content, needGold);
            GlobalModule.Instance.ShowTips(content, () => EnsureEnterElite());
            return;
        }
        if (canAtkNum == 0 && buyAtkNum <= 0) {
            Singleton<PacketManager>.Instance.ShowErrCode((int)Errcode.ERR_ELITE_ATK_NUM_LESS);
        } else if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ELITE_ATK_NUM) <= 0) {
            int needGold = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.ELITE_ATK_RECOVER_FULL_COST_GOLD);
            string content = "是否花{0:D}元宝恢复满挑战次数？";
            content = string.Format(content, needGold);
            GlobalModule.Instance.ShowTips(content, () => BuyAtkNum(needGold));
            return;
        } else {
            EnsureEnterElite();
        }
    }
    void EnsureEnterElite()
    {
        GlobalModule.Instance.currentGate = eliteData.mElitePro.tId;
        GlobalModule.Instance.currentChpater = eliteData.mElitePro.tChapterId;
        GameObject ensureFightingPopGo = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop");
        EnsurePopManager mEnsurePopManager = ensureFightingPopGo.GetComponent<EnsurePopManager>();
        mEnsurePopManager.Init(eliteData);
    }
    /// <summary>
    /// A pending bought attempt counts as exactly one. Otherwise the daily win limit minus attempts
    /// used, floored at 0: limit 3, used 1 gives 2.
    /// </summary>
    int GetCanAtkNum()
    {
        int canAtkNum = 0;
        if (eliteData.tIsInGoldAtk == 1)
        {
            canAtkNum = 1;
        }
        else if (eliteData.tAtkNum >= eliteData.mElitePro.tDailyWinNum)
        {
            canAtkNum = 0;
        }
        else
        {
            canAtkNum = eliteData.mElitePro.tDailyWinNum - eliteData.tAtkNum;
        }
        return canAtkNum;
    }

    void SetStar(int count) {
        // The first count stars get one sprite and the rest another. A count above
        // starSprite.Length fills every star.
        for (int i = 0; i < starSprite.Length; i++) {
            if (i < count) {
                starSprite[i].spriteName = "xinxin";
            } else {
                starSprite[i].spriteName = "xingcao";
            }
        }
    }

    //---------------------------生命周期-------------------------

    void OnClick() {
        switch (popType) {
            case GateInManager.PopType.Gate:
                EnterLevel();
                break;
            case GateInManager.PopType.Elite:
                EnterElite();
                break;
        }
    }

    /// <summary>
    /// Subscribes to the static packet event only while enabled, so inactive buttons ignore
    /// replies.
    /// </summary>
    void OnEnable() {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable() {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes protocolID) {
        switch (protocolID) {
            case Opcodes.ELITE_BUY_ATK_NUM:
                //购买成功
                if (isWaitingElite) {
                    isWaitingElite = false;
                    EnterElite();
                }
                break;
        }
    }

    private bool isWaitingElite;

    void ShowSweep(GameObject sender) {
        // Uses mGatePro, which only Init sets. GateManager.Instance is non-null only while the
        // gate panel is enabled.
        GateManager.Instance.levelListManager.sweepPop.Init(mGatePro);
    }
}
