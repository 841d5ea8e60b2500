/*
 * Hosts the activity window. It publishes itself as Instance while enabled, fills fGrid with
 * pooled PlotBtnScript buttons, and keeps the stamina label updating. Sub-panels are created on
 * first access, and currentObj tracks the shown one for GetClose. After the list is built,
 * ControlJump reopens the activity whose id a treasure battle stored, then resets that selection.
 * Buy or recover replies restart the stamina refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlotManager : MonoBehaviour
{
    public GameObject closeBtn;
    public GameObject plotBtn; //挑战按钮
    public GameObject plotBtn2;
    public UISprite backGround;
    public UILabel titleLabel; // “活动”文字

    public UIGrid fGrid;
    public UIGrid sGrid;

    public UILabel muscleLabel;
    public UIButton buyMuscleBtn;
    public GameObject activity;
    private GameObject mAdvance;
    private GameObject mDemon;
    private TreasureManager mTreasure;
    private GameObject currentActivity;
    public GameObject currentObj;
    /// <summary>
    /// Set in OnEnable and cleared in OnDisable; PlotBtnScript reaches the panels through it, so it
    /// is null while this window is disabled.
    /// </summary>
    public static PlotManager Instance;
    public TweenPosition tween;
    private List<PlotBtnScript> mPlotBtnScriptList = new List<PlotBtnScript>();

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = GetClose;
        UIEventListener.Get(buyMuscleBtn.gameObject).onClick = BuyMuscle;
        Init();
    }

    void OnEnable()
    {
        Instance = this;
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        Instance = null;
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    protected void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.USER_MUSCLE_RECOVER:
            case Opcodes.USER_MUSCLE_BUY:
                StartCoroutine(RefreshMuscleNum());
                break;
            default:
                break;
        }
    }

    void Init()
    {
        // For 4 activities and 6 pooled buttons, buttons 0 to 3 are re-initialized and 4 and 5 are
        // hidden. A fifth activity instantiates a new button under fGrid with the prefab's scale.
        currentObj = activity;
        List<ActivityShowData> activityList = Singleton<UserDataManager>.Instance.mActivityDataManager.GetActivityShowData();
        int i = 0;
        foreach (ActivityShowData temp in activityList)
        {
            if (i < mPlotBtnScriptList.Count)
            {
                mPlotBtnScriptList[i].Init(temp);
            }
            else
            {
                GameObject go = Instantiate(plotBtn) as GameObject;
                go.GetComponent<PlotBtnScript>().Init(temp);
                go.transform.parent = fGrid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = plotBtn.transform.localScale;
                mPlotBtnScriptList.Add(go.GetComponent<PlotBtnScript>());
            }
            i++;
        }

        for (int j = i; j < mPlotBtnScriptList.Count; j++)
        {
            mPlotBtnScriptList[j].gameObject.SetActive(false);
        }


        fGrid.GetComponent<UIGrid>().repositionNow = true; 
        StartCoroutine(RefreshMuscleNum());
        ControlJump();
    }

    void BuyMuscle(GameObject sender)
    {
        // When gold is enough, shows a confirmation with the price and stamina amount, passing
        // USER_MUSCLE_BUY as the action to run on confirm. The text uses NGUI color markup.
        int gapTime = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_GAP);
        int muscleNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_NUM);
        int needGold = Singleton<UserDataManager>.Instance.mUserAttr.RecoverMuscleNeedGold();
        if (GlobalModule.Instance.IsGoldEnough(needGold))
        {
            string str = "确定花费[FF0000]{0}元宝[-]购买{1}体力吗？";
            GlobalModule.Instance.ShowTips(string.Format(str, needGold, muscleNum), Singleton<SendPacket>.Instance.USER_MUSCLE_BUY);

        }
    }

    IEnumerator RefreshMuscleNum()
    {
        // Max stamina is INT_USER_MUSCLE_MAX_INIT + level - 1, so 100 at level 10 gives 109.
        // nextTime is read before a one-second wait. If the cooldown had passed and stamina is
        // below max, recovery is requested and the loop stops; otherwise it restarts itself,
        // updating each second while a cooldown is pending.
        int muscleNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
        int maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) - 1;
        muscleLabel.text = string.Format("{0}/{1}", muscleNum, maxNum);
        int nextTime = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.tMuscleCd);


        yield return new WaitForSeconds(1);

        maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) - 1;

        if (nextTime <= 0)
        {
            if (muscleNum < maxNum)
            {
                Singleton<SendPacket>.Instance.USER_MUSCLE_RECOVER();
            }
        }
        else
        {
            StartCoroutine(RefreshMuscleNum());
        }
    }

    /// <summary>
    /// Each panel property creates its panel from the named prefab path under this transform on
    /// first access, then returns the cached object.
    /// </summary>
    public GameObject advance
    {
        get
        {
            if (mAdvance == null)
            {
                mAdvance = PopViewManager.CreateChildPopPanel("Lobby/AdvancePanel", this.transform);
            }
            return mAdvance;
        }
    }

    public GameObject demon
    {
        get
        {
            if (mDemon == null)
            {
                mDemon = PopViewManager.CreateChildPopPanel("Lobby/DemonPanel", this.transform);
            }
            return mDemon;
        }
    }

    public TreasureManager treasure
    {
        get
        {
            if (mTreasure == null)
            {
                mTreasure = PopViewManager.CreateChildPopPanel("Lobby/TreasurePanel", this.transform).GetComponent<TreasureManager>();
            }
            return mTreasure;
        }
    }

    public void ControlJump()
    {
        // DetailTreasure sets mEnterActivityId before a treasure battle, and 0 means nothing to
        // reopen. A matching button enters only when IsCanEnter returns ERR_OK, and the stored
        // selection is reset either way.
        int enterActiveId = Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterActivityId;

        if (enterActiveId != 0)
        {
            foreach (PlotBtnScript temp in mPlotBtnScriptList)
            {
                if (temp.mActivityShowData.mActivityPro.tId == enterActiveId)
                {
                    if (temp.mActivityShowData.IsCanEnter() == Errcode.ERR_OK)
                    {
                        temp.EnterActivity();
                    }
                }
            }
        }
        Singleton<UserDataManager>.Instance.mActivityDataManager.ResetEneterSelect();
    }

    public void GetClose(GameObject sender)
    {
        // With the list shown, this closes the window and plays the tween backwards. With a
        // sub-panel shown, it slides the panel out and the list in, restoring the muscle display
        // and list title that EnterActivity may have hidden.
        if (currentObj == activity)
        {
            PopViewManager.ClosePopPanel(this.gameObject);
            tween.PlayReverse();
            AudioManager.Instance.PlayAudio(1005);

        }
        else
        {
            PopViewAnimManager.PlayOut(currentObj, PopViewInOutAnim.LeftToRight, 0.4f, null);
            PopViewAnimManager.PlayIn(activity, PopViewInOutAnim.LeftToRight, 0.4f, null);
            muscleLabel.transform.parent.gameObject.SetActive(true);
            currentObj = activity;
            titleLabel.gameObject.SetActive(true);
            titleLabel.text = "活动列表";
            AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonCloseAudio);

        }
    }

    void ShowActivity()
    {
    }

    void HideActivity()
    {
        // Deactivates the list object directly, without any animation.
        activity.gameObject.SetActive(false);
    }
}
