/*
 * Runs the recharge popup with four tabs: first payment, month card, per-payment rewards and
 * cumulative rewards. Start hooks the buttons and fills the per-payment grid from every entry in
 * the single-reward dictionary. It fills the cumulative grid from the sum rewards not marked as
 * claimed, updates the count badges and slides both halves in. Tab handlers re-enable every tab
 * and disable the chosen one. They move panels off to the side or back rather than deactivating
 * most of them. List items call back through manager2 to open the shared tip. Server packets for
 * claims, first pay and purchases refresh the item held in changeBtn and the badges.
 */
using UnityEngine;
using System.Collections.Generic;
using Debug = Debuger;

public class RechargeManager : MonoBehaviour {

    public GameObject leftObj;
    public GameObject RightObj;
    public UIButton fToggle;
    public UIButton mToggle;
    public UIButton dToggle;
    public UIButton aToggle;
    public UIButton addBtn;
    public UIButton vipBtn;
    public GameObject firstPay;
    public GameObject monthCard;
    public GameObject dGird;
    public GameObject mGird;
    public UIProgressBar goldProgress;
    public GameObject rightBackGround;
    public GameObject closeBtn;
    public DailyBtnScript dailyBtn;
    public UIGrid dGrid;
    public UIGrid mGrid;
    public UIScrollView scro1;
    public UIScrollView scro2;
    public UILabel singleLab;
    public UILabel accumLab;
    public UILabel firstLab;
    /// <summary>
    /// OnReceive dereferences this item for claim packets, so it must be assigned before they
    /// arrive; after a cumulative claim it is set to null.
    /// </summary>
    public DailyBtnScript changeBtn;
    public MissionTip missionTip;

    public UILabel goldNum;
    public UILabel one;
    public UILabel two;

    void Start()
    {

        UIEventListener.Get(closeBtn.gameObject).onClick = GetClose;
        UIEventListener.Get(fToggle.gameObject).onClick = ShowFirst;
        UIEventListener.Get(mToggle.gameObject).onClick = ShowMonth;
        UIEventListener.Get(dToggle.gameObject).onClick = ShowDan;
        UIEventListener.Get(aToggle.gameObject).onClick = ShowLei;
        UIEventListener.Get(addBtn.gameObject).onClick = ShowAdd;
        UIEventListener.Get(vipBtn.gameObject).onClick = ShowVip;
        // The grids are filled before RefreshTipsNum, so FreshLabel sees their child counts.
        InitSingle();
        InitMultiple();
        RefreshTipsNum();

        PopViewAnimManager.PlayIn(leftObj, PopViewInOutAnim.UpToDown, 0.4f);
        PopViewAnimManager.PlayIn(RightObj, PopViewInOutAnim.RightToLeft, 0.4f);

    }
    void InitSingle()
    {
        foreach(KeyValuePair<int, PayOneReward> kv in Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.mPayOneRewardDic )
        {
            // Each entry gets a clone of the dailyBtn template under dGrid, linked back to this
            // manager through manager2 before Init so it can call ShowTip.
            GameObject tempbtn = NGUITools.AddChild(dGrid.gameObject, dailyBtn.gameObject);
            DailyBtnScript tempScript = tempbtn.GetComponent<DailyBtnScript>();
            tempScript.manager2 = this;
            tempScript.Init(kv.Value);
        }
    }
    void InitMultiple()
    {
        
        // Multiplying by 1.0f forces float division: with 300 paid and a maximum of 1200 the bar
        // shows 0.25.
        goldProgress.value = 1.0f*Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_SUM_GOLD)/
            Singleton<UserDataManager>.Instance.downLoadDataManager.mMaxPaySumGold;

