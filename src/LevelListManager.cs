/*
 * Builds the gate buttons for one chapter from a pool of reused GateBtn objects. It marks passed
 * gates and the new gate, and keeps the chest rewards and the chapter-cleared tip in sync. It also
 * reacts to star-reward and sweep packets.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelListManager : MonoBehaviour {
    public GameObject levelBtn;
    public GameObject ensureFightingPop;
    public TweenPosition downObj;
    private GateChapterReward gateChapterReward;
    public StarRewardManager starRewardManager;
    public UILabel passTipsLabel;
    public GetRewardGateStar getRewardGateStar;
    public SweepPop sweepPop;
    public UIGrid grid;

    void Start()
    {
        if (scrollView == null)
        {
            scrollView = GetComponentInChildren<UIScrollView>();
        }
    }
    public void Init(int chapter) {
        if (scrollView == null)
        {
            scrollView = GetComponentInChildren<UIScrollView>();
        }
        // Asking again for the chapter already built skips the rebuild and only refreshes the
        // cleared tip.
        if (this.chapter == chapter) {
            //相同的话, 不需要重新生成实例.
            SetPassTips();
            return;
        }
        this.chapter = chapter;
        int gateId = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.tGateId;
        GateChapterPro mGateChapterPro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList[chapter];
        SetPassTips();
        gateProPool = mGateChapterPro.gateProPool;
        if (chapterLevelBtnList == null) {
            chapterLevelBtnList = new List<GateBtn>();
        }
        int i = 0;
        //宝箱
        if (Singleton<UserDataManager>.Instance.mGateDataManager.mGateChapterRewardDic.ContainsKey(chapter)) {
            gateChapterReward = Singleton<UserDataManager>.Instance.mGateDataManager.mGateChapterRewardDic[chapter];
        }
        starRewardManager.Init(gateChapterReward);
        foreach (int key in gateProPool.Keys) {
            // Outside test mode the loop stops at the first key above the progress gate, so later
            // gates get no button.
            if (!GlobalModule.Instance.isTestLevel) {
                if (key > gateId) {
                    break;
                }
            }
            bool isNew = false;
            // A gate is new only when it is the progress gate and the gate feature has not been
            // entered.
            if (key == Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.tGateId && Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumGate].tIsEnter == 0) {
                isNew = true;
            }

            GateBtn mGateBtn;
            if (i < chapterLevelBtnList.Count) {
                chapterLevelBtnList[i].gameObject.SetActive(true);
                mGateBtn = chapterLevelBtnList[i];
            } else {
                GameObject levelBtnGameObject = Instantiate(levelBtn) as GameObject;
                levelBtnGameObject.transform.parent = grid.transform;
                levelBtnGameObject.transform.localPosition = Vector3.zero;
                levelBtnGameObject.transform.localScale = levelBtn.transform.localScale;
                mGateBtn = levelBtnGameObject.GetComponent<GateBtn>();
                chapterLevelBtnList.Add(mGateBtn);
            }
            // Gates before the progress gate show as passed, except in test mode. The progress
            // gate shows as passed only if it was won, and it is tagged Gate.
            if (key < gateId) {
                if (!GlobalModule.Instance.isTestLevel) {
                    mGateBtn.Init(gateProPool[key], true, isNew);
                } else {
                    mGateBtn.Init(gateProPool[key], false, isNew);
                }
                
            } else {
                //到了当前打的关卡
                if (Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.tIsWin == 1 
                    &&Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.tGateId == gateProPool[key].tId ) {
                    mGateBtn.Init(gateProPool[key], true, isNew);
                } else {
                    mGateBtn.Init(gateProPool[key], false, isNew);
                }
                mGateBtn.tag = "Gate";
            }
            // Names count down as four digits: with 12 gates the first button is 0012 and the
            // second 0011.
            mGateBtn.name = (gateProPool.Count - i).ToString("0000");

            i++;
        }
        for (; i < chapterLevelBtnList.Count; i++) {
            chapterLevelBtnList[i].gameObject.SetActive(false);
        }

        grid.repositionNow = true;
        // Removing before adding keeps exactly one ResetPosition handler across repeated Init
        // calls.
        grid.onReposition -= scrollView.ResetPosition;
        grid.onReposition += scrollView.ResetPosition;
        scrollView.ResetPosition();
    }

    //胜利并且为最后一关
    void SetPassTips() {
        // The cleared tip shows when this chapter comes before the progress gate's chapter, or
        // when the won progress gate is this chapter's last gate.
        int gateId = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.tGateId;
        int isWin = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.tIsWin;
        GatePro mCurGatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[gateId];
        GateChapterPro mGateChapterPro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList[chapter];

        if (chapter < mCurGatePro.tChapterId) {
            passTipsLabel.gameObject.SetActive(true);
        } else if (isWin == 1 && mGateChapterPro.mMaxGatePro != null && gateId == mGateChapterPro.mMaxGatePro.tId)
        {
            passTipsLabel.gameObject.SetActive(true);
        } else {
            passTipsLabel.gameObject.SetActive(false);
        }
    }

    public void Show() {
        PopViewAnimManager.PlayIn(this.gameObject, PopViewInOutAnim.RightToLeft, 0.5f);
        downObj.PlayForward();
    }

    public void Hide() {
        PopViewAnimManager.PlayOut(this.gameObject, PopViewInOutAnim.LeftToRight, 0.5f);
        downObj.PlayReverse();
        passTipsLabel.gameObject.SetActive(false);
    }

    private Dictionary<int, GatePro> gateProPool;
    private List<GateBtn> chapterLevelBtnList;
    private int chapter = 0;
    private UIScrollView scrollView;

    void Reset() {

    }

    void OnEnable() {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable() {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes protocolID) {
        switch (protocolID) {
            // After a star-reward reply, refreshes the chests and shows the popup with the reward
            // list from the reward data manager.
            case Opcodes.GATE_STAR_REWARD:
                //刷新宝箱状态
                starRewardManager.Init(gateChapterReward);
                getRewardGateStar.gameObject.SetActive(true);
                getRewardGateStar.Init(Singleton<UserDataManager>.Instance.mRewardDataManager.mBattleOverRewardList);
                break;
            case Opcodes.GATE_SWEEP:
                PopViewManager.CreatePopPanel("Lobby/SweepResultPanel");
                break;
        }
    }
}
