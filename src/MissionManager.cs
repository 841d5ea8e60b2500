/*
 * Builds and refreshes a reward list panel that works in one of two modes chosen by mEnum. Task
 * mode fills mGrid with main tasks and dGrid with daily tasks; online-reward mode fills mGrid with
 * online rewards and dGrid with new-player rewards. Each row is a copy of the dailyBtn template
 * that is handed this manager. The row being acted on is held in changeBtn, which ShowTip,
 * MissionTip and the packet handler all read. Claim replies arrive through PacketManager while the
 * panel is enabled. Each reply removes or refreshes that row, repositions its grid and recounts
 * the badge numbers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MissionManager : MonoBehaviour
{
	public GameObject closeBtn;
	
	public GameObject grayBagd;
	
	public DailyBtnScript dailyBtn;
	
	public UIGrid dGrid;
	
	public UIGrid mGrid;
	/// <summary>
	/// Taken by reference from the task data manager on each init and only read here.
	/// </summary>
	Dictionary<TaskMainTypeEnum,TaskMainData> mTaskMainDataList;
	Dictionary<int,TaskDailyData> mTaskDailyDataList;
	
	
	
	/// <summary>
	/// The selected row, read by ShowTip, MissionTip.Click and OnReceive. Claim replies set it to
	/// null, so a row must be selected again before the next claim or tip.
	/// </summary>
	public DailyBtnScript changeBtn;
	
	
	public MissionTip missionTip;
	
	public UIScrollView scro;
	
	public UILabel mainTaskNumLabel;
	
	public UILabel dailyTaskNumLabel;

	/// <summary>
	/// Main-task rows keyed by task type; Dictionary.Add throws if two unclaimed main tasks share a
	/// type.
	/// </summary>
	Dictionary<TaskMainTypeEnum,DailyBtnScript> dic = new Dictionary<TaskMainTypeEnum, DailyBtnScript> ();

    /// <summary>
    /// Mode switch read by Start, RefreshTipsNum, JudgeIsNone and OnReceive; it defaults to task
    /// mode.
    /// </summary>
    public MissionEnum mEnum= MissionEnum.Mission;

    public UILabel dLabel;
    public UILabel mlabel;

    public GameObject daily_Btn;

	void Start ()
	{

        // closeBtn is optional; without it no close handler is wired.
        if( closeBtn!=null )
        {
            UIEventListener.Get (closeBtn).onClick=GetClose;
        }

        if (mEnum == MissionEnum.Mission)
        {
            InitMission();
            int need_openlv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_TASK_DAILY_OPEN_LV);
            int user_lv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
            // The daily tab stays hidden until the player's level reaches the configured opening
            // level. For example, level 9 with an opening level of 10 hides both the tab and
            // dGrid.
            if (user_lv < need_openlv)
            {
                daily_Btn.SetActive(false);
                dGrid.gameObject.SetActive(false);
            }
            else
            { 
                // Turning the toggle on selects the daily tab when the panel opens.
                daily_Btn.GetComponent<UIToggle>().value = true;
            }
        }
        else if (mEnum == MissionEnum.OnlineReward)
        {
            RewardPanel();
        }


		
			// The tip starts hidden in either mode and is shown only through ShowTip.
			missionTip.gameObject.SetActive (false);
		
	}

    /// <summary>
    /// Sets each grid's empty-list message from its child count; in task mode both labels are left
    /// untouched.
    /// </summary>
    private void JudgeIsNone()
    {
        if (mEnum == MissionEnum.Mission)
        {
            return;
        }

        // This counts direct children, and Destroy is deferred to the end of the frame. A row
        // therefore has to be unparented before it is destroyed to drop out of this count at once.
        if(dGrid.transform.childCount == 0)
        {
            dLabel.text = "已经全部领取";
        }
        else
        {
            dLabel.text = string.Empty;
        }

        if (mGrid.transform.childCount == 0)
        {
            mlabel.text = "已经全部领取";
        }
        else
        {
            mlabel.text = string.Empty;
        }
    }

	/// <summary>
	/// Moves scro back to the start of its content.
	/// </summary>
	public void ReturnPosition()
	{
		scro.ResetPosition ();
	}




    /// <summary>
    /// Adds one row to mGrid for each online reward whose tIsGetReward is not 1; rewards marked 1
    /// are skipped.
    /// </summary>
    void InitOnLineReward()
    {
        int index = 0;
        foreach (var item in Singleton<UserDataManager>.Instance.mOnlineRewardDataManager.mOnlineRewardDataDic)
        {
            if (item.Value.tIsGetReward == 1)
            {
                continue;
            }

            index++;

            GameObject go = NGUITools.AddChild(mGrid.gameObject, dailyBtn.gameObject);
            DailyBtnScript s = go.GetComponent<DailyBtnScript>();
            s.manager = this;
            s.Init(item.Value);
        }
    }


    /// <summary>
    /// Online-reward mode setup. Both lists are built before RefreshTipsNum so that the badges and
    /// empty labels see the new rows.
    /// </summary>
    void RewardPanel()
    {
        InitOnLineReward();
        InitNewReward();
        RefreshTipsNum();
    }

    void InitNewReward()
    {
        int index = 0;

        foreach (var item in Singleton<UserDataManager>.Instance.downLoadDataManager.mNewRewardProDic)
        {
            // Only rewards from the current new-reward id onward are shown, and the current one is
            // dropped once it is claimed. For example, with current id 3 unclaimed the rows are 3,
            // 4, 5 and so on; once claimed they start at 4.
            if (item.Value.tId < Singleton<UserDataManager>.Instance.mNewRewardDataManager.tNewRewardId)
            {
                continue;
            }

            if (item.Value.tId == Singleton<UserDataManager>.Instance.mNewRewardDataManager.tNewRewardId &&
                Singleton<UserDataManager>.Instance.mNewRewardDataManager.tIsGetNewReward == 1)
            {
                continue;
            }

            index++;

            GameObject go = NGUITools.AddChild(dGrid.gameObject, dailyBtn.gameObject);
            DailyBtnScript s = go.GetComponent<DailyBtnScript>();
            s.manager = this;
            s.Init(item.Value);            
        }
    }

	/// <summary>
	/// Task mode setup: main list first, then daily list, then badge counts.
	/// </summary>
	void InitMission ()
	{
		InitMainTask ();
		InitDaily ();
		RefreshTipsNum ();
	}

    /// <summary>
    /// Reused sort buffer for InitDaily, cleared at the start of each call.
    /// </summary>
    List<TaskDailyData> mSortTaskDaily = new List<TaskDailyData>();

    /// <summary>
    /// Comparer that puts claimable tasks first, then higher tSort first. A task with (claimable 1,
    /// sort 2) goes before one with (0, 9). Between (1, 5) and (1, 3) it returns -1, so the first
    /// stays ahead. Equal claim state and equal sort return 0.
    /// </summary>
    int SortTaskDaily(TaskDailyData p1, TaskDailyData p2)
    {
        if (p1.GetIsCanGetRewardInt() > p2.GetIsCanGetRewardInt())
        {
            return -1;
        }
        else if (p1.mTaskDailyPro.tSort > p2.mTaskDailyPro.tSort && p1.GetIsCanGetRewardInt() == p2.GetIsCanGetRewardInt())
        {
            return -1;
        }
        else if (p1.GetIsCanGetRewardInt() < p2.GetIsCanGetRewardInt() || p1.mTaskDailyPro.tSort < p2.mTaskDailyPro.tSort)
        {
            return 1;
        }

        return 0;

    }

	void InitDaily ()
	{
        mSortTaskDaily.Clear();

		mTaskDailyDataList=  Singleton<UserDataManager>.Instance.mTaskDataManager.mTaskDailyDataList;
		foreach (var item in mTaskDailyDataList.Values)
		{
			if (!item.IsNeedShow ())
			{
				continue;
			}
            mSortTaskDaily.Add(item);
		
		}

        // Rows are named from 1 in three zero-padded digits, so the third row in sorted order is
        // "003".
        int index = 1;

        mSortTaskDaily.Sort( SortTaskDaily );

        foreach (var item in mSortTaskDaily)
        {
            if (!item.IsNeedShow())
            {
                continue;
            }
            GameObject go = NGUITools.AddChild(dGrid.gameObject, dailyBtn.gameObject);
            go.name = (index++).ToString("000");
            DailyBtnScript s = go.GetComponent<DailyBtnScript>();
            s.Init(item);
            s.manager = this;
        }
        // Asks the grid to lay out the new rows on its next update.
        dGrid.repositionNow = true;
	}
	
	/// <summary>
	/// Updates the two count badges and hides a badge's parent when its count is 0. In task mode
	/// the counts are the main and daily tasks waiting to be claimed; online-reward mode delegates
	/// to RefreshReward. Both paths end in JudgeIsNone.
	/// </summary>
	void RefreshTipsNum ()
	{
        if (mEnum == MissionEnum.Mission)
        {
            int main =  Singleton<UserDataManager>.Instance.mTaskDataManager.GetMainTaskWaitRewardNum();
            int daily = Singleton<UserDataManager>.Instance.mTaskDataManager.GetDailyTaskWaitRewardNum();

            if (main == 0)
            {
                mainTaskNumLabel.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                mainTaskNumLabel.transform.parent.gameObject.SetActive(true);
                mainTaskNumLabel.text = main.ToString();
            }

            if (daily == 0)
            {
                dailyTaskNumLabel.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                dailyTaskNumLabel.transform.parent.gameObject.SetActive(true);
                dailyTaskNumLabel.text = daily.ToString();
            }
        }else{
            RefreshReward();
        }
        JudgeIsNone();
	}

    void RefreshReward()
    {
        int main = Singleton<UserDataManager>.Instance.mOnlineRewardDataManager.GetRewardNum();
        // This is 1 while the new-player reward is unclaimed and 0 once tIsGetNewReward is 1.
        int daily = (1 - Singleton<UserDataManager>.Instance.mNewRewardDataManager.tIsGetNewReward);

        if (main == 0)
        {
            mainTaskNumLabel.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            mainTaskNumLabel.transform.parent.gameObject.SetActive(true);
            mainTaskNumLabel.text = main.ToString();
        }

        if (daily == 0)
        {
            dailyTaskNumLabel.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            dailyTaskNumLabel.transform.parent.gameObject.SetActive(true);
            dailyTaskNumLabel.text = daily.ToString();
        }

        // Schedules a recount for each online reward still counting down. Each recount repeats
        // this scan, so a reward still above zero schedules another wait.
        foreach (var item in Singleton<UserDataManager>.Instance.mOnlineRewardDataManager.mOnlineRewardDataDic)
        {
            if (item.Value.GetCountDown() > 0)
            {
                StartCoroutine(Timing(item.Value.GetCountDown()));
            }
        }

    }

    /// <summary>
    /// Waits the countdown plus one second (30 becomes 31) and then recounts the online-reward
    /// badges.
    /// </summary>
    IEnumerator Timing(int time)
    {
        yield return new WaitForSeconds(time + 1);
        RefreshReward();
    }


	
	/// <summary>
	/// Sorts all main tasks with SortTaskMainData and adds a row for each one not yet claimed. The
	/// first row added gets the FirstHero tag, and every row is registered in dic under its task
	/// type.
	/// </summary>
	void InitMainTask ()
	{
		mTaskMainDataList= Singleton<UserDataManager>.Instance.mTaskDataManager.mTaskMainDataList;
        mTaskMainDataSortList.Clear();
		foreach (var item in mTaskMainDataList.Values)
		{

            mTaskMainDataSortList.Add(item);		
		}
        mTaskMainDataSortList.Sort(SortTaskMainData);
        int index = 1;
        foreach (var item in mTaskMainDataSortList)
        {
               if (item.tIsGetReward == 1)
            {
                continue;
            }
                GameObject go = NGUITools.AddChild(mGrid.gameObject, dailyBtn.gameObject);
                if (index == 1)
                {
                    go.tag = "FirstHero";
                }
                go.name = (index++).ToString("000");
                DailyBtnScript s = go.GetComponent<DailyBtnScript>();
                s.Init(item);
                s.manager = this;
                dic.Add(item.GetTaskMainPro().tType, s);
            
        }
        mGrid.repositionNow = true;
	}

    /// <summary>
    /// Same ordering rule as SortTaskDaily, except that the secondary key is the task type's tSort.
    /// </summary>
    int SortTaskMainData(TaskMainData p1 ,TaskMainData p2)
    {
        if (p1.GetIsCanGetRewardInt() > p2.GetIsCanGetRewardInt())
        {
            return -1;
        }
        else if (p1.GetTaskMainPro().mTaskMainTypePro.tSort > p2.GetTaskMainPro().mTaskMainTypePro.tSort && p1.GetIsCanGetRewardInt() == p2.GetIsCanGetRewardInt())
        {
            return -1;
        }
        else if (p1.GetIsCanGetRewardInt() < p2.GetIsCanGetRewardInt() || p1.GetTaskMainPro().mTaskMainTypePro.tSort < p2.GetTaskMainPro().mTaskMainTypePro.tSort)
        {
            return 1;
        }
        return 0;
    }

    List<TaskMainData> mTaskMainDataSortList = new List<TaskMainData>(); 

	
	/// <summary>
	/// Close button handler: brings the lobby menu back and plays the panel's tween in reverse.
	/// ClosePanel is what actually removes the popup.
	/// </summary>
	public void GetClose (GameObject sender)
	{
        LobbyManager.Instance.ShowMenuScrollView(0.3f);
		this.GetComponent <UIPlayTween>().Play(false);
	}

    public void ClosePanel()
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }
	
	/// <summary>
	/// Replies are handled only while the panel is enabled; OnDisable unsubscribes so a hidden
	/// panel ignores them.
	/// </summary>
	void OnEnable ()
	{
        PacketManager.OnReceiveEvent += OnReceive;
	}

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive( Opcodes protocolID )
    {
        if (mEnum == MissionEnum.Mission)
        {
            switch (protocolID)
            {
                case Opcodes.TASK_MAIN_GET_REWARD:
                    // After a main-task claim, a row whose data is still unclaimed is shown and
                    // re-initialised. Otherwise the row is hidden, the selection cleared and mGrid
                    // relaid out.
                    if (changeBtn.data.tIsGetReward != 1)
                    {
                        changeBtn.gameObject.SetActive(true);
                        changeBtn.Init();
                    }
                    else
                    {
                        changeBtn.gameObject.SetActive(false);
                        changeBtn = null;
                        mGrid.repositionNow = true;
                    }
                    AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonSuccessAudio);
                    RefreshTipsNum();
                    break;
                case Opcodes.TASK_DAILY_GET_REWARD:
                    // A claimed daily task's row is destroyed rather than refreshed.
                    GameObject.Destroy(changeBtn.gameObject);
                    changeBtn = null;
                    dGrid.repositionNow = true;
                    AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonSuccessAudio);
                    RefreshTipsNum();
                    break;
                // The main tasks changed, so every row in mGrid carrying a DailyBtnScript is
                // re-initialised from its own data.
                case Opcodes.TASK_MAIN_CHANGE:
                    {
                        RefreshTipsNum();
                        foreach (Transform item in mGrid.transform)
                        {
                            if (item.GetComponent<DailyBtnScript>())
                            {
                                item.GetComponent<DailyBtnScript>().Init(item.GetComponent<DailyBtnScript>().data);
                            }
                        }
                        break;
                    }

            }
        }
        else
        {
            switch (protocolID)
            {
                case Opcodes.ONLINE_REWARD_GET:
                {
                        // Whether the hero popup opens depends only on the first reward good being
                        // a HeroPro.
                        if (changeBtn.onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList[0].mCard is HeroPro)
                        {
                            GameObject go = PopViewManager.CreatePopPanel("Lobby/GetHeroPop");
                            go.GetComponent<GetHeroManager>().Init(changeBtn.onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList[0].mCard as HeroPro);
                        }
                        
                        // Unparenting takes the row out of mGrid immediately, while Destroy only
                        // runs at frame end. The grid layout and JudgeIsNone's child count then
                        // already exclude it.
                        changeBtn.transform.parent = null;
                        GameObject.Destroy(changeBtn.gameObject);
                        changeBtn = null;
                        mGrid.repositionNow = true;
                        AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonSuccessAudio);
                        RefreshTipsNum();
                        break;
                }

                case Opcodes.NEW_REWARD_GET:
                {
                    // Same steps as the online reward, but for the new-player reward row in dGrid.
                    if (changeBtn.newRewardPro.tReward.mRewardGoodProList[0].mCard is HeroPro)
                    {
                        GameObject go = PopViewManager.CreatePopPanel("Lobby/GetHeroPop");
                        go.GetComponent<GetHeroManager>().Init(changeBtn.newRewardPro.tReward.mRewardGoodProList[0].mCard as HeroPro);
                    }

                    changeBtn.transform.parent = null;
                    GameObject.Destroy(changeBtn.gameObject);
                    changeBtn = null;
                    dGrid.repositionNow = true;
                    AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonSuccessAudio);
                    RefreshTipsNum();
                    break;
                }
            }

        }
    }    
	
	
	/// <summary>
	/// Fills the tip with one GoodsScript item per reward good of the main task and titles it with
	/// the selected row's name, so changeBtn must already be set. MissionTip.Click destroys these
	/// items when the tip is confirmed.
	/// </summary>
	public void ShowTip (TaskMainData data)
	{
		missionTip.gameObject.SetActive (true);
		List <RewardGoodPro> temp = data.GetTaskMainPro ().mRuleRewardPro.mRewardGoodProList;
		
		foreach (var item in temp)
		{
			GameObject go = NGUITools.AddChild (missionTip.grid.gameObject, missionTip.prefab);
			go.GetComponent <GoodsScript>().Init (item);
			
		}
		missionTip.title.text = "完成:" + changeBtn.nameLab.text;
		missionTip.Init ();
		
	}

	/// <summary>
	/// Same as the main-task overload, but it reads the daily task's reward list.
	/// </summary>
	internal void ShowTip (TaskDailyData data2)
	{
		missionTip.gameObject.SetActive (true);
		List <RewardGoodPro> temp = data2.mTaskDailyPro.mRuleRewardPro.mRewardGoodProList;
		
		foreach (var item in temp)
		{
			GameObject go = NGUITools.AddChild (missionTip.grid.gameObject, missionTip.prefab);
			go.GetComponent <GoodsScript>().Init (item);
			
		}
		missionTip.title.text = "完成:" + changeBtn.nameLab.text;
		missionTip.Init ();
	}

	/// <summary>
	/// Same as the main-task overload, but it reads the online reward's goods.
	/// </summary>
	internal void ShowTip(OnlineRewardData onlineRewardData)
	{
		missionTip.gameObject.SetActive (true);
		List <RewardGoodPro> temp = onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList;
		
		foreach (var item in temp)
		{
			GameObject go = NGUITools.AddChild (missionTip.grid.gameObject, missionTip.prefab);
			go.GetComponent <GoodsScript>().Init (item);
			
		}
		missionTip.title.text = "完成:" + changeBtn.nameLab.text;
		missionTip.Init ();
	}

	/// <summary>
	/// Same as the main-task overload, but it reads the new-player reward's goods.
	/// </summary>
	internal void ShowTip(NewRewardPro newRewardPro)
	{
		missionTip.gameObject.SetActive (true);
		List <RewardGoodPro> temp = newRewardPro.tReward.mRewardGoodProList;
		
		foreach (var item in temp)
		{
			GameObject go = NGUITools.AddChild (missionTip.grid.gameObject, missionTip.prefab);
			go.GetComponent <GoodsScript>().Init (item);
			
		}
		missionTip.title.text = "完成:" + changeBtn.nameLab.text;
		missionTip.Init ();
	}
}
