using System;

public enum IntProEnum
{
    //==============================================================================
    INT_USER_MUSCLE_MAX_INIT					= 100,   //体力初始值
    INT_USER_MUSCLE_CD							= 101,   //体力恢复CD
    INT_USER_MUSCLE_BUY_GAP						= 102,   //体力购买时间间隔
    INT_USER_MUSCLE_BUY_ARGS					= 103,   //体力购买常数
    INT_USER_MUSCLE_BUY_NUM						= 104,   //体力购买数量
    INT_USER_LV_UP_RECOVER_MUSCLE_INIT			= 105,	//等级变化id每点带来的初始体力
    INT_USER_LV_UP_RECOVER_MUSCLE_ARGS			= 106,	//等级变化时体力的常数系数
    //==============================================================================
    INT_HERO_UP_LV_ARGS							= 200,   //武将升级
    INT_HERO_UP_LV_INIT							= 201,   //武将升级常数
    INT_HERO_SEND_LV_ARGS						= 202,   //贡献等级
    INT_HERO_SEND_LV_INIT						= 203,   //贡献等级常数
    INT_HERO_MAX_ARGS							= 204,   //武将达到最大等级
    INT_HERO_MAX_INIT							= 205,   //武将达到最大等级常数
    INT_HERO_LV_MAX_LIMIT_BY_HOUCE				= 206,   //府邸取最大等级限制武将最大等级
    INT_HERO_SKILL_OFFER_LV_LIMIT				= 207,	 //贡系升级等級限制
    INT_HERO_SKILL_PURPLE_RATE_INIT				= 208,	 //紫色技能初始概率
    INT_HERO_SKILL_PURPLE_FAIL_INC				= 209,	 //升级未出紫色技能增加的概率
    //武将升星
    INT_HERO_UP_STAR_EXP_COST_SLIVER			= 210,	 //消耗银两经验
    INT_HERO_MAX                                = 211,   //主角可以拥有的最高武将数
    INT_UP_STAR_OPEN_LV							= 212,	 //开放升星系统的等级

    //==============================================================================
    INT_TROOP_INIT_NUM							= 300,   //练武场初始值
    //==============================================================================
    INT_GATE_SWEEP_MIN_GATE_ID					= 400,   //关卡扫荡最小关卡id
    INT_GATE_SWEEP_LIMIT						=401,  //关卡扫荡拥有次数上限
    //==============================================================================
    INT_BUILD_INIT_CD_NUM						= 500,   //初始CDid
    INT_BUILD_CD_TIME							= 501,   //CD编号
    INT_BUILD_CD_PRICE							= 502,   //CD单价
    INT_BUILD_MAIN_CITY_CD						= 503,   //银两资源产出CD
    INT_BUILD_MAIN_CITT_GAIN_MAX				= 504,   //银两资源采集上限
    INT_BUILD_MAIN_CITY_GAIN_SLIVER_ARGS		= 505,   //银两每分钟产量常数系数
    INT_BUILD_MAIN_CITY_GAIN_SLIVER_INIT		= 506,   //银两每分钟产量初始值
    INT_BUILD_MAIN_CITY_GAIN_FORAGE_ARGS		= 507,   //军粮每分钟产量常数系数
    INT_BUILD_MAIN_CITY_GAIN_FORAGE_INIT		= 508,   //军粮每分钟产量初始值
    //==============================================================================
    INT_WINE_HAND_REFRESH_COST_GOLD				= 600,    //酒馆刷新消耗金元宝
    //==============================================================================
    //arena
    INT_ARENA_UN_LOCK_LV						= 700,   //竞技场开启等级
    INT_ARENA_INIT_ATK_NUM						= 701,   //竞技场初始挑战次数
    INT_ARENA_ATK_CD							= 702,   //竞技场挑战恢复时间
    INT_ARENA_FRONT_NUM							= 703,   //竞技场前数名
    INT_ARENA_BACK_NUM							= 704,   //竞技场后数名
    INT_ARENA_BUY_COST_MONEY					= 705,   //竞技场购买消耗金元宝
    INT_ARENA_GER_REWARD_HOUR					= 706,   //竞技场每名每小时奖励
    INT_ARENA_PK_REWARD_SLIVER					= 707,	 //竞技场挑战获得银两
    INT_ARENA_PK_REWARD_EXP						= 708,   //战斗胜利武将经验
    INT_ARENA_PK_REWARD_PRESTIGE				= 709,   //個人威望獲得
    //==============================================================================
    KIT_BAG_INIT_OPEN_NUM						= 800,   //背包初始开放数量
    KIT_BAG_MAX_ARGS							= 801,   //背包最大格子
    KIT_BAG_CHIP_USE_STAR_RULE_ID				= 802,   //碎片使用规则id
    KIT_BAG_MAX                                 =803, //背包可以容纳的最大物品数
    //==============================================================================
    INT_BATTLE_AUTO_OPEN_LV						= 900,
    INT_BATTLE_AUTO_SPEED_LV2					= 901,
    //==============================================================================
    RANKER_TELENT_RESET_COST                    =1100,   //重置天赋消耗金元宝
    //==============================================================================
    //==============================================================================
    //==============================================================================
    FIELD_PRODUCT_ARGS							= 1200,   //田地产出每分钟系数
    FIELD_PRODUCT_INIT							= 1201,	  //田地产出每分钟初始值常数
    FIELD_PRODUCT_GAP							= 1202,   //田地每分钟产出时间间隔分钟
    FIELD_NUM_MAX_INIT							= 1203,   //田地初始块数
    FIELD_NUM_MAX_INC_GATE						= 1204,   //通关关卡增加块数
    FIELD_NUM_MAX_FULL							= 1205,   //最大块数
    FIELD_MAX_ARGS								= 1206,   //军粮仓库
    FIELD_MAX_INIT								= 1207,	
    FIELD_MAX_ARGS2                             = 1208,   //军粮满产出变化系数
    FIELD_FORAGE_HOUSE_MAX_ARGS					= 1209,
    FIELD_FORAGE_HOUSE_MAX_INIT					= 1210,
    //==============================================================================
    MINE_PRODUCT_ARGS							= 1300,   //矿山产出每分钟系数
    MINE_PRODUCT_INIT							= 1301,	  //矿山产出每分钟初始值
    MINE_PRODUCT_GAP							= 1302,   //矿山产出时间间隔
    MINE_NUM_MAX_INIT							= 1303,   //矿山初始块数
    MINE_NUM_MAX_INC_GATE						= 1304,   //通关关卡增加块数
    MINE_NUM_MAX_FULL							= 1305,   //矿山最大块数
    MINE_MAX_ARGS								= 1306,   //金矿仓库最大系数
    MINE_MAX_INIT								= 1307,   //金矿常态下仓数
    MINE_MAX_ARGS2                              = 1308,   //金矿满产出系数
    MINE_FORAGE_HOUSE_MAX_ARGS					= 1309,
    MINE_FORAGE_HOUSE_MAX_INIT					= 1310,
    //==============================================================================
    EQUIP_REMOVE_GEM_COST_GOLD					= 1400,   //摘除宝石消耗金元宝
    //==============================================================================
    SKILL_CHAIN_RATE_INIT						= 1500,   //技能锁链初始概率万分比
    SKILL_CHAIN_RATE_GAP						= 1501,   //技能锁链每次增加概率（战斗中）
    //==============================================================================
    CHAT_SPEAT_CARD_INIT_NUM					= 1700, //世界聊天初始免费发言次数
    //==============================================================================
    //充值 int
    INT_PAY_IS_HIDE_FIRST_PAY_REWARD            = 2000, //是否隐藏首充奖励
    INT_PAY_IS_HIDE_ONE_AND_SUM_REWARD          = 2001, //是否隐藏单笔和累计活动
    //==============================================================================
    //精英副本 part1
    ELITE_ATK_MAX_NUM							= 2200,  //精英副本最大可挑战次数
    ELITE_ATK_RECOVER_CD						= 2201,  //挑战次数恢复的CD时间
    ELITE_ATK_RECOVER_FULL_COST_GOLD			= 2202,  //全部恢复消耗金元宝
    ELITE_ATK_SAME_COST_GOLD					= 2203,  //二刷消耗金元宝
    //==============================================================================
    //掠夺 part2
    PLUNDER_UP_MATCH							= 2300,   //匹配上数
    PLUNDER_DOWN_MATCH							= 2301,   //匹配下数
    PLUNDER_NEED_SCALE_NUM						= 2302,	//本分段最低总人数
    PLUNDER_SCALE_UP_MATCH						= 2303,	//补充匹配上段边界数失败后小段数
    PLUNDER_SCALE_DOWN_MATCH					= 2304,	//补充匹配下段边界数失败后小段数
    PLUNDER_SLIVER_RANKDOM_MIN					= 2305,   //银两随机最小值每分钟
    PLUNDER_SLIVER_RANKDOM_MAX					= 2306,   //银两随机最大值每分钟
    PLUNDER_FORAGE_RANDOM_MIN					= 2307,	//军粮随机最小值每分钟
    PLUNDER_FORAGE_RANDOM_MAX					= 2308,		//军粮随机最大值每分钟
    PLUNDER_ENEMY_SLIVER_RATE					= 2309,		//本次掠夺玩家总银两可掠夺万几参数
    PLUNDER_ENEMY_FORAGE_RATE					= 2310,		//本次掠夺玩家总军粮可掠夺万几参数
    PLUNDER_ATK_WIN_INC_SCORE					= 2311,		//掠夺胜利增加威望
    PLUNDER_DEFEND_FAIL_MIN_SCORE				= 2312,		//掠夺防御失败玩家最小扣除威望
    PLUNDER_DEFEND_WIN_INC_SCORE				= 2313,		//掠夺防御胜利玩家增加威望
    PLUNDER_MATCH_COST_SLIVER					= 2314,		//匹配消耗银两
    PLUNDER_ATK_NUM_MAX							= 2315,		//最大可以购买次数
    PLUNDER_ATK_NUM_PRICE						= 2316,		//购买价格
    PLUNDER_EXPLOLT_RANDOM_MIN                  = 2317,     //资源随机最小每分钟
    PLUNDER_EXPLOLT_RANDOM_MAX                  = 2318,     //资源随机最大每分钟
    PLUNDER_ENEMY_EXPLOLT_RATE                  = 2319,     //资源掠夺上限万分比
    PLUNDER_DEFEND_AVOID_EXPIRE                 = 2320,     //掠夺防御免打扰的时间

