 
/// <summary>
/// 用户数据管理中心
/// </summary>
public class UserDataManager : Singleton<UserDataManager>
{   
    /// <summary>
    /// The field initializers below run when the singleton instance is constructed, so every
    /// manager exists before any member is read. downLoadDataManager is fetched as a component of
    /// GlobalModule's object, so GlobalModule.Instance must be available by then.
    /// </summary>
    public bool isAnounced = false;
	//用户服务器管理器
    public RecommendServerManager recommendServerManager = new RecommendServerManager();
	//下载数据管理器
	public DownLoadDataManger downLoadDataManager = GlobalModule.Instance.GetComponent<DownLoadDataManger>();
	//军团基业管理器
	public TroopBattleManager troopDataManager = new TroopBattleManager();
	//英雄管理器
	public HeroDataManager heroDataManager = new HeroDataManager();
    //玩家属性管理器
    public UserAttr mUserAttr = new UserAttr();
    //House层数信息
    public FloorDataManager mFloorDataManager = new FloorDataManager();
    //House酒桌信息
    public WineDataManager mWineDataManager = new WineDataManager();
    //竞技场管理器
    public ArenaDataManager mArenaDataManager = new ArenaDataManager();
    //背包
    public KitBagDataManager mKitBagDataManager = new KitBagDataManager();
	//商店管理器
	public ShopDataManager mShopDataManager = new ShopDataManager();
	//排行榜数据管理器
	public RankerDataManager mRankerDataManager = new RankerDataManager();
	//武将传记显示控制器
	public HeroTurnDataManager mHeroTurnDataManager = new HeroTurnDataManager();
	//关卡信息显示管理器
	public GateDataManager mGateDataManager = new GateDataManager();
	//每日刷新时间统一管理器
	public DailyRefreshManager mDailyRefreshManager = new DailyRefreshManager();
	//装备和锻造管理器
	public EquipTrainDataManager mEquipTrainDataManager = new EquipTrainDataManager();
	//系统消息
	public SystemMailManager mSystemMailManager = new SystemMailManager();
	//聊天用接口
	public ChatDataManager mChatDataManager = new ChatDataManager();
	//物品宝箱管理器
	public ItemBoxDataManager mItemBoxDataManager = new ItemBoxDataManager();
	//VIP管理器
	public VipDataManager mVipDataManager = new VipDataManager();
	//充值管理器
	public PaymentDataManager mPaymentDataManager = new PaymentDataManager();
	//签到管理器
	public SignInDataManager mSignInDataManager = new SignInDataManager();
	//军团副本
    public EliteDataManager mEliteDataManager = new EliteDataManager();
	//掠夺管理器
	public PlunderDataManager mPlunderDataManager = new PlunderDataManager();
	//分类管理器
	public SortDataManager mSortDataManager = new SortDataManager();
	//活动进入管理器
	public ActivityDataManager mActivityDataManager = new ActivityDataManager();
	//任务管理器
	public TaskDataManager mTaskDataManager = new TaskDataManager();
	
	//奖励管理器
	public RewardDataManager mRewardDataManager = new RewardDataManager();
	
	public MailDataManager mMailDataManager = new MailDataManager();

	//秘笈商店管理器
	public SecretShopManager mSecretShopManager = new SecretShopManager();
	//新手藉
    public GuideDataManager mGuideDataManager = new GuideDataManager();
	//星魂管理器
	public StarSoulDataManager mStarSoulDataManager = new StarSoulDataManager();

    //配置管理器
    public SetDataManager mSetDataManager = new SetDataManager();
	//声望商店
	public PrestigeShopManager mPrestigeShopManager = new PrestigeShopManager();
	//在线奖励
	public OnlineRewardDataManager mOnlineRewardDataManager = new OnlineRewardDataManager();
	public NewRewardDataManager mNewRewardDataManager = new NewRewardDataManager();
	
	public PayOneRewardDataManager mPayOneRewardDataManager = new PayOneRewardDataManager();

	//月卡数据
	public MonthCardDataManager mMonthCardDataManager = new MonthCardDataManager();
	public GoldExchangeDataManager mGoldExchangeDataManager = new GoldExchangeDataManager();

	//幸运之星
	public LuckyBoxDataManager mLuckyBoxDataManager = new LuckyBoxDataManager();

	//图鉴
	public IllustrationsDataManager mIllustrationsDataManager = new IllustrationsDataManager();

	//功能开启
	public FeatureEnterDataManager mFeatureEnterDataManager = new FeatureEnterDataManager();

	/// <summary>
	/// Protected, so code outside the class hierarchy cannot call new UserDataManager(). The body
	/// is empty because the field initializers do all the setup.
	/// </summary>
	protected UserDataManager()
    {   

    }
   
    /// <summary>
    /// 清空数据
    /// </summary>
    public void Reset()
    {   
        // Resets only chat, item-box data and the activity entry selection. All other managers,
        // including troop seats, heroes and user attributes, keep their data.
        mChatDataManager.Reset();
        mItemBoxDataManager.Reset();
        mActivityDataManager.ResetEneterSelect();
    }
}
