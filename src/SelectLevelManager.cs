/*
 * Controls the level-select pop: the main-line chapter list, the elite entry, plunder and arena
 * entry, and gold purchases of elite or plunder attempts. Start wires the button handlers, then
 * shows the plunder attempt count and any running plunder cooldown. The cooldown label is driven
 * by a per-second coroutine that is started and stopped by name, so a refresh replaces the old
 * one. Server replies for a plunder purchase or a cleared cooldown rerun the plunder entry checks
 * and refresh the matching label.
 */
using UnityEngine;
using System.Collections;

public class SelectLevelManager : MonoBehaviour
{
    public ChapterListManger chapterListManger;
    public LevelListManager levelListManager;

    public GameObject mainLineBtn;
    public GameObject closeBtn;
    public GameObject areanBtn;
    public UIButton EliteBtn;
    public UIButton AddTimeBtn;
    public UIButton PillageBtn;
    public UIButton AddPlunderBtn;
    public UILabel plunderTimes;
    public UILabel prestigeLabel;
    public UILabel banneretLabel;

    public UILabel mainBtnLabel;
    public UILabel eliteBtnLabel;

    private UIScrollView chapterScrollView;

    public UILabel plunderTime;
    public UISprite mPlunderTimeBg;

    void Awake()
    {
        // The labels are cached in Awake so ResetBtns can use them even before Start runs.
        mainBtnLabel = mainLineBtn.GetComponentInChildren<UILabel>();
        eliteBtnLabel = EliteBtn.GetComponentInChildren<UILabel>();
    }

    void Start()
    {
        // Handlers are assigned with =, which replaces any handler already on these listeners
        // instead of adding to it.
        UIEventListener.Get(mainLineBtn).onClick = BackToChapter;
        UIEventListener.Get(closeBtn).onClick = ClosePop;
        UIEventListener.Get(EliteBtn.gameObject).onClick = ShowElite;
        UIEventListener.Get(AddTimeBtn.gameObject).onClick = AddTime;
        UIEventListener.Get(AddPlunderBtn.gameObject).onClick = AddPlunder;

        RefeshTimes();
        UpdatePlunderTimes();
    }

    void UpdatePlunderTimes()
    {
        int cdTimes = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_PLUNDER_ATK_CD);
        // The cooldown attribute is converted by TimeManager.GetFitureSyn. A result above zero
        // means the cooldown is still running.
        int cdRemainTimes = TimeManager.GetFitureSyn(cdTimes);