    PLUNDER_OPEN_LV                             = 2321,     //掠夺开放等级
    PLUNDER_ATK_CLEAR_COST_GOLD                 = 2323,     //掠夺清除cd金元宝
    //==============================================================================
    //活动 part 5
    INT_ACTIVITY_OPEN_LV						= 2600,   //活動開啓等級
    //==============================================================================
    //日常 part 8
    INT_TASK_DAILY_OPEN_LV						= 3200,   //日常任務開啓等級
    //==============================================================================
    //神秘商店 part9
    SECRET_SHOP_REFRESH_COST_GOLD				= 3400,    //神秘商店刷新費用
    //==============================================================================
    //星魂part11
    INT_STAR_SOUL_OPEN_GATE    = 3600,      //开启星魂上限关卡
    //==============================================================================
    //战斗part 12
    INT_BATTLE_EFFECT_HP_ARGS                   = 3700,    //生命战斗力系数
    INT_BATTLE_EFFECT_ATK_ARGS                  = 3701,    //攻击战斗力系数
    INT_BATTLE_EFFECT_DEFEND_ARGS               = 3702,    //防御战斗力系数
    INT_BATTLE_EFFECT_CRIT_RATE_AGRS1           = 3703,    //暴击战斗力系数第一个可配置
    INT_BATTLE_EFFECT_CRIT_RATE_AGRS2           = 3704,
    INT_BATTLE_EFFECT_CRIT_RATE_AGRS3           = 3705,
    INT_BATTLE_EFFECT_AVOID_RATE_ARGS1          = 3706,  //闪避战斗力系数
    INT_BATTLE_EFFECT_AVOID_RATE_ARGS2          = 3707,
    INT_BATTLE_EFFECT_AVOID_RATE_ARGS3          = 3708,
    INT_BATTLE_EFFECT_BLOCK_RATE_ARGS1          = 3709, //格挡战斗力系数
    INT_BATTLE_EFFECT_BLOCK_RATE_ARGS2          = 3710,
    INT_BATTLE_EFFECT_BLOCK_RATE_ARGS3          = 3711,
    INT_BATTLE_EFFECT_HIT_RATE_ARGS1            = 3712, //命中战斗力系数
    INT_BATTLE_EFFECT_HIT_RATE_ARGS2            = 3713,
    INT_BATTLE_EFFECT_HIT_RATE_ARGS3            = 3714,
    INT_BATTLE_EFFECT_HIT_RATE_ARGS4            = 3715,
    INT_BATTLE_EFFECT_MIN_HURT_ARGS1            = 3716,   //最小伤害
    INT_BATTLE_SKILL_SCRIT_RATE_ARGS1           =3717,   //技能伤害系数
    INT_BATTLE_SKILL_SCRIT_RATE_ARGS2           =3718,
    INT_BATTLE_SKILL_SCRIT_RATE_ARGS3           = 3719,
    INT_BATTLE_SKILL_ATK_SORT_ARGS              = 3720,   //禁卫军攻击次序
    //==============================================================================
    //月卡
    INT_MONTH_CARD_DAY                          = 4100,   //月卡时间
    INT_MONTH_CARD_ADD_GOLD                     = 4101,   //每日赠送金元宝
}

public enum JsonToken
{
    None,
    ObjectStart,
    PropertyName,
    ObjectEnd,
    ArrayStart,
    ArrayEnd,
    Int,
    Long,
    Double,
    String,
    Boolean,
    Null
}

public enum JsonType
{
    None,
    Object,
    Array,
    String,
    Int,
    Long,
    Double,
    Boolean
}

/// <summary>
/// json解析结果类型
/// </summary>
enum ParserToken
{
    //------------------------------------------------------------------
    // terminal symbols
    //------------------------------------------------------------------
    None = 0x10000,                         // null token
    Number,                         // number
    True,                           // true
    False,                          // false
    Null,                           // null
    CharSeq,
    Char,
    Text,
    //----------------------newrule added------------------------------
    Object,		//json object
    ObjectPrime,
    Pair,			//pair
    PairRest,		//rest of pair
    Array,			//json array
    ArrayPrime,	
    Value,
    ValueRest,
    String,
    //-----------------------------------------------------------------

    End,
    Epsilon                         // empty
}

