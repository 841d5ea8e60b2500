/*
 * Shows the arena challenge list: one ArenaPlayerItem per entry of the arena data, remaining
 * attempts, the current honor value and a countdown to the daily reward. Items are created one per
 * frame by InitArena, and every time the grid repositions it calls MoveToSelf, which scrolls the
 * list so the player's own row is in view. The own row also receives the reward countdown and,
 * when the countdown reaches zero, its reward button. Server replies for the daily reward, battle
 * start and honor purchases update the labels or open the battle confirmation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArenaManager : MonoBehaviour
{
    /// <summary>
    /// Static so it survives this panel being destroyed; ArenaInManager.Start reads it and resets
    /// it to false.
    /// </summary>
    public static bool isReturnFromFighting = false;
    public UIGrid grid;
    public GameObject playerItem;
    public GameObject closeBtn;
    public ArenaGetReward arenaGetReward;
    public UILabel challengeTimeLabel;
    public UILabel currentPrestigeLabel;
    public UILabel currentRanklistLabel;


    public UILabel timeLabel;
    public UILabel rewardTimeLabel;

    public UIScrollView mScrollView;
    /// <summary>
    /// The row whose data is the player's own entry, found by reference in InitArena; stays null if
    /// the list does not contain it.
    /// </summary>
    ArenaPlayerItem selfPlayerItem;
	public ArenaShowData selectArenaData;
    /// <summary>
    /// List index of the player's own row, used by MoveToSelf to decide where to scroll.
    /// </summary>
    int selfPos;
    /// <summary>
    /// The row at index Count-3, stored only while the own row has not been found yet; MoveToSelf
    /// scrolls to it when the own row is near the end.
    /// </summary>
    GameObject lastButOne;

    public UILabel areanTime;
    public float springStrength = 8f;

    // Use this for initialization
    void Start()
    {
        arenaGetReward.gameObject.SetActive(false);
        UIEventListener.Get(closeBtn).onClick = ClosePop;
		Init();
    }

    /// <summary>
    /// Updates the reward countdown every second by starting a new copy of itself by name, copying
    /// the text into the own row when present. When the countdown reaches zero the own row switches
    /// to its reward button and the chain ends.
    /// </summary>
    IEnumerator UpdateTimeCount()
    {
        int second = Singleton<UserDataManager>.Instance.mArenaDataManager.GetRewardCoundDown();
        if (second > 0)
        {
            this.timeLabel.text = TimeManager.GetTimeString(second, "HH:mm:ss");
            if(selfPlayerItem!=null)
                this.selfPlayerItem.timeCountLabel.text = this.timeLabel.text;
            yield return new WaitForSeconds(1);
            StartCoroutine("UpdateTimeCount");
        }
        else
        {
            if(selfPlayerItem!=null)
                this.selfPlayerItem.ShowRewardBtn();
            StopCoroutine("UpdateTimeCount");
        }
    }

    void Init()
    {
        ArenaDataManager mArenaDataManager = Singleton<UserDataManager>.Instance.mArenaDataManager;
        List<ArenaShowData> arenaShowDataList = mArenaDataManager.mArenaShowData;
        ArenaShowData selfArenaShowData = Singleton<UserDataManager>.Instance.mArenaDataManager.selfArenaShowData;
        this.challengeTimeLabel.text = "剩余挑战次数: " + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM)+"/" + Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_ARENA_INIT_ATK_NUM].tValue;
        this.currentPrestigeLabel.text = "当前荣誉："+Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PRESTIGE).ToString();
        this.currentRanklistLabel.text = selfArenaShowData.mRanking.ToString();
       
        int second = mArenaDataManager.GetRewardCoundDown();
        timeLabel.text = TimeManager.GetTimeString(second, "HH:mm:ss");
        rewardTimeLabel.text = String.Format("每天{0}点发放奖励", Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_ARENA_GER_REWARD_HOUR].tValue);
        // The rows are created over the next frames, so the own row and lastButOne are not known
        // yet when this returns.
        StartCoroutine(InitArena());

        grid.repositionNow = true;
        // Every grid reposition, including the one after each new row, calls MoveToSelf again.
        grid.onReposition = MoveToSelf;
    }
     
    /// <summary>
    /// Waits one frame, then creates one row per entry, yielding after each and asking the grid to
    /// reposition, so a long list is spread over many frames.
    /// </summary>
    public IEnumerator InitArena()
    {
        yield return null;
        List<ArenaShowData> arenaShowDataList = Singleton<UserDataManager>.Instance.mArenaDataManager.mArenaShowData;
        ArenaShowData selfArenaShowData = Singleton<UserDataManager>.Instance.mArenaDataManager.selfArenaShowData;
        int i = 0;
        foreach (ArenaShowData arenaShowData in arenaShowDataList)
        {
            GameObject item = Instantiate(playerItem) as GameObject;
            item.transform.parent = grid.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            // Zero-padded names keep the string order of the rows the same as the list order for
            // up to 1000 rows.
            item.name = i.ToString("000");
            ArenaPlayerItem temp = item.GetComponent<ArenaPlayerItem>();
            temp.Init(arenaShowData);
            // Reference comparison: the own row is found only when the list holds the same object
            // as selfArenaShowData.
            if (arenaShowData == selfArenaShowData)
            {
                selfPlayerItem = temp;
                selfPos = i;
                StartCoroutine(UpdateTimeCount());
            }
            // Example: with 10 entries this stores row 7, and only if the own row is not among
            // rows 0 to 7.
            if (selfPlayerItem == null && i == arenaShowDataList.Count - 3)
            {
                lastButOne = item;
            }
            i++;

            yield return null;
            grid.repositionNow = true;
        }   
    }


    /// <summary>
    /// With fewer than 4 entries nothing scrolls. Otherwise, taking 10 entries: own rows 3 to 7 are
    /// scrolled to directly, rows 8 and 9 scroll to lastButOne, and rows 0 to 2 leave the list at
    /// its start.
    /// </summary>
    public void MoveToSelf()
    {
        List<ArenaShowData> arenaShowDataList = Singleton<UserDataManager>.Instance.mArenaDataManager.mArenaShowData;
        if (arenaShowDataList.Count < 4)
        {
            return;
        }
        if (selfPlayerItem != null)
        {
            if (selfPos > 2 && selfPos < arenaShowDataList.Count - 2)
            {
                // Converting the row's world position into panel space and negating it gives the
                // offset that brings that row to the panel's origin.
                Vector3 pos = -mScrollView.panel.cachedTransform.InverseTransformPoint(selfPlayerItem.transform.position);
                SpringPanel.Begin(mScrollView.panel.cachedGameObject, pos, 6f);

            }
            else if (selfPos >= arenaShowDataList.Count - 2)
            {
                SpringPanel.Begin(mScrollView.panel.cachedGameObject, -mScrollView.panel.cachedTransform.InverseTransformPoint(lastButOne.transform.position), 6f);
            }
        }
        // Turns the spring on again one frame after it has been started.
        StartCoroutine(EnableSpring());
    }

    /// <summary>
    /// Waits one frame, then turns on the scroll view's SpringPanel if there is one.
    /// </summary>
    IEnumerator EnableSpring()
    {
        yield return null;
        if (mScrollView.GetComponent<SpringPanel>() != null)
        {
            mScrollView.GetComponent<SpringPanel>().enabled = true;
        }
    }

    void ClosePop(GameObject sender)
    {
        // When the fade ends, ShowMenu is called on the parent, which brings back the arena menu
        // this panel was opened from.
        PopViewAnimManager.PlayOut(gameObject, PopViewInOutAnim.FadeOut, 0.5f, transform.parent.gameObject, "ShowMenu");
    }

    void AddFightingCount(GameObject sender)
    {
        int challengeTimes = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM);
        // Here the purchase is offered only below a fixed five attempts rather than the configured
        // maximum.
        if (challengeTimes < 5)
        {
            GlobalModule.Instance.ShowTips("确定花费" + Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY) + "元宝购买竞技场次数？" , AddFightingCount);
        }
    }

    public void AddFightingCount()
    {
        if (GlobalModule.Instance.IsGoldEnough(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY)))
        {
            Singleton<SendPacket>.Instance.ARENA_BUY_ATK_NUM();
        }
    }

    /// <summary>
    /// Rewrites the attempts, honor, rank and reward time labels from the current data without
    /// rebuilding the rows.
    /// </summary>
    public void RefreshBaseInfo()
    {
        Debuger.Log(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM));
        ArenaDataManager mArenaDataManager = Singleton<UserDataManager>.Instance.mArenaDataManager;
        ArenaShowData selfArenaShowData = mArenaDataManager.selfArenaShowData;
        this.challengeTimeLabel.text = "剩余挑战次数: " + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM) + "/" + Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_ARENA_INIT_ATK_NUM].tValue;
        this.currentPrestigeLabel.text = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PRESTIGE).ToString();
        this.currentRanklistLabel.text = selfArenaShowData.mRanking.ToString();
       
        int second = mArenaDataManager.GetRewardCoundDown();
        timeLabel.text = TimeManager.GetTimeString(second, "HH:mm:ss");
    
    }
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    private void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            // The reward reply refreshes the own row from the updated data, shows the reward panel
            // with the silver and honor amounts, restarts the countdown and updates the honor
            // label. This expects the own row to exist, because selfPlayerItem is used without a
            // null check.
            case Opcodes.ARENA_GET_DAILY_REWARD:
                ArenaShowData selfArenaShowData = Singleton<UserDataManager>.Instance.mArenaDataManager.selfArenaShowData;
                selfPlayerItem.Init(selfArenaShowData);
                this.arenaGetReward.gameObject.SetActive(true);
                arenaGetReward.Init(selfArenaShowData.mRewardSliver, selfArenaShowData.mRewardPrestige);
                StartCoroutine(UpdateTimeCount());
                currentPrestigeLabel.text = "当前荣誉："+Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PRESTIGE).ToString();
                break;
            // The battle request comes from ArenaPlayerItem.Fighting; the reply marks the fight as
            // an arena fight and opens the confirmation popup.
            case Opcodes.ARENA_START_BATTLE:
                GlobalModule.Instance.playerFightingWith = FightingWith.Arena;
                EnsurePopManager ensurePopManager = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
                ensurePopManager.InitArenaFighting();
                break;
			case Opcodes.PRESTIGE_SHOP_BUY:
				currentPrestigeLabel.text = "当前荣誉："+Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PRESTIGE).ToString();
				break;
        }
    }

   
}
