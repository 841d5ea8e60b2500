/*
 * Persistent global component that survives scene loads, polls the game socket every frame, sends
 * keep-alives, and drives scene changes, server connection, reconnection, platform SDK start-up
 * and the quit prompt. It also builds the shared tip popups and runs the resource checks used
 * before spending. When a player lacks an attribute or item, a check computes a quick-buy quantity
 * and price into shared fields and offers a purchase, and the confirm handlers reuse those fields
 * to send SHOP_QUICK_BUY. A callback stored by the checking overloads runs once when the server
 * answers SHOP_QUICK_BUY, so the calling screen can refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;

//全局模块
public class GlobalModule : MonoBehaviour
{

    private AsyncOperation mAsyncOperation;

    /// <summary>
    /// Fight context set before a battle; ResetFightingInfo returns most of these fields to their
    /// defaults.
    /// </summary>
    public int currentGate = 0;

    public int currentChpater = 0;

    public FightingWith playerFightingWith = FightingWith.None;

    public string fightingTargetUserNickName;

    public int fightingTargetUserId = 0;

    public int fightingTargetUserRanking = 0;

    public FightingJumpTo fightingJumpTo = FightingJumpTo.JumpToLobby;

    public bool isTestLevel = false;

    RuntimePlatform platform;

    /// <summary>
    /// 当前语言类型
    /// </summary>
    public LanguageEnum languageEnum = LanguageEnum.LanguageEnumChinese;
    /// <summary>
    /// 平台管理器
    /// </summary>
    public PlatDataManager mPlatDataManager = new PlatDataManager();

    /// <summary>
    /// 语言控制
    /// </summary>
    public LanguageControlManager mLanguageControlManager = new LanguageControlManager();

	/// <summary>
	/// Quick-buy state shared between an IsRequestEnough check and the BuyGoodsUseGold or
	/// BuyGoodsUseSilver confirm handlers. Each check overwrites it, so a confirm acts on the most
	/// recent check.
	/// </summary>
	int goodNeedGold = 0;
	QuickBuyPro quickBuyPro = null;
	private int buyNum = 0;
	/// <summary>
	/// Set by the three-argument check overloads; run once and cleared when SHOP_QUICK_BUY arrives
	/// in OnReceive.
	/// </summary>
	System.Action quicklyBuySuccess = null;

    #region 公有成员
    private static volatile GlobalModule mInstance = null;
    /// <summary>
    /// 全局管理
    /// </summary>
    public static GlobalModule Instance
    {
        // Looks up the scene object named GlobalModule on first access and caches its component.
        // OnDisable clears the cache, so the next access searches again.
        get
        {
            if (mInstance == null)
            {
                GameObject global = GameObject.Find("GlobalModule");
                mInstance = global.GetComponent<GlobalModule>();
            }
            return GlobalModule.mInstance;
        }
    }

    public string currentScene;
    public string lastScene;

    /// <summary>
    /// Outside the LoadData scene, records the target in currentScene and starts LoadLevelFunc.
    /// Inside LoadData, it hands the name to LoadingManger instead, and does nothing when that
    /// manager is absent. Either way it clears isWaitingQuit so Escape works again in the new
    /// scene.
    /// </summary>
    public void LoadLevel(string _LevelName)
    {
        Debuger.Log("LoadLevel _LevelName = " + _LevelName);
        isWaitingQuit = false;

        if (currentScene != "LoadData")
        {
            currentScene = _LevelName;
            StartCoroutine(LoadLevelFunc(_LevelName));
        }
        else
        {
            if (LoadingManger.Instance != null)
            {
                currentScene = _LevelName;
                LoadingManger.Instance.Load(_LevelName);
            }
        }
    }

    /// <summary>
    /// Closes both loading overlays, then asynchronously loads the intermediate Loading scene
    /// rather than the named one. It logs the elapsed milliseconds once that finishes; the
    /// requested name is kept only in currentScene.
    /// </summary>
    IEnumerator LoadLevelFunc(string _LevelName)
    {
        double time = TimeManager.GetEpochMill();
        CloseSceneLoading();
        CloseLoading();
        AsyncOperation async = Application.LoadLevelAsync("Loading");
        yield return async;
        Debuger.Log("Loading complete cost " + (TimeManager.GetEpochMill() - time) + " mill sec");
    }

    private void ResetInstance(string _LevelName)
    {
        quicklyBuySuccess = null;

        if (_LevelName == "Fighting")
        {
            if (LobbyManager.Instance != null)
                LobbyManager.Instance.StopAllCoroutines();
            LobbyManager.Instance = null;
            LoginManager.Instance = null;
        }
        else
            if (_LevelName == "Lobby")
            {
                Application.targetFrameRate = 30;
                FightingManager.Instance = null;
                ShowNumberManager.instance = null;
                EffectManager.instance = null;
                LoginManager.Instance = null;
            }
    }

    /// <summary>
    /// Connect LoginServer
    /// </summary>
    public bool ConnectLoginServer()
    {

        if (UnitySocket.IsConnect())
        {
            Instance.CloseSocket();
        }

        if (UnitySocket.SocketConnection(Singleton<ServerConfig>.Instance.LoginServerIp, Singleton<ServerConfig>.Instance.LoginServerPort))
        {
            Debuger.Log("connect loginServer success ip = " + Singleton<ServerConfig>.Instance.LoginServerIp + " port = " + Singleton<ServerConfig>.Instance.LoginServerPort);
        }
        else
        {
            ShowTextTips("您的网络不畅通，到有网络的地方吧");
            Debuger.LogError("connect loginServer err ip = " + Singleton<ServerConfig>.Instance.LoginServerIp + " port = " + Singleton<ServerConfig>.Instance.LoginServerPort);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Connect sceneServer
    /// </summary>
    public bool ConnectSecneSvr()
    {
        if (UnitySocket.IsConnect())
        {
            Instance.CloseSocket();
        }
        if (UnitySocket.SocketConnection(PlayerPrefs.GetString("lastServerIpAddr"),
            PlayerPrefs.GetInt("lastServerPort")))
        {
            Debuger.Log("connect scenesvr success ip = " + PlayerPrefs.GetString("lastServerIpAddr") + " port = " + PlayerPrefs.GetInt("lastServerPort"));
        }
        else
        {

            ShowTextTips("您的网络不畅通，到有网络的地方吧");
            Debuger.LogError(" ENTER_GAME connect scenesvr err ip = " + PlayerPrefs.GetString("lastServerIpAddr") + " port = " + PlayerPrefs.GetInt("lastServerPort"));
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reconnects to the server that matches the player's stage. Once isEnterLobby is set it uses
    /// the scene server and, if that connects, re-sends USER_ENTER_LOBBY with the saved Account;
    /// before that it only reconnects to the login server.
    /// </summary>
    public bool RepeatConnect()
    {
        if (Instance.isEnterLobby)
        {
            bool connect = ConnectSecneSvr();
            if (connect)
                Singleton<SendPacket>.Instance.USER_ENTER_LOBBY(PlayerPrefs.GetString("Account"));
            return connect;
        }
        else
        {
            return ConnectLoginServer();
        }
    }

    /// <summary>
    /// Void wrapper so RepeatConnect can be passed to ShowTips as a System.Action.
    /// </summary>
    public void RepeatConnectVoid()
    {
        RepeatConnect();
    }

    public void RepeatConnectShow()
    {
        // Confirm tries to reconnect; cancel quits the application.
        Instance.ShowTips("您已与服务器断开连接,是否重连？", RepeatConnectVoid, Application.Quit);
    }

    bool isFirstInit = true;
    /// <summary>
    /// The first pause callback is ignored through isFirstInit. On pause, it sends USER_PAUSE when
    /// in the lobby and connected. On resume, it refreshes the screen layout and calls
    /// SdkConector.NdPause when IsIos91 holds. It then reconnects if the socket dropped, or
    /// otherwise sends USER_PAUSE_BACK while in the lobby.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (isFirstInit)
        {
            isFirstInit = !isFirstInit;
            return;
        }
        if (pauseStatus)
        {
            if (isEnterLobby && UnitySocket.IsConnect())
                Singleton<SendPacket>.Instance.USER_PAUSE();
        }
        else
        {
            UICamera.onScreenResize();
            if (mPlatDataManager.IsIos91())
            {
                SdkConector.NdPause();
            }

            if (!UnitySocket.IsConnect())
            {
                RepeatConnect();
            }
            else if (isEnterLobby && UnitySocket.IsConnect())
            {
                Singleton<SendPacket>.Instance.USER_PAUSE_BACK();
            }
        }
    }
    /// <summary>
    /// Runs before Start: sets up language control and keeps this object across scene loads, so
    /// socket polling and keep-alives continue through scene changes. It also keeps the app running
    /// while unfocused and enables logging only when mIsTest is set.
    /// </summary>
    private void Awake()
    {
        mLanguageControlManager.InitLanagerControl();
        DontDestroyOnLoad(this.gameObject);
        Application.runInBackground = true;
        Debuger.EnableLog = Singleton<ServerConfig>.Instance.mIsTest;
    }

    // Use this for initialization
    void Start()
    {
        platform = Application.platform;
        isTestLevel = false;
        Application.targetFrameRate = 30;
        Debuger.Log("Init globalModule a");
        StartCoroutine(KeepAlive());
        if (mPlatDataManager.IsIos91())
        {
            Debuger.Log("globalmodule start isIos91 before Bonjour.init()");
            SdkConector.NdInit();
            Debuger.Log("globalmodule start isIos91 after Bonjour.init()");
        }
        else
            if (mPlatDataManager.IsTbt())
            {
                Debuger.Log("isTbt");
                TbtSdkAPI.TBInit();
            }
            else if (mPlatDataManager.IsBDY())
            {
                Debuger.Log("isTbt");
            }
            else if (mPlatDataManager.IsUC())
            {
                Debuger.Log("UC INIT");
                UCGameSdk.Init();
            }
            else
            {
                Debuger.Log("Init globalModule");
                LoadErrCodeCor();
            }
    }

    public void LoadErrCodeCor()
    {
        Singleton<UserDataManager>.Instance.downLoadDataManager.LoadErrcodeLocal();
        LoadLevel("Login");
    }

    /// <summary>
    /// Leaves fightingTargetUserId, fightingTargetUserRanking and isTestLevel unchanged.
    /// </summary>
    public void ResetFightingInfo()
    {
        currentGate = 0;
        currentChpater = 0;
        fightingTargetUserNickName = string.Empty;
        playerFightingWith = FightingWith.None;
        fightingJumpTo = FightingJumpTo.JumpToLobby;
    }

    /// <summary>
    /// Every 120 seconds, sends KEEP_ALIVE while a client socket object exists. It checks only that
    /// the socket is non-null, not that it is connected.
    /// </summary>
    IEnumerator KeepAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(120);
            if (UnitySocket.clientSocket != null)
            {
                Singleton<SendPacket>.Instance.KEEP_ALIVE();
            }
        }
    }

    /// <summary>
    /// Socket data is pulled once per frame here. Escape opens the platform's exit flow or the
    /// in-game quit prompt, and isWaitingQuit blocks a second prompt while one is open.
    /// </summary>
    void Update()
    {
        UnitySocket.Receive();
        if (Input.GetKeyDown(KeyCode.Escape) && !isWaitingQuit)
        {
            if (mPlatDataManager.IsIos91())
            {
                SdkConector.NdExit();
            }
            else if (mPlatDataManager.IsUC())
            {
                UCGameSdk.exitSDK();
            }
            else if (mPlatDataManager.IsLengJing())
            {
                Singleton<XMGameProxy>.Instance.Exit();
            }
            else
            {
                ShowQuit();
            }
        }
    }

    /// <summary>
    /// Set while the quit prompt is open; cleared by either of its buttons and by LoadLevel.
    /// </summary>
    public bool isWaitingQuit = false;

    /// <summary>
    /// Marks that the player has reached the lobby stage. It switches reconnects to the scene
    /// server and gates the pause messages.
    /// </summary>
    public bool isEnterLobby = false;

    /// <summary>
    /// The flag is set after the popup is created, and both buttons clear it.
    /// </summary>
    public void ShowQuit()
    {
        ShowTips("您确定要退出吗？", EnsureQuitGame, QuitQuitGame);
        isWaitingQuit = true;
    }

    private void EnsureQuitGame()
    {
        Application.Quit();
        isWaitingQuit = false;
    }

    private void QuitQuitGame()
    {
        isWaitingQuit = false;
    }
    /// <summary>
    /// 关闭socket
    /// </summary>
    public void CloseSocket()
    {

        if (UnitySocket.clientSocket != null)
        {
            UnitySocket.clientSocket.Close();
            UnitySocket.clientSocket = null;
        }
        else
        {
            Debuger.LogError("want close socket but close is null");
        }
    }
    void OnApplicationQuit()
    {
        if (UnitySocket.clientSocket != null)
        {
            CloseSocket();
        }


    }


    /// <summary>
    /// Showing the full-scene loader also hides the small loading indicator. These loading wrappers
    /// do nothing when PopViewManager has no instance.
    /// </summary>
    public void ShowSceneLoading()
    {
        if (PopViewManager.Instance != null)
        {
            PopViewManager.Instance.ShowSceneLoading();
            CloseLoading();
        }
    }
    public void CloseSceneLoading()
    {
        if (PopViewManager.Instance != null)
        {
            PopViewManager.Instance.CloseSceneLoading();
        }
    }

    public void ShowLoading()
    {
        if (PopViewManager.Instance != null)
        {
            PopViewManager.Instance.ShowLoading();
        }
    }
    public void CloseLoading()
    {
        if (PopViewManager.Instance != null)
        {
            PopViewManager.Instance.CloseLoading();
        }
    }
    #region tips
    /// <summary>
    /// 显示简单的提示 （OK）
    /// </summary>
    /// <param name="tipsInfo">提示信息</param>
    public void ShowTips(string tipsInfo)
    {
        // Each ShowTips overload creates a new Ini/WindowTips popup through PopViewManager and
        // passes its arguments to the matching TipsManager.Init.
        TipsManager tipsManager = PopViewManager.CreateSecondPopPanel("Ini/WindowTips").GetComponent<TipsManager>();
        tipsManager.Init(tipsInfo);
    }

    public void ShowTips(string tipsInfo, Color color)
    {
        TipsManager tipsManager = PopViewManager.CreateSecondPopPanel("Ini/WindowTips").GetComponent<TipsManager>();
        tipsManager.Init(tipsInfo, color);
    }

    /// <summary>
    /// 显示自定义提示 （OK）
    /// </summary>
    /// <param name="tipsInfo">提示信息</param>
    /// <param name="tipsEnsure">确认动作</param>
    public void ShowTips(string tipsInfo, System.Action tipsEnsure)
    {
        TipsManager tipsManager = PopViewManager.CreateSecondPopPanel("Ini/WindowTips").GetComponent<TipsManager>();
        tipsManager.Init(tipsInfo, tipsEnsure);
    }

    public void ShowTips(string tipsInfo, System.Action tipsEnsure, System.Action tipsQuit)
    {
        TipsManager tipsManager = PopViewManager.CreateSecondPopPanel("Ini/WindowTips").GetComponent<TipsManager>();
        tipsManager.Init(tipsInfo, tipsEnsure, tipsQuit);
    }

    /// <summary>
    /// The confirm handler receives paramList as its argument.
    /// </summary>
    public void ShowTips(string tipsInfo, System.Action<ArrayList> tipsEnsureWithParam, ArrayList paramList)
    {
        TipsManager tipsManager = PopViewManager.CreateSecondPopPanel("Ini/WindowTips").GetComponent<TipsManager>();
        tipsManager.Init(tipsInfo, tipsEnsureWithParam, paramList);
    }

    public void ShowTips(string tipsInfo, string buttonName, System.Action tipsEnsure)
    {
        TipsManager tipsManager = PopViewManager.CreateSecondPopPanel("Ini/WindowTips").GetComponent<TipsManager>();
        tipsManager.Init(tipsInfo, buttonName, tipsEnsure);
    }

    void Quit(GameObject sender)
    {
        Application.Quit();
    }

    public void ShowTextTips(string tipsInfo, Color color)
    {
        PopViewManager.Instance.ShowTextTips(tipsInfo, color);
    }

    public void ShowTextTips(string tipsInfo)
    {
        // Defaults the text color to white.
        ShowTextTips(tipsInfo, Color.white);
    }
    #endregion


    void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so a disabled module stops handling packets;
        // OnDisable also drops the cached instance.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
        mInstance = null;
    }


    void OnReceive(Opcodes protocolID)
    {
        // SHOP_QUICK_BUY runs the pending refresh callback at most once, then clears it. The
        // level-up and rank-up opcodes open their popups.
        switch (protocolID)
        {
            case Opcodes.SHOP_QUICK_BUY:
                if (quicklyBuySuccess != null)
                {
                    quicklyBuySuccess();
                }
                quicklyBuySuccess = null;
                break;
            case Opcodes.USER_UP_LV:
                PopViewManager.CreateSecondPopPanel("Lobby/LvUpPanel");
                break;
            case Opcodes.USER_BANNERET_LV_UP:
                PopViewManager.CreateSecondPopPanel("Lobby/BanLvUpPanel");
                Debuger.LogError("爵位升级");
                break;
        }
    }

    /// <summary>
    /// Same check as the two-argument overload, but it keeps refresh when the attribute is short,
    /// so refresh runs after a successful quick buy. When the attribute is enough, it clears any
    /// stale callback.
    /// </summary>
    public bool IsRequestEnough(AttrType attrType, int num, System.Action refresh)
    {
        bool enough = IsRequestEnough(attrType, num);
        if (enough)
        {
            quicklyBuySuccess = null;
        }
        else
        {
            quicklyBuySuccess = refresh;
        }

        return enough;
    }


    /// <summary>
    /// Returns true with no popup when the player already has num, when there is no quick-buy row,
    /// or when the type is not forage, silver or exploit. Otherwise it fills quickBuyPro,
    /// goodNeedGold and buyNum, shows an offer, and returns false.
    /// </summary>
    public bool IsRequestEnough(AttrType attrType, int num)
    {
        int selfAttr = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(attrType);
        if (selfAttr >= num)
        {
            return true;
        }

        quickBuyPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mQuickBuyProList.Find(o => o.tTableType == TableType.TABLE_TYPE_ATTR && o.tGoodsId == (int)attrType);
        goodNeedGold = 0;
        if (quickBuyPro == null)
        {
            return true;
        }

		// Buy type 2 prices by units: the shortfall divided by tUnitNum, plus one, times
		// tUnitPrice. A shortfall of 250 with tUnitNum 100 gives (2 + 1) * tUnitPrice. Other types
		// use shortfall times the shop price, or 0 when there is no shop row.
		if(quickBuyPro.tBuyType == 2)
		{
			goodNeedGold = ((num - selfAttr) / quickBuyPro.tUnitNum + 1) * quickBuyPro.tUnitPrice;
		}
        else{
			goodNeedGold = quickBuyPro.mShopPro != null ? (num - selfAttr) * quickBuyPro.mShopPro.tPrice : 0;
		}

		string enoughTemp = "{0}不足 ,是否使用{1}？";
		// Rounds the shortfall up to whole units: 250 over 100 gives 2 with remainder 50, so
		// buyNum becomes 3.
		buyNum = (num - selfAttr) / quickBuyPro.tUnitNum;
		if ((num - selfAttr) % quickBuyPro.tUnitNum > 0)
		{
			buyNum++;
		}
        switch (attrType)
        {
            case AttrType.ATTR_FORAGE:
                // Forage shows a plain tip with no purchase action.
                ShowTips(string.Format(enoughTemp, "粮草", "呵呵"));
                break;
            case AttrType.ATTR_SILVER:
                // Here confirm opens the GoldPointPanel for this attribute instead of sending
                // SHOP_QUICK_BUY.
                ShowTips(string.Format(enoughTemp, "银两", "点金手"),
                    () =>
                    {
                        ShowGoldPoint(attrType);
                    }
                    );
                break;
            case AttrType.ATTR_EXPLOLT:
                ShowTips(string.Format(enoughTemp, "战功", "点战功"),
                    () =>
                    {
                        ShowGoldPoint(attrType);
                    }
                    );
                break;
            default:
                return true;
        }

        return false;
    }

    void ShowGoldPoint(AttrType attr)
    {
        GameObject go = PopViewManager.CreateSecondPopPanel("Lobby/GoldPointPanel");
        GoldPointManager gManager = go.GetComponent<GoldPointManager>();
        gManager.Init(attr);
    }

    /// <summary>
    /// 资源管理大于上限
    /// </summary>
    /// <returns></returns>
    public bool IsRewardMoreThanStorage(AttrType attrType, int getNum, Action callBack)
    {
        string exceedTemp = "{0}将满,超出{1}部分将丢弃，是否继续？";
        string fullTap = "{0}已满,无法领奖！";

        int num = 0;
        int curNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(attrType);

        switch (attrType)
        {
            case AttrType.ATTR_SILVER:
                num = int.MaxValue;
                if (num < (getNum + curNum))
                {
                    if (num <= curNum)
                    {
                        ShowTips(string.Format(fullTap, "金库"));
                        return true;
                    }
                    else
                    {
                        ShowTips(string.Format(exceedTemp,
                            "金库", (getNum + curNum - num)), callBack);
                        return true;
                    }
                }
                break;
            case AttrType.ATTR_EXPLOLT:
                num = int.MaxValue;
                if (num < (getNum + curNum))
                {
                    if (num <= curNum)
                    {
                        ShowTips(string.Format(fullTap, "战功"));
                        return true;
                    }
                    else
                    {
                        ShowTips(string.Format(exceedTemp, "战功", (getNum + curNum - num)), callBack);
                        return true;
                    }
                }
                break;
        }

        return false;
    }


    /// <summary>
    /// Reads the quickBuyPro and buyNum left by the latest check, so it must follow one. For silver
    /// and exploit, it compares capacity from GetGoldHouseVolume or GetForageHouseVolume, at the
    /// level stored at entry 504 or 505 of mFloorDataList, against the current amount plus buyNum *
    /// tUnitNum. For example, capacity 10000, holding 9500 and 2 units of 300 gives 10100, so it
    /// shows a tip and returns true. Other goods return false.
    /// </summary>
    private bool IsNeedMoreThanStorage()
    {
		//需要的资源大于储量上限，请升级仓库后重试
		string needMoreThanStorage = "您所需的{0}已超过{1}的储量上线，请先升级{1}！";
       
		int num = 0;
        switch ((AttrType)quickBuyPro.tGoodsId)
        {
            case AttrType.ATTR_SILVER:
				int lv = Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorDataList[504].tLv;
				num = BuildingInfoPop.GetGoldHouseVolume(lv);
				if(num < buyNum * quickBuyPro.tUnitNum + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER))
				{
                    ShowTips(string.Format(needMoreThanStorage, "银两", "金库"));
					return true;
				}
                break;
            case AttrType.ATTR_EXPLOLT:
				int lv2 = Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorDataList[505].tLv;
				num = BuildingInfoPop.GetForageHouseVolume(lv2);
				
				if(num < buyNum * quickBuyPro.tUnitNum + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT))
				{
                    ShowTips(string.Format(needMoreThanStorage, "战功", "仓库"));
					return true;
				}
                break;
        }

		return false;
	}



    #region 判断物品是否足够

    /// <summary>
    /// Keeps refresh only when the item is short, so a successful quick buy can rerun the caller;
    /// otherwise it clears the callback.
    /// </summary>
    public bool IsRequestEnough(ICard good, int num, System.Action refresh)
    {
        bool enough = IsRequestEnough(good, num);
        if (!enough)
        {
            quicklyBuySuccess = refresh;
        }
        else
        {
            quicklyBuySuccess = null;
        }
        return enough;
    }

    /// <summary>
    /// Looks up the quick-buy row first; with no row, the item counts as enough. Attribute goods go
    /// to the attribute overload, which repeats the lookup. Equipment, gems and normal items read
    /// their count from the kit bag, treating a missing entry as zero. Any other table type counts
    /// as enough.
    /// </summary>
    public bool IsRequestEnough(ICard good, int num)
    {
        quickBuyPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mQuickBuyProList.Find(o => o.tTableType == good.GetTableType() && o.tGoodsId == good.GetId());
        if (quickBuyPro == null)
        {
            quicklyBuySuccess = null;
            return true;
        }
        ICard card = null;
        int selfNum = 0;
        switch (good.GetTableType())
        {
            case TableType.TABLE_TYPE_ATTR:
                return IsRequestEnough((AttrType)good.GetId(), num);
            case TableType.TABLE_TYPE_EQUIP:
                if (Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList.ContainsKey(good.GetId()))
                {
                    card = Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[good.GetId()];
                }
                break;
            case TableType.TABLE_TYPE_GEM:
                if (Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList.ContainsKey(good.GetId()))
                {
                    card = Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList[good.GetId()];
                }
                break;
            case TableType.TABLE_TYPE_NORMA_ITEM:
                if (Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList.ContainsKey(good.GetId()))
                {
                    card = Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList[good.GetId()];
                }
                break;
            default:
                return true;
        }
        if (card != null)
        {
            selfNum = card.GetNum();
        }

        if (num <= selfNum)
        {
            return true;
        }
        string enoughTemp = string.Empty;
        System.Action action = null;
        if (quickBuyPro.tBuyType == 2)
        {
            // Rounds the shortfall up to whole units by adding tUnitNum - 1 before dividing.
            // Needing 7, having 2, with unit 3, gives (5 + 2) / 3 = 2 units priced at 2 *
            // tUnitPrice, and the tip offers 6 items.
            goodNeedGold = ((num - selfNum + quickBuyPro.tUnitNum - 1) / quickBuyPro.tUnitNum) * quickBuyPro.tUnitPrice;

            buyNum = (num - selfNum) / quickBuyPro.tUnitNum;
            if ((num - selfNum) % quickBuyPro.tUnitNum > 0)
            {
                buyNum ++;
            }
            enoughTemp = "{0}不足 ,是否花费 {1} 元宝购买 {2}个{0}？";

            action = BuyGoodsUseGold;

            ShowTips(string.Format(enoughTemp, good.GetName(), goodNeedGold, buyNum * quickBuyPro.tUnitNum), action);
        }
        else
        {
            // Other buy types buy exactly the shortfall at the shop price. The shop's price type
            // picks gold or silver for both the tip text and the confirm handler.
            buyNum = num - selfNum;
            goodNeedGold = quickBuyPro.mShopPro != null ? (num - selfNum) * quickBuyPro.mShopPro.tPrice : 0;
            if (quickBuyPro.mShopPro != null && quickBuyPro.mShopPro.tPriceType == PriceType.PRICE_TYPE_GOLD)
            {
                enoughTemp = "{0}不足 ,是否花费 {1} 元宝购买 {2}个{0}？";
                action = BuyGoodsUseGold;
            }
            else
                if (quickBuyPro.mShopPro != null && quickBuyPro.mShopPro.tPriceType == PriceType.PRICE_TYPE_SLIVER)
                {
                    enoughTemp = "{0}不足 ,是否花费 {1} 银币购买 {2}个{0}？";

                    action = BuyGoodsUseSilver;
                }

           ShowTips(string.Format(enoughTemp, good.GetName(), goodNeedGold, num - selfNum), action);
        }
        return false;
    }

    /// <summary>
    /// Confirm handler: it stops when the purchase would overflow storage. It then checks gold,
    /// where IsGoldEnough offers a recharge if short, before sending SHOP_QUICK_BUY with the row id
    /// and buyNum.
    /// </summary>
    private void BuyGoodsUseGold()
    {
		bool enoughStorage = IsNeedMoreThanStorage();

		if( enoughStorage == false)
		{
			if(IsGoldEnough(goodNeedGold))
			{
				Singleton<SendPacket>.Instance.SHOP_QUICK_BUY(quickBuyPro.tId, buyNum);
			}
		}

    }

    /// <summary>
    /// Silver variant, in which goodNeedGold holds the silver price. When silver suffices, the
    /// check returns before touching quickBuyPro or buyNum, so the send still uses the item's row.
    /// When silver is short, the check may open a silver quick-buy offer instead.
    /// </summary>
    private void BuyGoodsUseSilver()
    {
        bool enoughStorage = IsNeedMoreThanStorage();

		if( enoughStorage == false)
		{
			if (IsRequestEnough( AttrType.ATTR_SILVER, goodNeedGold))
			{
				Singleton<SendPacket>.Instance.SHOP_QUICK_BUY(quickBuyPro.tId, buyNum);
			}
		}
    }

    #endregion

    /// <summary>
    /// Keeps refresh only when gold is short. Unlike the other wrappers, it leaves any earlier
    /// callback in place when gold is enough.
    /// </summary>
    public bool IsGoldEnough(int num, System.Action refresh)
    {
        bool enough = IsGoldEnough(num);
        if (!enough)
        {
            quicklyBuySuccess = refresh;
        }
        return enough;
    }


    /// <summary>
    /// When gold is short, shows the required and current amounts, offers GotoVip, and returns
    /// false.
    /// </summary>
    public bool IsGoldEnough(int num)
    {
        int selfAttr = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD);

        if (selfAttr >= num)
        {
            return true;
        }
        else
        {
            ShowTips("需要元宝 " + num + ",当前元宝 " + selfAttr + ",是否去充值？", GotoVip);
        }

        return false;
    }

    /// <summary>
    /// Clears every popup before opening the VIP panel and hiding the lobby menu scroll view.
    /// </summary>
    void GotoVip()
    {
        PopViewManager.Instance.CloseAllPop();
        PopViewManager.CreatePopPanel("Lobby/VipPanel");
        LobbyManager.Instance.HideMenuScrollView(null);
    }
}
#endregion