/// <summary>
/// 平台类型
/// </summary>
public enum PlatEnum
{
    PlatEnumBase,               //base
    PlatEnumIOSAppStore,        //ios官网
    PlatEnumIOS91,              //91
    PlatEnumTbt,                //ios同步推
    PlatEnumBDY,                //ipp助手
    PlatEnumUC,                 //UC
    PlatEnumMi,                 //小米
    PlatEnumLengJing,           //冷静平台
    PlatEnumKaiying,
    PlatEnumMax,                //max
}

/// <summary>
/// 平台账号升级 之前只考虑了小平台  没有考虑大平台问题
/// </summary>
public enum PlatLengJingSubEnum
{
    PlatBase = 0,              //冷静平台base
    PlatMi,                 //小米
    Plat91,                 //91
    PlatBDY,                //ipp助手
    PlatUC,                 //UC
    PlatWanDouJia,           //豌豆荚
    PlatTbt,                //ios同步推
    PlatKaiYing,         //开英平台
    PlatMax ,
}

/// <summary>
/// ui panel 的真实key
/// </summary>
public enum PopViewEnum 
{
    None = 0,
    Ini_WindowTips,         //弹窗             1
    Login_LoginPop,         //登陆             2
    Login_RegisterPop,      //账户             3  
    Lobby_MallPanel,        //商城             4
    Lobby_SelectLevelPop,   //关卡             5
    Lobby_ArenaPop,         //竞技场           6
    Lobby_BuildingInfoPop,  //建筑             7
    Lobby_EnsureUpgradePop,   //升级            8
    Lobby_SelectHeroPop,    //武将选择         9
    Lobby_WinePanel,        //酒馆             10
    Lobby_KitbagPop,        //背包             11
    Lobby_BarrackPanel,     //练兵             12
    Lobby_CreateBuildingPop,//预建              13
    Lobby_HeroEvolve,       //进化             14
    Lobby_HeroLevelUp,      //升级             15
    Lobby_EquipLevelUp,     //装备升级         16
    Lobby_HeroPop,          //武将界面         17
    Lobby_NewTroopPop,      //布阵界面         18
    Lobby_SkillPop,         //贡系批量界面     19
    Lobby_EnsureFightingPop,//战斗确认界面     20
    Lobby_MailBoxPanel,     //邮箱             21
    Lobby_SellPop,          //装备出售界面     22
    Lobby_Vippanel,         //vip 界面         23
    Lobby_RegisterPanel,    //抽奖界面         24
    Lobby_ChatWindow,       //聊天框界面       25
    Lobby_SellHeroPop,      //武将出售界面     26
    Lobby_HeroCompose,      //武将合成界面     27
    Lobby_LuckyBox,         //运抽界面         28
    Lobby_EnsureSpeedUp,    //加速界面         29
    Fighting_WinOrLose,     //战斗结束界面     30
    Lobby_Plunder,          // 掠夺             31
    Lobby_Ranking,          //武力榜 榜        32
    Lobby_Plot,             // 剧情             33
    Fight_Dialogue,         //战斗对话         34
    Lobby_Setup,            //设置面板 设置    35
    Lobby_Mission,          // 任务界面         36
    Lobby_Invite,           //  签到界面        37
    Lobby_ShowHeroSkill,        //显示技能        38 
    Lobby_RemoveBuilding,       //削除建筑        39
    Lobby_BuyEnsurePanel,       //购买确认界面    40
    Lobby_HeroEvolveSuccess,    //武将进化界面    41
    Lobby_EquipEvolveSuccess,   //获得装备界面    42
    Lobby_GetHero,          //获得武将         43
    Lobby_Store,               //商店            44
    Lobby_CommonBackground,                   //     公共背景

    Lobby_ShowChipPop,      //碎片显示  PopViewEnum.Lobby_ShowChipPop
    Lobby_Promotion,        //推广界面
    Lobby_FirstPayPanel,    // 首冲界面
    Lobby_NoviceLeadPop,    //新手引导界面
    Lobby_BanLvUpPanel,     //50
    Lobby_LvUpPanel,        //升级大弹窗
    Lobby_GemCompose,       //宝石合成界面
    Lobby_SweepResultPanel, //扫荡结果界面
    Ini_ItemInfoPanel,      // Ini_ItemInfoPanel 物品查看弹窗
    Lobby_StarSoulPanel,    //星魂界面
    Lobby_NewSkillChange,   //技能替换界面
    Lobby_NewSkillSelectHero,     //选择武将替换界面
    Lobby_EquipShow,        //装备附魂界面
    LevelUp,//武将升级
    StarCompose,//物品碎片合成
    UseItem,            //使用奖励物品界面 如宝箱界面
    OnlineReward,             //时间定时奖励 在线奖励界面
    GoldPointPanel,         //  金元宝点击界面
    ChipSelectHero,             //碎片使用界面
    ChipUpPanel,            //碎片升级界面 type为ItemTypeEnum.ITEM_TYPE_CHIP
    ChipShowNum,        //碎片对话框 输入要购买数量 
    Illustrations,      //图鉴
    Lobby_ArenaInPanel,   //竞技场过渡动画界面
    Lobby_PlunderInPanel,//掠夺过渡动画界面
    Lobby_GateInPanel,  //关卡点击过度动画界面
    Lobby_GatePanel,    //关卡界面
//--------以后所有的加在最后
}

/// <summary>
/// 通用背景界面的 动画 方式 
/// </summary>
public enum PopViewInOutAnim
{
    None = 0,   //默认为直切不需要动画            
    UpToDown,    //上到下
    DownToUp,  //下到上
    LeftToRight,    //左到右
    RightToLeft,    //右到左
    FadeIn,     //淡入
    FadeOut,    //淡出
    ZoomIn,     //缩放放大 
    ZoomOut,    //缩小
}


public enum ItemTypeEnum
{
    ITEM_TYPE_NORMAL = 1,   //基础
    ITEM_TYPE_CHIP,         //碎片
    ITEM_TYPE_GEM_SCROLL,   //宝石卷轴
    ITEM_TYPE_STAR_SOUL_SCROLL, //星魂卷轴
    ITEM_TYPE_MATERIAL,     //材料
}

/// <summary>
///背包物品使用状态判断
/// </summary>
public enum KitBagUseTypeEnum
{
    KIT_BAG_USE_TYPE_BAS = 0,       //初始预留作用
    KIT_BAG_USE_TYPE_NO =1,         //木有
    KIT_BAG_USE_TYPE_YES,       //有
    KIT_BAG_USE_TYPE_MAX,
}

/// <summary>
///背包 展示界面状态 
/// </summary>
public enum KitBagShowEnum
{
    KIT_BAG_SHOW_ITEM,       // 物品
    KIT_BAG_SHOW_CHIP,       //碎片
    KIT_BAG_SHOW_GEM,       //宝石
    KIT_BAG_SHOW_EQUIP,     //装备
}

public enum LanguageEnum
{
    LanguageEnumBase,   //0
    LanguageEnumChinese,//1
    LanguageEnumTaiwang,//2
    LanguageEnumEnglish,//3
    LanguageEnumMax,    //4
}