        // StopCoroutine with a string stops only coroutines started with the string overload,
        // which is why the string form is used below. This keeps at most one countdown running.
        StopCoroutine("AtkCdCountDown");
        if (cdRemainTimes > 0)
        {
            StartCoroutine("AtkCdCountDown", cdRemainTimes);
        }
        else
        {
            plunderTime.text = string.Empty;
            mPlunderTimeBg.gameObject.SetActive(false);
        }
    }

    IEnumerator AtkCdCountDown(int cdTimes)
    {
        mPlunderTimeBg.gameObject.SetActive(true);
        while (true)
        {
            string msg = "{0:S}后可掠夺";
            string timeStr = TimeManager.GetTimeString(cdTimes, "mm:ss");
            msg = string.Format(msg, timeStr);
            plunderTime.text = msg;
            yield return new WaitForSeconds(1);
            // The check comes after the wait, and the label shows the value before it is
            // decremented. A count of 3 therefore shows 3, 2, 1, 0 over four seconds and then
            // hides.
            if (cdTimes <= 0)
            {
                plunderTime.text = string.Empty;
                mPlunderTimeBg.gameObject.SetActive(false);
                break;
            }
            cdTimes--;
        }
    }

    void RefeshTimes()
    {
        int attr = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_PLUNDER_ATK_NUM);
        plunderTimes.text = "掠夺 (" + attr + ")";
    }
    void AddPlunder(GameObject go)
    {
        int needGold = UserDataManager.Instance.mPlunderDataManager.GetBuyAtkNumCostGold();
        GlobalModule.Instance.ShowTips("确定要花费" + needGold + "元宝购买掠夺次数吗？", SendBuyPlunder);
    }
    void SendBuyPlunder()
    {
        // The cost is read again when the player confirms rather than reused from the prompt, and
        // gold is checked before the request is sent.
        int needGold = UserDataManager.Instance.mPlunderDataManager.GetBuyAtkNumCostGold();
        if (GlobalModule.Instance.IsGoldEnough(needGold))
        {
            SendPacket.Instance.PLUNDER_BUY_ATK_NUM();
        }
    }
    /// <summary>
    /// Static, so it can run without an instance. It checks the unlock level first, then the
    /// protection warning, then sends the enter request.
    /// </summary>
    public static void PillageFunc()
    {
        int openLv = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_OPEN_LV);
        if (UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) < openLv)
        {
            string str = "等级达到{0:D}后解锁该功能";
            string tips = string.Format(str, openLv);
            GlobalModule.Instance.ShowTextTips(tips);
            return;
        }

        // If avoid-war protection still has time left, the player must confirm losing it.
        // ContinuePlunder then sends the enter request without repeating these checks.
        int cdTimes = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_AVOID_WAR_EXPIRE);
        int cdRemainTimes = TimeManager.GetFitureSyn(cdTimes);
        if (cdRemainTimes > 0)
        {
            GlobalModule.Instance.ShowTips("您正处于保护状态,发动攻击将失去保护，这样其他玩家将有可能掠夺您。确定进入掠夺吗？", ContinuePlunder);
            return;
        }

        // ignoreErr is passed by ref, and the error code is shown only if ignoreErr is still true
        // after the call.
        bool ignoreErr = true;
        Errcode err = SendPacket.Instance.PLUNDER_ENTER(ref ignoreErr);
        if (err != Errcode.ERR_SUCCEED)
        {
            if (ignoreErr)
            {
                PacketManager.Instance.ShowErrCode((int)err);
            }
            return;
        }

        // The plunder pop opens only after the enter request returned ERR_SUCCEED.
        PopViewManager.CreatePopPanel("Lobby/PlunderPop");
    }
    static void ContinuePlunder()
    {
        bool ignoreErr = true;
        Errcode err = SendPacket.Instance.PLUNDER_ENTER(ref ignoreErr);
        if (err != Errcode.ERR_SUCCEED)
        {
            if (ignoreErr)
            {
                PacketManager.Instance.ShowErrCode((int)err);
            }
            return;
        }

        PopViewManager.CreatePopPanel("Lobby/PlunderPop");
    }

    void Pillage(GameObject go)
    {
        PillageFunc();
    }

    void AddTime(GameObject go)
    {
        string str = "您确定要消{0:D}元宝补充满挑战次数吗？";
        int gold = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.ELITE_ATK_RECOVER_FULL_COST_GOLD);
        str = string.Format(str, gold);
        GlobalModule.Instance.ShowTips(str, BuyAtkNum);
    }

    void BuyAtkNum()
    {
        SendPacket.Instance.ELITE_BUY_ATK_NUM();
    }

    public void ShowElite(GameObject go)
    {
        EliteManager.instance.SelectChapter();
        ResetBtns();
    }

    public void Init()
    {
        chapterListManger.gameObject.SetActive(true);
        chapterListManger.InitChapter();
        levelListManager.gameObject.SetActive(false);

        // The banneret name is trimmed and shown after a colon prefix.
        banneretLabel.text = "：" + UserDataManager.Instance.mUserAttr.mBanneretPro.tName.Trim();

        prestigeLabel.text = "：" + UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_SCORE);
    }

    public void ResetBtns()
    {
        mainBtnLabel.text = "主线";
        eliteBtnLabel.text = "精英";

    }

    public void BackToChapter(GameObject sender)
    {
        ResetBtns();
        chapterListManger.gameObject.SetActive(true);

        levelListManager.gameObject.SetActive(false);
        // The scroll view is looked up on the first return to the chapter list and cached after
        // that.
        if (chapterScrollView == null)
            chapterScrollView = chapterListManger.GetComponent<UIScrollView>();
        chapterScrollView.ResetPosition();
    }

    void ClosePop(GameObject sender)
    {
        // The LobbyManager and EliteManager references are cleared before the pop closes, so they
        // do not point at a closed panel.
        LobbyManager.Instance.selectLevelManager = null;
        EliteManager.instance = null;
        PopViewManager.ClosePopPanel(gameObject);
    }
    public void ShowArena(GameObject sender)
    {
        int lockLv = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_UN_LOCK_LV);

        if(UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV)<lockLv)
        {
            string str = "等级达到{0:D}级后才能够解锁功能";
            string tips = string.Format(str, lockLv);
            GlobalModule.Instance.ShowTextTips(tips);
            return;
        }

        GlobalModule.Instance.ShowLoading();
         
        SendPacket.Instance.ARENA_ENTER();
    }
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.PLUNDER_BUY_ATK_NUM:
                // After a plunder purchase, the entry checks and request run again, then the
                // attempt count label is refreshed.
                PillageFunc();
                RefeshTimes();
                break;
            case Opcodes.PLUNDER_CLEAR_ATK_CD:
                PillageFunc();
                // After the cooldown is cleared, entry is attempted again and the countdown is
                // recomputed. With no time left, the countdown label is hidden.
                UpdatePlunderTimes();
                break;
            default:
                break;
        }
    }
}