        goldNum.text = "该活动已充值" + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_SUM_GOLD) + "元宝";

       int  payNum= Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_SUM_GOLD);
        foreach (KeyValuePair<int, PaySumRewardData> kv in Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.mPaySumRewardDataDic)
        {
            // Entries with tIsGetReward equal to 1 get no list item.
            if (kv.Value.tIsGetReward == 1) continue;
            GameObject tempbtn = NGUITools.AddChild(mGrid.gameObject, dailyBtn.gameObject);
            DailyBtnScript tempScript = tempbtn.GetComponent<DailyBtnScript>();
            tempScript.manager2 = this;
            tempScript.Init(kv.Value);

        }

    }

    /// <summary>
    /// Both overloads add one GoodsScript item per reward good to the tip grid, take the title from
    /// changeBtn's name label and then call missionTip.Init.
    /// </summary>
    internal void ShowTip(PayOneReward payOneReward)
    {
        missionTip.manager2 = this;
        missionTip.gameObject.SetActive(true);
        List<RewardGoodPro> goodsList = payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList;
        foreach (RewardGoodPro item in goodsList)
        {
            GameObject tempBtn= NGUITools.AddChild(missionTip.grid.gameObject, missionTip.prefab);
            tempBtn.GetComponent<GoodsScript>().Init(item);
        }
        missionTip.title.text = "完成:"+changeBtn.nameLab.text;
        missionTip.Init();
    }
    internal void ShowTip(PaySumRewardData paySumRewardData)
    {
        missionTip.manager2 = this;
        missionTip.gameObject.SetActive(true);
        List<RewardGoodPro> goodsList = paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList;
        foreach (RewardGoodPro item in goodsList)
        {
            GameObject tempBtn = NGUITools.AddChild(missionTip.grid.gameObject, missionTip.prefab);
            tempBtn.GetComponent<GoodsScript>().Init(item);
        }
        missionTip.title.text = "完成:" + changeBtn.nameLab.text;
        missionTip.Init();
    }
    
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.PAY_ONE_REWARD_GET:
                // A hero as the first reward good opens the hero acquisition popup before the item
                // is refreshed.
                if (changeBtn.payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard is HeroPro)
                {
                    GameObject heroShow = PopViewManager.CreatePopPanel("Lobby/GetHeroPop");
                    heroShow.GetComponent<GetHeroManager>().Init(changeBtn.payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard as HeroPro);
                }
                // The single-payment item stays in its list and is re-initialised with its own
                // data to show its new state.
                changeBtn.Init(changeBtn.payOneReward);
                AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonSuccessAudio);
                RefreshTipsNum();
                break;
            case Opcodes.PAY_SUM_GET_REWARD:
                if (changeBtn.paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard is HeroPro)
                {
                    GameObject heroShow = PopViewManager.CreatePopPanel("Lobby/GetHeroPop");
                    heroShow.GetComponent<GetHeroManager>().Init(changeBtn.paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard as HeroPro,
                        changeBtn.paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].tStarLv);
                }
                // Detaching removes the claimed item from mGrid's children at once, while Destroy
                // only takes effect at the end of the frame, so the reposition and FreshLabel's
                // child count already exclude it.
                changeBtn.transform.parent = null;
                Destroy(changeBtn.gameObject);
                changeBtn = null;
                mGrid.repositionNow = true;
                AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonSuccessAudio);
                RefreshTipsNum();
                break;
            case Opcodes.PAY_FIRST_GET_REWARD:
                RefreshTipsNum();
                break;
            case Opcodes.PAY_BUY:
                RefreshTipsNum();
                break;
        }

    }
    void RefreshTipsNum()
    {
        // A zero count hides the badge's parent object and leaves the label text as it was.
        int single = Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.GetOnePay;
        int mult = Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.GetSumPay;
        if(single == 0)
        {
            singleLab.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            singleLab.transform.parent.gameObject.SetActive(true);
            singleLab.text = single.ToString();
        }

        if (mult == 0)
        {
            accumLab.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            accumLab.transform.parent.gameObject.SetActive(true);
            accumLab.text = mult.ToString();
        }

        PayFirstStatusEnum enumStatu = Singleton<UserDataManager>.Instance.mPaymentDataManager.GetPayFirstStatus();
        // The first-pay badge shows a fixed 1 for any status other than not paid or already
        // claimed.
        if (enumStatu == PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_GET_REWARD || enumStatu == PayFirstStatusEnum.PAY_FIRST_STATUS_NOT_PAY)
        {
            firstLab.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            firstLab.text = "1";
            firstLab.transform.parent.gameObject.SetActive(true);
        }
        FreshLabel();
    }
    void FreshLabel()
    {
        // An empty grid shows the all-claimed text in place of list items.
        if (dGrid.transform.childCount == 0)
            one.text = "已全部领取";
        else
            one.text = string.Empty;
        if (mGrid.transform.childCount == 0)
            two.text = "已全部领取";
        else
            two.text = string.Empty;
    }
    void ShowFirst(GameObject sender)
    {
        rightBackGround.SetActive(true);
        CleanBtnEnd();
        fToggle.isEnabled = false;
        HideAll();
        firstPay.SetActive(true);
        PopViewAnimManager.PlayIn(RightObj, PopViewInOutAnim.RightToLeft, 0.4f);
    }
    void ShowMonth(GameObject sender)
    {
        rightBackGround.SetActive(true);
        CleanBtnEnd();
        mToggle.isEnabled = false;
        HideAll();
        // The month card and the two grids are shown by moving them back from the x 1000 position
        // HideAll set, so they stay active while out of view.
        monthCard.transform.localPosition = new Vector3(0, 0, 0);
        PopViewAnimManager.PlayIn(RightObj, PopViewInOutAnim.RightToLeft, 0.4f);
    }
    void ShowDan(GameObject sender)
    {
        // The list tabs hide the right background that the first-pay and month tabs show.
        rightBackGround.SetActive(false);
        CleanBtnEnd();
        dToggle.isEnabled = false;
        HideAll();
        dGird.transform.localPosition = new Vector3(0, 20, 0);
        PopViewAnimManager.PlayIn(RightObj, PopViewInOutAnim.RightToLeft, 0.4f);
    }
    void ShowLei(GameObject sender)
    {
        rightBackGround.SetActive(false);
        CleanBtnEnd();
        aToggle.isEnabled = false;
        HideAll();
        mGird.transform.localPosition =  new Vector3(0,20, 0);
        // The progress bar belongs only to the cumulative tab; HideAll hides it for the others.
        goldProgress.gameObject.SetActive(true);
        PopViewAnimManager.PlayIn(RightObj, PopViewInOutAnim.RightToLeft, 0.4f);
    }

    void ShowAdd(GameObject sender)
    {
        PopViewAnimManager.PlayOut(leftObj,PopViewInOutAnim.DownToUp, 0.4f);
        // When the right half's slide-out ends, it calls AddShow on this object by name, so the
        // VIP panel opens only after that animation.
        PopViewAnimManager.PlayOut(RightObj, PopViewInOutAnim.LeftToRight, 0.4f, gameObject, "AddShow");
    }
    void AddShow()
    {
        // Opens the VIP panel and closes this popup; VipShow does the same but also calls
        // JumpToVip on the new panel.
        GameObject addShowView = PopViewManager.CreatePopPanel("Lobby/VipPanel", PopViewInOutAnim.ZoomIn, PopViewInOutAnim.ZoomOut, 0.5f);
        PopViewManager.ClosePopPanel(gameObject);
    }

    void VipShow()
    {
        GameObject addShowView = PopViewManager.CreatePopPanel("Lobby/VipPanel", PopViewInOutAnim.ZoomIn, PopViewInOutAnim.ZoomOut, 0.5f);
        addShowView.GetComponent<VipManager>().JumpToVip();
        PopViewManager.ClosePopPanel(gameObject);
    }
    void ShowVip(GameObject sender)
    {
        PopViewAnimManager.PlayOut(leftObj, PopViewInOutAnim.DownToUp, 0.4f);
        PopViewAnimManager.PlayOut(RightObj, PopViewInOutAnim.LeftToRight, 0.4f, gameObject, "VipShow");
    }
    void HideAll()
    {
        firstPay.SetActive(false);
        // Moving to x 1000 hides these without deactivating them; the grids' y of 114 differs from
        // the 20 that the tab handlers restore.
        monthCard.transform.localPosition = new Vector3(1000, 0, 0);
        dGird.transform.localPosition = new Vector3(1000, 114, 0);
        mGird.transform.localPosition = new Vector3(1000, 114, 0);
        goldProgress.gameObject.SetActive(false);
    }

    void  GetClose(GameObject sneder)
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonCloseAudio );
        PopViewAnimManager.PlayOut(leftObj, PopViewInOutAnim.DownToUp, 0.4f);
        // ClosePopPanel is called by name when the slide-out finishes; it restores the lobby menu
        // before removing the popup.
        PopViewAnimManager.PlayOut(RightObj, PopViewInOutAnim.LeftToRight, 0.4f, gameObject, "ClosePopPanel");
    }
    public void ClosePopPanel()
    {
        LobbyManager.Instance.ShowMenuScrollView(0.0f);
        PopViewManager.ClosePopPanel(gameObject);
    }
    void CleanBtnEnd()
    {
        // Re-enables every button so the one disabled by the previous tab becomes clickable again.
        fToggle.isEnabled = true;
        mToggle.isEnabled = true;
        dToggle.isEnabled = true;
        aToggle.isEnabled = true;
        addBtn.isEnabled = true;
        vipBtn.isEnabled = true;
    }
}