public enum NoticeMsgTypeEnum
{
    NOTICE_MSG_BASE = 0,
    NOTICE_MSG_ITEM_BOX = 1,    //宝箱抽到特定物品
    NOTICE_MSG_ARENA_CHANGE = 2,    //排名改变
    NOTICE_MSG_PLUNDER_WANG_REACH = 3,  //威望达到王者
    NOTICE_MSG_PLUNDER_KING_REACH = 4,  //威望达到皇上
    NOTICE_MSG_ARENA_GET_REWARD = 5,    //竞技场前NUM名奖励
    NOTICE_MSG_WINE_BUY_MSG = 6,        //酒馆刷出指定武将
    NOTICE_MSG_HERO_TURN_MSG = 7,       //武将进阶
    NOTICE_MSG_EQUIP_TURN_MSG = 8,      //装备进阶
    NOTICE_MSG_LUCKY_BOX_HERO = 9,      //抽到未招募的武将
    NOTICE_VIP_LV_UP = 10,      //VIP等级提升
    NOTICE_MSG_MAX = 11,
}

/// <summary>
/// msg 消息 id
/// </summary>
public enum Opcodes
{
    PROC_CLIENT_SUCCESS = 0,
    LOGIN = 1,   // id=1  账户登陆
    CREATE_ROLE = 2, // id=2  
    REGISTER_ACCOUNT = 3, // id=3  账户注册
    GET_RECOMMEND_SERVER = 4, // id=4  推荐服务器
    ENTER_GAME = 5, // id=5 进入游戏 
    KEEP_ALIVE = 6, // id=6 保持连接 
    TIME_SYNC = 7, // id=7时间请求同步
    TIME_DATE_LAST = 8, // id=8
    LOGIN_91 = 9, // 
    LOGIN_TBT = 10, // 
    LOGIN_UC = 11, //
    LOGIN_PLAT_BY_TYPE = 12, //
    //----------------------------------
    USER_NEED_CREATE_ROLE = 100, // id=100  user级
    USER_ENTER_LOBBY = 101, // id=101  进入游戏大厅
    USER_CREATE_ROLE = 102, // id=102  创建名称
    USER_GET_RECOMMEND_NICK_NAME = 103, // id=103  取得推荐名称列表
    USER_ATTR_INIT = 104, // id=104  人物属性初始化
    USER_ATTR_CHANGE = 105, // id=105  人物属性改变
    USER_INFO = 106, // id=106  玩家信息
    USER_BEEN_KILL = 107, // id=107  玩家被击杀  reserved
    USER_BASE_INFO = 108, // id=108  user级 基本信息
    USER_CREATE_ROLE_BY_HERO = 109, // id=109  user创建设定
    USER_UP_LV = 110, // id=110  user升级
    USER_BANNERET_LV_UP = 111, // id=111 君主等级提升
    USER_MUSCLE_RECOVER = 112, // id=112  体力恢复
    USER_MUSCLE_BUY = 113, // id=113 购买体力
    USER_PAUSE = 114, // id=114  游戏暂停通知
    USER_PAUSE_BACK = 115, // id=115  暂停后返回
    USER_DEVICE_INFO = 116, // id=116 user 设备信息
    USER_BUG_REPORT = 117,//  bug报告
    //------------------------------------
    HERO_INIT = 200, // id=200  hero级
    HERO_ADD = 201, // id=201
    HERO_UP_LV = 202, // id=202
    HERO_TURN = 203, // id=203 进化
    HERO_DELETE = 204, // id=204
    HERO_SEND = 205, // id=205
    HERO_UP_STAR = 206, //  武将升星
    HERO_UP_STAR_2 = 207, // id=207

    TROOP_INIT = 300, // id=300  布阵 级
    TROOP_CHANGE = 301, // id=301
    TROOP_SEAT_INIT = 302, // id=302
    TROOP_SEAT_CHANGE = 303, // id=303
    TROOP_HERO_CHANGE = 304, // id=304布阵 交换武将位置
    TROOP_CHANGE_EQUIP = 305, // id=305 替换装备

    GATE_INIT = 400, // id=400  关卡级
    GATE_WIN = 401, // id=401
    GATE_START_BATTLE = 402, // id=402
    GATE_SWEEP = 403, // id=403 点击关卡扫荡
    GATE_SWEEP_REWARD_DATA = 404, // id=404 扫荡一次次产生
    GATE_CHANGE = 405, // id=405 关卡次数改变
    GATE_STAR_REWARD = 406, // id=406 点击关卡宝箱领取奖励
    GATE_CHAPTER_INIT = 407, // id=407 服务器发送过来给宝箱界面的显示信息

    FLOOR_INIT = 500, // id=500  建筑 级
    FLOOR_BUILD_UP_LV = 501, // id=501
    FLOOR_CD_INIT = 502, // id=502
    FLOOR_FIHISH_UP_LV = 503, // id=503
    FLOOR_CD_CHANGE = 504, // id=504
    FLOOR_CHANGE = 505, // id=505
    FLOOR_BUILD_CREATE = 506, // id=506
    FLOOR_BUILD_DELETE = 507, // id=507
    FLOOR_MAIN_CITY_GAIN = 508, // id=508
    FLOOR_MAIN_CITY_GAIN_CHANGE = 509, // id=509
    FLOOR_BUILD_GOLD_SPEED = 510, // id=510
    FLOOR_BUILD_GAIN = 511, // id=511
    FLOOR_OPEN = 512, // id=512

    WINE_REFRESH_HERO = 600, // id=600  酒馆级 
    WINE_INIT = 601, // id=601
    WINE_SELECT_HERO = 602, // id=602
    WINE_BUY_HERO = 603, // id=603
    WINE_AUTO_REFRESH_HERO = 604, // id=604
    WINE_OPEN_CARD = 605, // id=605

    ARENA_ENTER = 700, // id=700  武力榜 级
    ARENA_START_BATTLE = 701, // id=701
    ARENA_CD_DATA = 702, // id=702
    ARENA_BATTLE_OVER = 703, // id=703
    ARENA_BUY_ATK_NUM = 704, // id=704
    ARENA_GET_DAILY_REWARD = 705, // id=705
    ARENA_EXCHANGE = 706, // id=706  武力榜兑换
    ARENA_ENTER_BATTLE = 707, // id=707　武力榜挑战菜单
    ARENA_BATTLE_ENEMY = 708, // id=708　武力榜挑战记录
    ARENA_ATK_NUM_RECOVER = 709, // id=709　武力榜次数恢复
    KIT_BAG_INIT = 800, // id=800  背包 级
    KIT_BAG_ITEM_INIT = 801, // id=801　背包物品信息
    KIT_BAG_GEM_INIT = 802, // id=802　背包宝石信息
    KIT_BAG_EQUIP_INIT = 803, // id=803　背包信息装备
    KIT_BAG_ITEM_CHANGE = 804, // id=804　背包物品修改
    KIT_BAG_EQUIP_CHANGE = 805, // id=805　背包装备修改
    KIT_BAG_GEM_CHANGE = 806, // id=806　背包宝石修改
    KIT_BAG_ITEM_DELETE = 807, // id=807　背包物品删除
    KIT_BAG_GEM_DELETE = 808, // id=808　背包宝石删除宝石
    KIT_BAG_SEND = 809, // id=809
    KIT_BAG_EQUIP_DELETE = 810, // id=810　削减背包装备
    KIT_BAG_ITEM_USE = 811, // id=811　背包物品使用
    KIT_BAG_CHIP_USE = 812, // id=812　背包碎片使用
    KIT_BAG_GEM_COMPOSE = 813, // id=813　背包宝石合成

