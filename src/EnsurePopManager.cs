/*
 * Battle confirmation popup that one of its Init methods sets up for a battle type: normal gate,
 * elite, advance, demon, arena or other. The Init call stores the type in mEnsureBattleTypeEnum
 * and the gate or elite id in level, fills the labels and rewards, and draws the enemy formation
 * in the nine seats. The fight button, wired in Start, then either sends a start request and waits
 * for OnReceive to load the Fighting scene, or loads it straight away. Packet events are handled
 * only while the object is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  主城确认关卡信息弹框
/// </summary>
public class EnsurePopManager : MonoBehaviour
{
	/// <summary>
	/// 关卡Id
	/// </summary>
	private int level;
	/// <summary>
	/// 出征按钮
	/// </summary>
	public GameObject ensureFightingBtn;
	/// <summary>
	///  关闭按钮
	/// </summary>
	public GameObject closeBtn;
	/// <summary>
	/// 章节名称
	/// </summary>
	public UILabel chapterLabel;
	/// <summary>
	/// 关卡名称
	/// </summary>
	public UILabel gateLabel;
	/// <summary>
	/// 关卡文字描述
	/// </summary>
	public UILabel descriptionLabel;
	/// <summary>
	/// 关卡当前血量
	/// </summary>
	public UILabel enemyHpLabel;
	/// <summary>
	/// 关卡当前时间
	/// </summary>
	public UILabel timeLabel;
	/// <summary>
	/// 关卡当前消耗精力
	/// </summary>
	public UILabel muscleNumLabel;
	/// <summary>
	/// 奖励显示
	/// </summary>
	public RewardShow rewardShow;

	/// <summary>
	/// Only Init(int) sets this; the cooldown countdown reads its tCd.
	/// </summary>
	GateData gateData;

	EnsureBattleTypeEnum mEnsureBattleTypeEnum;

    //活动Id 进阶
    int mActivityId;
    //进阶当前Id
    int mAdvacneId;
    //进阶当前二级关卡Id
    int mAdvacneEliteId;

    public UILabel self;
    public UILabel enemy;

    /// <summary>
    /// Set by InitArenaFighting so the formation shows unknown seats instead of enemy heroes.
    /// </summary>
    private bool isArean;

    /// <summary>
    /// 英雄位置数组
    /// </summary>
    public TroopPosition[] position = new TroopPosition[9];
    /// <summary>
    /// 初始布阵置
    /// </summary>
	private void InitEnemyTroop()
	{

		// Every seat is cleared first, then filled. Enemy seat keys are 1-based, so key 1 goes to
		// position[0] and keys must be 1 to 9.
		foreach (var item in position)
		{
			item.InitHero();
		}

        if (isArean)
        {
            foreach (var item in position)
            {
                item.Wenhao();
            }
        }
        else
        {
            foreach (var item in Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList)
            {
                position[item.Key - 1].UpdateHero(item.Value.mHeroData);
            }
        }
        

        for (int i = 0; i < position.Length; i++)
        {
            position[i].seatId = i + 1;
        }
        self.text = Singleton<UserDataManager>.Instance.troopDataManager.GetSumBattleEffect(true).ToString();
        enemy.text = Singleton<UserDataManager>.Instance.troopDataManager.GetSumBattleEffect(false).ToString();
	}

	private void Start()
	{
		// Assigning onClick replaces any earlier handler on these buttons.
		UIEventListener.Get(ensureFightingBtn).onClick = EnsureLevel;
		UIEventListener.Get(closeBtn).onClick = ClosePop;
	}

    public void InitArenaFighting()
    {
        // isArean must be set before InitOtherFighting draws the formation, and the type must be
        // set after it, because InitOtherFighting sets it to OTHER.
        isArean = true;
        InitOtherFighting();
        mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_ARENA;
        timeLabel.text = string.Empty;
        rewardShow.InitArena();
    }

	public void InitDemonFighting(ActivityDevilShowData activityDevilShowData)
	{
		// InitOtherFighting sets the type to OTHER, so DEMON is assigned afterwards; rewards and
		// cost then come from the devil activity's elite config.
		InitOtherFighting();
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_DEMON;

		rewardShow.Init(activityDevilShowData.mActivityDevilPro.mElitePro.mRewardGoodList);
		muscleNumLabel.text = activityDevilShowData.mActivityDevilPro.mElitePro.tCostMuscle.ToString();
	}

    /// <summary>
    /// Uses the enemy troop already held by troopDataManager and the target nickname in
    /// GlobalModule; the muscle cost shows 0 and the gate fields are blanked.
    /// </summary>
    public void InitOtherFighting()
	{
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_OTHER;
		this.chapterLabel.text = GlobalModule.Instance.fightingTargetUserNickName;
        this.muscleNumLabel.text = "0";
		this.gateLabel.text = string.Empty;
		this.descriptionLabel.text = string.Empty;
		this.timeLabel.text = string.Empty;

		int totalCount = 0;
			
		Dictionary<int, TroopSeatData> troopDataList = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
		int nowHp = Singleton<UserDataManager>.Instance.troopDataManager.GetTroopTotalHp(false);
        
		this.InitEnemyTroop();
		this.enemyHpLabel.text = nowHp.ToString();

	}
	/// <summary>
	/// 精英关卡
	/// </summary>
	/// <param name="elitePro">Elite pro.</param>
	/// <param name="activityId">Activity identifier.</param>
	/// <param name="advacneId">Advacne identifier.</param>
	/// <param name="advacneEliteId">Advacne elite identifier.</param>
	public void InitAdvance(ElitePro elitePro,int activityId,int advacneId,int advacneEliteId)
	{
        // These ids are sent with the advance start request and copied into mActivityDataManager
        // when the reply arrives.
        mActivityId = activityId;
        mAdvacneId = advacneId;
        mAdvacneEliteId = advacneEliteId;
		InitByElitePro(elitePro);
        mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_ADVANCE;
        ActivityPro activityPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityProList [activityId];
        // Overrides the chapter name InitByElitePro wrote with the activity name.
        chapterLabel.text = activityPro.tName;

	}
	public void Init(EliteData data)
	{
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_ELITE;
		ElitePro elitePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mAllEliteProList[data.tEliteProId];
		InitByElitePro(elitePro);

	}

	private void InitByElitePro(ElitePro elitePro)
	{
        EliteChapterPro eliteChapterPro = null;
        // A missing elite chapter leaves the chapter label empty instead of failing.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mEliteChapterPro.ContainsKey(elitePro.tChapterId))
        {
            eliteChapterPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mEliteChapterPro[elitePro.tChapterId];
        }
        if (eliteChapterPro != null)
        {
            chapterLabel.text = eliteChapterPro.tName;
        }
        else {
            chapterLabel.text = string.Empty;
        }
        
        // level holds the elite id here; EnsureLevel looks it up again in mAllEliteProList.
        level = elitePro.tId;

        this.gateLabel.text = elitePro.tName;
        this.muscleNumLabel.text = elitePro.tCostMuscle.ToString();
        this.descriptionLabel.text = elitePro.tDesc;
        rewardShow.Init(elitePro);
        this.timeLabel.text = string.Empty;
        GlobalModule.Instance.fightingTargetUserNickName = elitePro.tMainHeroName;
        // The enemy troop must be built from the config before InitEnemyTroop reads
        // mEnemyTroopSeatDataList.
        Singleton<UserDataManager>.Instance.troopDataManager.InitEnemyTroopByElitePro(elitePro);
        this.InitEnemyTroop();

        Dictionary<int, TroopSeatData> troopDataList = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
        int nowHp = 0;
        // The HP label shows the config total from GetAllHp, not the troop sum used for normal
        // gates.
        int maxHp = elitePro.GetAllHp();

        enemyHpLabel.text = maxHp.ToString();
	}
	/// <summary>
	/// 初始化信息
	/// </summary>
	public void Init(int level)
	{
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_GATE;
		this.level = level;
		gateData = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData;
		Debuger.Log("level" + level);
		var gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[level];

		int gateSweepLmt = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_GATE_SWEEP_LIMIT);

		GateChapterPro gateChapterPro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList[gatePro.tChapterId];
		this.chapterLabel.text = gateChapterPro.tName;
		this.gateLabel.text = gatePro.tName;

		this.descriptionLabel.text = gatePro.tDesc;

		this.muscleNumLabel.text = gatePro.tCostMuscle.ToString();

		rewardShow.Init(gatePro);
		// The time label starts at zero time in HH:mm:ss.
		this.timeLabel.text = TimeManager.GetTimeString(0, "HH:mm:ss");

		// A countdown starts only while the gate cooldown tCd is not earlier than the current
		// synced epoch.
		if (gateData.tCd < TimeManager.GetEpochSyn())
		{

		}
		else
		{

			StartCoroutine(RemainCountDown());
		}

		// Build the enemy troop from the gate config before drawing it and summing its HP.
		Singleton<UserDataManager>.Instance.troopDataManager.InitEnemyTroopByGatePro(gatePro);
		this.InitEnemyTroop();

		Dictionary<int, TroopSeatData> troopDataList = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
		int nowHp = Singleton<UserDataManager>.Instance.troopDataManager.GetTroopTotalHp(false);

		enemyHpLabel.text = nowHp.ToString();
	}

	void ChangeTroop(GameObject sender)
	{
        //===打开相应界面====

        //弹出
        GameObject NineTroop = PopViewManager.CreatePopPanel("Lobby/NineTroopPop");
        //窗口下面的按钮组
        int maxDepth = UIPanel.nextUnusedDepth;
        // The popup takes the next unused panel depth and its DragRoot child the one above; with
        // nextUnusedDepth 12 they get 12 and 13.
        NineTroop.GetComponent<UIPanel>().depth = maxDepth;
        Transform btnGroup = NineTroop.transform.FindChild("DragRoot");
        if (btnGroup != null)
        {
            Debuger.Log(UIPanel.nextUnusedDepth);
            btnGroup.GetComponent<UIPanel>().depth = ++maxDepth;
        }
	}

	void EnsureLevel(GameObject sender)
	{
		switch (mEnsureBattleTypeEnum)
		{
			case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_GATE:
				{
					// Outside test mode the request is sent only if IsUserCanFighting accepts the
					// muscle cost, and the scene loads from OnReceive; test mode sets the same
					// GlobalModule state locally and loads at once.
					if (!GlobalModule.Instance.isTestLevel)
					{
						GatePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[level];
						if (Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(gatePro.tCostMuscle))
						{
							Singleton<SendPacket>.Instance.GATE_START_BATTLE(level);
						}
					}
					else
					{
						GatePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[level];
						GlobalModule.Instance.fightingTargetUserNickName = gatePro.tMainHeroName;
						Singleton<UserDataManager>.Instance.troopDataManager.SetCustomTroopSeatData(gatePro.tCustomGateProId);

						GlobalModule.Instance.currentGate = level;
						GlobalModule.Instance.playerFightingWith = FightingWith.Level;
                        GlobalModule.Instance.LoadLevel("Fighting");
					}
					break;
				}
			case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_ELITE:
				{
					// Elite ids are looked up in mAllEliteProList, matching Init(EliteData) and
					// InitByElitePro.
					ElitePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mAllEliteProList[level];
                    if(Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(gatePro.tCostMuscle))
            {
                Singleton<SendPacket>.Instance.ELITE_START_BATTLE(level);
            }

				}
				break;
            case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_ADVANCE:
                {
                    ElitePro gatePro =Singleton<UserDataManager>.Instance.downLoadDataManager.mAllEliteProList[level];
                    if (Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(gatePro.tCostMuscle))
                    {
                        // The elite config is kept in mActivityElitePro, and the request carries
                        // the advance ids stored by InitAdvance.
                        Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro = gatePro;
                        Singleton<SendPacket>.Instance.ADVANCE_START_BATTLE(mAdvacneId, mAdvacneEliteId);
                    }
                    
                }
                break;
			case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_DEMON:
			case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_OTHER:
				{
					// No server request: the scene loads directly, then the arena rank and show
					// data lists are cleared.
					GlobalModule.Instance.LoadLevel("Fighting");
					Singleton<UserDataManager>.Instance.mArenaDataManager.mArenaRankShowDataList.Clear();
					Singleton<UserDataManager>.Instance.mArenaDataManager.mArenaShowData.Clear();
				}
				break;
			case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_ARENA:
				{
					// The arena request uses the target id and ranking held in GlobalModule; the
					// scene loads when ARENA_ENTER_BATTLE arrives.
					Singleton<SendPacket>.Instance.ARENA_ENTER_BATTLE(GlobalModule.Instance.fightingTargetUserId, GlobalModule.Instance.fightingTargetUserRanking);
				}
				break;
			default:
				// An unknown type is logged and nothing is sent.
				Debuger.LogError("EnsureLevel ensureBattleType err, type = " + mEnsureBattleTypeEnum);
				return;
		}
	}

	IEnumerator RemainCountDown()
	{

		// Each tick shows the time left until tCd, waits one second and starts a new coroutine; at
		// 0 it waits a frame and calls Init(level), which redraws the popup and checks the
		// cooldown again.
		int timeCount = TimeManager.GetFitureSyn(gateData.tCd);
		if (timeCount == 0)
		{
			yield return null;
			Init(level);
		}
		else
		{
			timeLabel.text = TimeManager.GetTimeString(timeCount, "HH:mm:ss");
			yield return new WaitForSeconds(1f);
			StartCoroutine(RemainCountDown());
		}
	}
	/// <summary>
	/// 升官
	/// </summary>
	void EnsureAddRanker()
	{
		Singleton<SendPacket>.Instance.RANKER_INC_HAND();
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
		// The opcode, not mEnsureBattleTypeEnum, picks the branch; gate and elite replies read
		// level, which still holds the id sent in the request.
		switch (protocolID)
		{
			case Opcodes.GATE_START_BATTLE:
				{
					GlobalModule.Instance.currentGate = level;
					GlobalModule.Instance.playerFightingWith = FightingWith.Level;
                    // The gate config supplies the target name and the custom troop seat data
                    // before the scene loads.
                    GatePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[level];
                    GlobalModule.Instance.fightingTargetUserNickName = gatePro.tMainHeroName;
					Singleton<UserDataManager>.Instance.troopDataManager.SetCustomTroopSeatData(gatePro.tCustomGateProId);
					GlobalModule.Instance.LoadLevel("Fighting");
				}
				break;
			case Opcodes.ELITE_START_BATTLE:
				{
					GlobalModule.Instance.currentGate = level;
					GlobalModule.Instance.playerFightingWith = FightingWith.Elite;
					GlobalModule.Instance.LoadLevel("Fighting");
				}
				break;
            case Opcodes.ADVANCE_START_BATTLE:
                {
                    // The ids stored by InitAdvance go into mActivityDataManager before the scene
                    // loads.
                    Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterActivityId = mActivityId;
                    Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterAdvanceId = mAdvacneId;
                    Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterAdvanceEliteId = mAdvacneEliteId;
                    GlobalModule.Instance.playerFightingWith = FightingWith.Actity;
                    GlobalModule.Instance.LoadLevel("Fighting");
                }
                break;
			// A sweep reply only opens the sweep result panel.
			case Opcodes.GATE_SWEEP:
				{
					//弹出扫荡结果
					GameObject popResultPanel = PopViewManager.CreatePopPanel("Lobby/SweepResultPanel");
				}
				break;
			case Opcodes.ARENA_ENTER_BATTLE:
				{
					GlobalModule.Instance.LoadLevel("Fighting");
				}
				break;
		}
	}

	/// <summary>
	///  扫荡指定关卡10次
	/// </summary>
	/// <param name="sender">Sender.</param>
	void SweepTen(GameObject sender)
	{
		GatePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[level];
		// The check covers ten runs: with tCostMuscle 6 it asks for 60.
		if(Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(gatePro.tCostMuscle * 10))
		{
			Singleton<SendPacket>.Instance.GATE_SWEEP(level, 10);
		}
	}

	/// <summary>
	///  扫荡指定关卡一次
	/// </summary>
	/// <param name="sender">Sender.</param>
	void SweepOne(GameObject sender)
	{
		GatePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[level];
		if(Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(gatePro.tCostMuscle * 1))
		{
			Singleton<SendPacket>.Instance.GATE_SWEEP(level, 1);
		}

	}

	void ClosePop(GameObject sender)
	{
		PopViewManager.ClosePopPanel(this.gameObject);
	}
}