    BATTLE_ENEMY_LIST = 900, // id=900  战斗 级
    BATTLE_ENEMY_TROOP_LIST = 901, // id=901  获取具体敌方troop 
    BATTLE_ENEMY_TROOP_SEAT_LIST = 902, // id=902 获取具体敌方troop对于我方的位置 seat
    BATTLE_ENEMY_HERO_LIST = 903, // id=903 获取具体敌方hero
    BATTLE_ENEMY_EQUIP_LIST = 904, // id=904 获取具体方装备
    BATTLE_ENEYM_RANKER_LIST = 905, // id=905
    BATTLE_ENEMY_INFO = 906, // id=906 战斗中敌人信息
    BATTLE_ENEMY_GEM_LIST = 907, // id=907　敌方信息含有宝石
    BATTLE_REWARD_DATA = 908, // id=908 获取战斗奖励
    BATTLE_CHANGE_AUTO = 909, // id=909　改变战斗是不是自动进行
    BATTLE_CHANGE_SPEED = 910, // id=910　改变战斗的速度
    BATTLE_ENEMY_STAR_SOUL =911,//星魂数据

    SHOP_INIT = 1000, // id=1000  shop级 商城
    SHOP_BUY = 1001, // id=1001
    SHOP_CHANGE = 1002, // id=1002
    SHOP_QUICK_BUY = 1003, // id=1003

    RANKER_INIT = 1100, // id=1100  将领 级
    RANKER_INC_HAND = 1101, // id=1101
    RANKER_CHANGE_AUTO_INC = 1102, // id=1102
    RANKER_BATTLE_COST = 1103, // id=1103
    RANKER_TRAIN = 1104, // id=1104　修炼一次
    RANKER_CHANGE = 1105, // id=1105
    RANKER_RESET_TELENT = 1106,// 重置天赋

    FIELD_MINE_GAIN = 1200, // id=1200  资源采集 级

    EQUIP_UP_LV = 1400, // id=1400  装备强化升级
    EQUIP_TURN = 1401, // id=1401  装备进化
    EQUIP_ADD_GEM = 1402, // id=1402  镶嵌宝石
    EQUIP_REMOVE_GEM = 1403, // id=1403  摘除宝石

    SKILL_CHANGE = 1500, // id=1500  技能替换
    SKILL_CONFIRM = 1501, // id=1501

    SYSTEM_MAIL_INIT = 1600, // id=1600  系统邮件
    SYSTEM_MAIL_OPEN = 1601, 
    SYSTEM_MAIL_GET_REWARD = 1602,

    CHAT_ENTER = 1700, // id=1700  聊天信息
    CHAT_BROADCAST = 1701, // id=1701
    CHAT_SAY = 1702, // id=1702
    CHAT_MSG_ADD_ONE = 1703, // id=1703
    CHAT_EXIT = 1704, // id=1704

    ITEM_BOX_OPEN = 1800, // id=1800  宝箱开启

    PAY_BUY = 2000, // id=2000  充值级
    PAY_INIT = 2001, 
    PAY_CHANGE = 2002, 
    PAY_GET_ORDER_ID = 2003, // 从服务器端获取订单号
    PAY_FINISH_ORDER = 2004, // 订单完成时 客户端通知服务器
    PAY_FIRST_GET_REWARD = 2005, //首冲领取奖励 id=2005

    SIGN_IN_GET_REWARD = 2100, // id=2100  签到领取

    ELITE_INIT = 2200, // id=2200  精英副本级
    ELITE_CHANGE = 2201, // id=2201
    ELITE_ATK_CD = 2202, // id=2202
    ELITE_START_BATTLE = 2203, // id=2203
    ELITE_BATTLE_OVER = 2204, // id=2204
    ELITE_BUY_ATK_NUM = 2205, // id=2205
    ELITE_REWARD_GOODS = 2206, // id=2206

    PLUNDER_ENTER = 2300, // id=2300  掠夺级
    PLUNDER_REWARD_INFO = 2301, // id=2301 掠夺奖励信息
    PLUNDER_BUY_ATK_NUM = 2302, // id=2302 掠夺购买
    PLUNDER_REFRESH_ENEMY = 2303, // id=2303 掠夺刷新对手
    PLUNDER_BATTLE_START = 2304, // id=2304 掠夺开始
    PLUNDER_BATTLE_OVER = 2305, // id=2305 掠夺战斗结果
    PLUNDER_CLEAR_ATK_CD = 2306, // id=2306  掠夺次数cd清除

    GM_COMMAND = 2400, // id=2400  gm 指令
    GM_NEW_CMD = 2401, // id=2401

    SORT_INTO = 2500, // id=2500
    ACTIVITY_OPEN_INFO = 2600, // id=2600  活动级

    ADVANCE_INIT = 2700, // id=2700
    ADVANCE_CHANGE = 2701, // id=2701
    ADVANCE_START_BATTLE = 2702, // id=2702
    ADVACNE_BATTLE_OVER = 2703, // id=2703

    DEVIL_INIT = 2800, // id=2800  魔炼信息 级
    DEVIL_CHANGE = 2801, // id=2801
    DEVIL_START_BATTLE = 2802, // id=2802
    DEVIL_BATTLE_OVER = 2803, // id=2803

    TREASURE_INIT = 2900, // id=2900  寻宝级
    TREASURE_CHANGE = 2901, // id=2901
    TREASURE_REWARD_INIT = 2902, // id=2902
    TREASURE_REWARD_CHANGE = 2903, // id=2903
    TREASURE_SELECT_SLIVER = 2904, // id=2904
    TREASURE_SEARCH = 2905, // id=2905
    TREASURE_EVENT_MSG = 2906, // id=2906
    TREASURE_START_BATTLE = 2907, // id=2907
    TREASURE_BATTLE_OVER = 2908, // id=2908
    TREASURE_GET_REWARD = 2909, // id=2909

    SET_HEAD_IMG = 3000, // id=3000  设置 级
    SET_STUDENT_INIT = 3001,
    SET_STUDENT_CHANGE = 3002, // id=3002
    SET_GET_TEACHER_NAME = 3003, // id=3003
    SET_TEACHER_CONFIRM = 3004, // id=3004
    SET_GET_STUDENT_REWARD = 3005, // id=3005
    SET_STUDENT_DELETE = 3006, // id=3006
    SET_EXCHANGE_CARD_USE_CMD = 3007, // id=3007
    SET_OPEN_CHANGE = 3008, // id=3008

    TASK_MAIN_INIT = 3100, // id=3100  任务信息 级
    TASK_MAIN_CHANGE = 3101, // id=3101
    TASK_MAIN_GET_REWARD = 3102, // id=3102

    TASK_DAILY_INIT = 3200, // id=3200  日常消息 级
    TASK_DAILY_CHANGE = 3201, // id=3201
    TASK_DAILY_GET_REWARD = 3202, // id=3202
    TASK_DAILY_ITEM_USE_INIT = 3203, // id=3203
    TASK_DAILY_ITEM_USE_CHANGE = 3204, // id=3204

    MAIL_INIT = 3300, // id=3300  邮件系统 级
    MAIL_CHANGE = 3301, // id=3301
    MAIL_OPEN = 3302, // id=3302

    SECRET_SHOP_ENTER = 3400, // id=3400  神秘商店级
    SECRET_SHOP_INIT = 3401, // id=3401
    SECRET_SHOP_CHANGE = 3402, // id=3402
    SECRET_SHOP_REFRESH_HAND = 3403, // id=3403
    SECRET_SHOP_BUY = 3404, // id=3404

    GUIDE_INIT = 3500, // id=3500  新手引导  级
    GUIDE_FINISH = 3501, // id=3501
    GUIDE_CLEAR = 3502, // id=3502

    STAR_SOUL_INIT = 3600, // id=3600  星魂信息 级
    STAR_SOUL_COMPOSE = 3601, // id=3601

    PRESTIGE_SHOP_INIT = 3800, // id=3800  威望商店 级
    PRESTIGE_SHOP_CHAGE = 3801, // id=3801
    PRESTIGE_SHOP_BUY = 3802, // id=3802

    ONLINE_REWARD_INIT = 3900, // id=3900  在线奖励
    ONLINE_REWARD_CHANGE = 3901, // id=3901
    ONLINE_REWARD_GET = 3902, // id=3902

    NEW_REWARD_INIT = 4000, // id=4000  大礼包领取
    NEW_REWARD_GET = 4001, // id=4001

    MONTH_CARD_INIT = 4100, // 充值月卡信息 级
    MONTH_CARD_GET_REWARD = 4101, // 充值月卡领奖
    
    GOLD_EXCHANGE_INTI = 4200,              //金钱交易初始化
    GOLD_EXCHANGE_CHANGE = 4201,            //金钱交易添加
    GOLD_EXCHANGE_BUY = 4202,               //金钱交易购买
    GOLD_EXCHANGE_REWARD = 4203,            //金钱交易奖励

    LUCKY_BOX_INIT = 4300,                  //运气宝箱初始化
    LUCKY_BOX_CHANGE = 4301,                //运气宝箱添加
    LUCKY_BOX_GET_REWARD_ONE = 4302,        //运气宝箱1次抽奖发送
    LUCKY_BOX_GET_REWARD_TEN = 4303,        //运气宝箱10次抽奖发送
    LUCKY_BOX_REWARD_DATA =4304,            //运气宝箱收到的消息
    //------------------------------------------------------------
    ILLUSTRACTIONS_INIT = 4400,         //图鉴初始化 
    ILLUSTRACTIONS_CHANGE = 4401,       //图鉴改变

    FEATURE_ENTER_INIT = 4500,          //特性进入初始化
    FEATURE_ENTER_CHANGE = 4501,        //特性进入改变
    FEATURE_ENTER_FINISH = 4502,        //特性进入完成

    PAY_ONE_REWARD_INIT = 5000,   //充值单笔奖励初始化
    PAY_ONE_REWARD_CHANGE = 5001, //充值单笔奖励信息改变
    PAY_ONE_REWARD_GET = 5002,    //充值单笔领取
    PAY_SUM_REWARD_INIT = 6000,    //充值累计奖励初始化
    PAY_SUM_REWARD_CHANGE = 6001,  //充值累计奖励信息改变
    PAY_SUM_GET_REWARD = 6002,     //充值累计领取奖励
}

/// <summary>
/// 功能界面 所 进行的 任务 上下线换 状态
/// </summary>
public enum MissionEnum
{
    Mission,
    OnlineReward,
}
/// <summary>
///充值产品id
/// </summary>
public enum PaymentProIdEnum
{
    PaymentProIdEnumMonthCard = 7,
}

/// <summary>
/// 月卡状态
/// </summary>
public enum MonthCardStatusEnum
{
    MonthCardStatusEnumHasNot = 0,                  //未购买
    MonthCardStatusEnumCanGetReward = 1,            //可购买未领取
    MonthCardStatusEnumHasGetReward = 2,            //可领取已领取

}


/// <summary>
/// 充值状态
/// </summary>
public enum PayFirstStatusEnum
{
    PAY_FIRST_STATUS_NOT_PAY = 0,                 //未充值
    PAY_FIRST_STATUS_HAS_PAY_NOT_REWARD = 1,      //已经充值未领取
    PAY_FIRST_STATUS_HAS_GET_REWARD = 2,          //已经领取
}

/// <summary>
/// 邮件显示界面
/// </summary>
public enum  MailShowTypeEnum
{
    MAIL_SHOW_TYPE_BASE = 0,
    MAIL_SHOW_TYPE_BATTLE = 1,          // 战报界面
    MAIL_SHOW_TYPE_ARENA = 2,           // 武力榜战报界面
    MAIL_SHOW_TYPE_MAX = 3,
}

/// <summary>
/// 邮件类型
/// </summary>
public enum MailTypeEnum
{
    MAIL_TYPE_BASE = 0,
    MAIL_TYPE_ARENA_DEFEND_WIN = 1,     //武力防御成功
    MAIL_TYPE_ARENA_DEFEND_LOSE = 2,    //武力防守失败
    MAIL_TYPE_PLUNDER_DEFEND_WIN = 3,   //掠夺防御成功
    MAIL_TYPE_PLUNDER_DEFEND_LOSE = 4,  //掠夺防御失败
    MAIL_TYPE_MAX = 5,
}


public enum ItemIdEnum
{
    ITEM_ID_WINE_REFRESH_CARD = 403,        // 手动刷新酒馆物品
    ITEM_ID_RECRUIT_CARD = 405,             // 招募令
    ITEM_WAN_Chip = 1999,                   // 碎片
}

public interface PayCallback
{
    /// <summary>
    /// 支付成功
    /// </summary>
    /// <param name="successInfo"></param>
    void OnPaySuccess(string successInfo);

    /// <summary>
    /// 支付失败
    /// </summary>
    /// <param name="failInfo"></param>
    void OnPayFail(string failInfo);
}

/// <summary>
/// 玩家属性类型  UserAttr 只认 1..42
/// </summary>
public enum AttrType
{
    ATTR_LV = 1,                    //等级
    ATTR_EXP = 2,                   //经验
    ATTR_GOLD = 3,                  //元宝
    ATTR_SILVER = 4,                //银两
    ATTR_EXPLOIT = 5,               //战功
    ATTR_EXPLOLT = 5,               //战功 (同 ATTR_EXPLOIT)
    ATTR_FORAGE = 6,                //粮草
    ATTR_MUSCLE = 7,                //体力
    ATTR_MUSCLE_BUY_NUM = 8,        //体力购买次数
    ATTR_VIP_LV = 9,                //vip等级
    ATTR_PAY_GOLD = 10,             //充值元宝
    ATTR_PAY_SUM_GOLD = 11,         //累计充值元宝
    ATTR_HEAD_IMG_ID = 12,          //头像
    ATTR_PRESTIGE = 13,             //威望
    ATTR_PRESTIGE_SCORE = 14,       //威望积分
    ATTR_SCORE = 15,                //积分
    ATTR_MERIT_POINT = 16,          //功勋
    ATTR_CONTRIBUTE_POINT = 17,     //贡献
    ATTR_RANKER_POINT = 18,         //练兵点
    ARRT_IS_AUTO_ADD_RANKER = 19,   //是否自动练兵
    ATTR_ARENA_ATK_NUM = 20,        //竞技场挑战次数
    ATTR_ELITE_ATK_NUM = 21,        //精英挑战次数
    ATTR_PLUNDER_ATK_NUM = 22,      //掠夺次数
    ATTR_PLUNDER_HAS_ATK_NUM = 23,  //已掠夺次数
    ATTR_PLUNDER_ATK_CD = 24,       //掠夺cd
    ATTR_AVOID_WAR_EXPIRE = 25,     //免战到期
    ATTR_SIGN_IN_ID = 26,           //签到id
    ATTR_IS_GET_SIGN_IN_REWARD = 27,//是否领取签到奖励
    ATTR_TEACH_USER_ID = 28,        //师傅id
    ATTR_SPEAK_CARD = 29,           //喇叭
    ATTR_IS_OPEN_FRIEND = 30,       //好友开关 (SET_OPEN_CHANGE 只接受 FRIEND..EQUIP_MSG 之间的开关)
    ATTR_IS_OPEN_MUSIC = 31,        //音乐开关
    ATTR_IS_OPEN_SOUND = 32,        //音效开关
    ATTR_IS_OPEN_SPEAK = 33,        //武将说话开关
    ATTR_IS_OPEN_EQUIP_MSG = 34,    //装备消息开关
    ATTR_DAILY_GATE_WIN_NUM = 35,   //每日关卡胜利次数
    ATTR_DAILY_ELITE_WIN_NUM = 36,
    ATTR_DAILY_ARENA_ATK_NUM = 37,
    ATTR_DAILY_PLUNDER_ATK_NUM = 38,
    ATTR_DAILY_BUILD_LV_UP_NUM = 39,
    ATTR_DAILY_EQUIP_LV_UP_NUM = 40,
    ATTR_DAILY_ITEM_BOX_USE_NUM = 41,
    ATTR_DAILY_ACTIVITY_JOIN_NUM = 42,
}

/// <summary>
/// 错误码  成功的几个名字都为 0
/// </summary>
public enum Errcode
{
    NONE = 0,
    SUCCESS = 0,
    ERR_OK = 0,
    ERR_SUCCEED = 0,
    PROC_CLIENT_SUCCESS = 0,
    ERR_ACTIVITY_NOT_OPEN = 1,          //活动未开启
    ERR_ACTIVIYT_CAN_NOT_ENTER = 2,     //活动不能进入
    ERR_DEVIL_FINISH_ALREADY = 3,       //魔王已完成
    ERR_HERO_ID_NOT_EXIST = 4,          //武将不存在
    ERR_KIT_BAG_EQUIP_NOT_FOUND = 5,    //背包装备不存在
    ERR_KIT_BAG_FULL = 6,               //背包已满
    ERR_PLUNDER_ATK_CD_NOT_REACH = 7,   //掠夺cd未到
    ERR_PLUNDER_ATK_NUM_NOT_ENOUGH = 8, //掠夺次数不足
    ERR_TREASURE_HAS_GET_REWARD = 9,    //宝藏奖励已领取
    ERR_TROOP_EQUIP_REPEAT_IN = 10,     //装备重复
    ERR_TROOP_EQUIP_TYPE_ERR = 11,      //装备类型错误
    ERR_TROOP_EQUIP_TYPE_MATCH = 12,    //装备类型不匹配
    ERR_TROOP_HERO_EMERTY = 13,         //阵位武将为空
    ERR_TROOP_HERO_NAME_REPEAT = 14,    //同名武将
    ERR_TROOP_SEAT_ID_ERR = 15,         //阵位错误
    ERR_USER_91_NOT_REGISTER = 16,      //91账号未注册
    ERR_USER_SLIVER_NOT_ENOUGH = 17,    //银两不足
    ERR_USER_PWD_WRONG = 18,            //密码错误
    ERR_USER_ACCOUNT_EXIST = 19,        //账号已存在
    ERR_PAY_NOT_FINISH = 20,            //充值未完成
    ERR_ID_NOT_EXIST = 21,              //编号不存在
    ERR_USER_NOT_LOGIN = 22,            //未登录
    ERR_ELITE_ATK_NUM_LESS = 2203,      //精英购买次数不足
}

public enum BuildingTipsType
{
    Info,       //信息
    Upgrade,    //升级
    SpeedUp,    //加速
    Collect,    //收获
    Enter,      //进入
    Store,      //仓库
    Email,      //邮件
    Remove,     //拆除
}

/// <summary>
/// 建筑id  矿场 201 稻田 202 (BuildingInfoPop 0xc9 0xca)
/// </summary>
public enum BuildProIdEnum
{
    BUILD_PRO_MAIN_CITY = 101,      //主城
    BUILD_PRO_GOLD_HOUSE = 102,     //金库
    BUILD_PRO_HERO_HOUSE = 103,     //将军府
    BUILD_PRO_FORAGE_HOUSE = 104,   //仓库
    BUILD_PRO_KITBAG = 105,         //背包
    BUILD_PRO_TROOP_HOUSE = 106,    //布阵
    BUILD_PRO_WINE_BAR = 107,       //酒馆
    BUILD_PRO_RANKER = 108,         //练兵
    BUILD_PRO_MINE_FIELD = 201,     //矿场
    BUILD_PRO_RICE_FIELD = 202,     //稻田
}

public enum BuildConditionEnum
{
}

public enum AdditionType
{
    AddAtk = 1,
    AddDefend,
    AddSkillDefend,
    AddNormalAtk,
    AddHitRate,
    AddAvoidRate,
    AddCritRate,
    AddBlockRate,
    AddSkillCritRate,
    AddSkillLinkRate,
    AddturnAtkRate,
    AddOrderSort,
    AddDizzy,
    AddProtect,
}

public enum AddWay
{
    Add,            //加数值
    Proportion,     //加比例
    Other,
}

public enum FightingWith
{
    None,
    NO_FIGHTING,
    Level,          //关卡
    Elite,          //精英
    Arena,          //竞技场
    Plunder,        //掠夺
    Actity,         //活动
    GuideFighting,  //新手引导战斗
}

public enum FightingJumpTo
{
    JumpToLobby,
    JumpToHeroHouse,
    JumpToWineHouse,
    JumpToStarSoul,
}

public enum FightingTimeTypeEnum
{
    HERO_COMEOUT_WAITTIME = 1,
    HERO_MOVETO_TIME,
    HERO_FIGHTING_TIME,
    HERO_MOVE_BACK_TIME,
    SKILL_NAME_SHOW_WAIT_TIME,
    SKILL_BACKGROUND_WAIT_TIME,
    SKILL_SHAKETIME,
    SKILL_LINK_BACKGROUD_COMEOUT_TIME,
    SKILL_LINK_HERO_COMEOUT_TIME,
    SKILL_LINK_LOCK_COMEOUT_TIME,
    SKILL_LINK_SECOUND_COMEOUT_TIME,
    SKILL_SHEN_YONG_TU_JI_DELAY_TIME,
}

public enum FightingValuePowerEnum
{
    FIGHTING_SPEEDONE = 1,
    FIGHTING_SPEEDTWO = 2,
    FIGHTING_SPEEDTHREE = 3,
    FIGHTING_HPMULTIPLE = 4,
}

public enum Camps
{
    Self,
    Enemy,
}

public enum AttackType
{
    GENERALATK,     //普通攻击
    SKILLATK,       //技能攻击
    TURNATK,        //反击
    SKILLTURNATK,   //技能反击
}

public enum HeroPositionState
{
    On,
    Empty,
    Off,
}

public enum FeatureEnterProIdEnum
{
    FeatureEnterProIdEnumGate = 1,
    FeatureEnterProIdEnumGateChapter,
    FeatureEnterProIdEnumEliteGate,
    FeatureEnterProIdEnumEliteChapter,
    FeatureEnterProIdEnumEliteOut,
    FeatureEnterProIdEnumArena,
    FeatureEnterProIdEnumPlunder,
    FeatureEnterProIdEnumActivity,
    FeatureEnterProIdEnumStarSoul,
    FeatureEnterProIdEnumUpStar,
}

/// <summary>
/// 武将品质  RANK_8 为第 8 档
/// </summary>
public enum HeroColorTypeEnum
{
    HERO_COLOR_GRAY = 1,
    HERO_COLOR_GREEN = 2,
    HERO_COLOR_GREEN_1 = 3,
    HERO_COLOR_BLUE = 4,
    HERO_COLOR_BLUE_1 = 5,
    HERO_COLOR_BLUE_2 = 6,
    HERO_COLOR_PURPLE = 7,
    HERO_COLOR_PURPLE_1 = 8,
    HERO_COLOR_PURPLE_2 = 9,
    HERO_COLOR_PURPLE_3 = 10,
    HERO_COLOR_GOLD = 11,
    HERO_COLOR_RANK_8 = 8,
}

public enum CommonColorTypeEnum
{
    OOMMON_COLOR_GRAY = 1,
    COMMON_COLOR_GREEN = 2,
    COMMON_COLOR_BLUE = 3,
    COMMON_COLOR_PURPLE = 4,
    COMMON_COLOR_GOLD = 5,
}

public enum GemColorType
{
    GEM_COLOR_TYPE_GREEN = 1,
    GEM_COLOR_TYPE_BLUE,
    GEM_COLOR_TYPE_PURPLE,
    GEM_COLOR_TYPE_GOLD,
}

public enum GemTypeEnum
{
    GEM_TYPE_TIAN_YOU = 1,      //天佑
}

public enum GemEffectTypeEnum
{
    GEM_EFFECT_ADD_HP = 1,
    GEM_EFFECT_ADD_ATK,
    GEM_EFFECT_ADD_DEFEND,
    GEM_EFFECT_ADD_LEADER,
    GEM_EFFECT_ADD_ATKSORT,
    GEM_EFFECT_ADD_HITRATE,
    GEM_EFFECT_ADD_AVOID,
    GEM_EFFECT_ADD_CRITRATE,
    GEM_EFFECT_ADD_BLOCKRATE,
    GEM_EFFECT_ADD_SKILLCRITRATE,
    GEM_EFFECT_ADD_SKILLLINKRATE,
    GEM_EFFECT_ADD_HITLINKRATE,
    GEM_EFFECT_ADD_TURNATKRATE,
    GEM_EFFECT_ADD_MINHURT,
    GEM_EFFECT_ADD_REVIVE,
    GEM_EFFCET_SUCK_BLOOD,
    GEM_EFFECT_IMMUNITYBADEFFECT,
}

public enum GemEquationType
{
}

public enum EquipType
{
    EQUIP_TYPE_WEAPON = 1,  //武器
    EQUIP_TYPE_DEFEND = 2,  //防具
    EQUIP_TYPE_HP = 3,      //坐骑
    EQUIP_TYPE_RANKER = 4,  //兵书
}

public enum HeroDataType
{
    HERO_DATA_TYPE_USER,
    HERO_DATA_TYPE_GATE,
}

/// <summary>
/// 战斗音效  值即 AudioPro 的声音编号  兵种攻击与 AtkSound 的弓 步 骑同号
/// </summary>
public enum AudioClipEnum
{
    AUDIO_BASE = 0,
    GONG_G = 4000,
    GONG_GBAOJI = 4001,
    QI_G = 4002,
    QI_GBAOJI = 4003,
    NV_DEATH = 4004,
    NAN_DEATH = 4005,
    BU_G = 4006,
    BU_GBAOJI = 4007,
    AUDIO_ENERGYFULL = 4008,
    AUDIO_BOW_N_ATK = GONG_G,
    AUDIO_BOW_S_ATK = GONG_GBAOJI,
    AUDIO_GUN_N_ATK = BU_G,
    AUDIO_GUN_SS_ATK = BU_GBAOJI,
    AUDIO_PIKE_N_ATK = QI_G,
    AUDIO_PIKE_S_ATK = QI_GBAOJI,
}

/// <summary>
/// 引导id  0 表示没有引导或引导结束
/// </summary>
public enum GuildeProIdEnum
{
    GUIDE_PRO_ID_BASE = 0,
    NONE = 0,
    NULL = 0,
}

public enum GuideTypeEnum
{
}

public enum GuideSendTypeEnum
{
    GUIDE_SEND_TYPE_LOBBY = 1,
    GUIDE_SEND_TYPE_BATTLE = 2,
    GIODE_SEND_TYPE_TRIGGER = 3,
}

public enum GuideTriggerIdEnum
{
}

public enum GuideTriggerTypeEnum
{
}

public enum CountryTypeEnum
{
    COUNTRY_NONE = 0,
    COUNTRY_TYPE_WEI = 1,
    COUNTRY_TYPE_SHU = 2,
    COUNTRY_TYPE_WU = 3,
    COUNTRY_TYPE_QUN = 4,
}

public enum EnsureBattleTypeEnum
{
    ENSURE_BATTLE_TYPE_GATE,
    ENSURE_BATTLE_TYPE_ELITE,
    ENSURE_BATTLE_TYPE_ARENA,
    ENSURE_BATTLE_TYPE_ADVANCE,
    ENSURE_BATTLE_TYPE_DEMON,
    ENSURE_BATTLE_TYPE_OTHER,
}

public enum ActivityTypeEnum
{
    ACTIVITY_TYPE_ADVANCE = 1,  //进阶
    ACTIVITY_TYPE_DEVIL = 2,    //魔王
    ACTIVITY_TYPE_TREASURE = 3, //宝藏
}

public enum ChannelTypeEnum
{
    CHANNEL_TYPE_BASE = 0,
    CHANNEL_TYPE_ALL = 1,
    CHANNEL_TYPE_WORLD = 2,
    CHANNEL_TYPE_COUNTRY = 3,
    CHANNEL_TYPE_SYSTEM = 4,
    CHANNEL_TYPE_GM = 5,
}

public enum ChatMsgTypeEnum
{
    CHAT_MSG_TYPE_NOTICE = 1,
    CHAT_MSG_TYPE_GM_SAY = 2,
}

public enum BuyManangerTypeEnum
{
    BuyManangerTypeEnumShop,
    BuyManangerTypeEnumPrestige,
}

public enum BuyType
{
    UNIT_BUY = 2,   //按单位购买 (GlobalModule tBuyType == 2)
}

public enum OpenState
{
    CLOSE = 0,
    OPEN = 1,
}

public enum GameObjType
{
}

public enum GateChapterStarInfoStatusEnum
{
    CAN_GET_REWARD = 1,
    HAS_GET_REWARD = 2,
}

public enum ColorEnum
{
    ColorEnum_None = 0,
}

public enum EliteTypeEnum
{
}

public interface ICard
{
    int GetId();
    string GetName();
    string GetImg();
    string GetDesc();
    int GetNum();
    TableType GetTableType();
    CommonColorTypePro GetCommonColor();
}

public interface ISendCard
{
    int GetPrice(int num);
}

public delegate void FightingEventHandler();

public delegate void BuildingEventHandler();

public interface IInitData
{
    void Init(params object[] obj);
}
