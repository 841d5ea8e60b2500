/*
 * Drives the login scene. Start connects to the login server, wires the button clicks, and then
 * either logs in automatically, through a platform SDK or with the credentials saved in
 * PlayerPrefs, or opens the login popup. The chosen server is kept in serverIp, serverPort and
 * serverId: ServerListManager writes them when a server is picked, and LoginCallBack reloads them
 * from PlayerPrefs. StartGame needs a table URL in the recommended-server data before it shows the
 * progress bar and loads the LoadData level.
 */
using UnityEngine;
using PathologicalGames;

public class LoginManager : MonoBehaviour
{

    public GameObject serverListPop;
    public GameObject Account;
    public GameObject serverListBtn;
    public GameObject enterGameBtn;
    public RoleSelectionManager roleSelectionManager;
    public UILabel accountLabel;
    public UILabel serverNameLabel;

    public UIProgressBar processBar;

    public string serverIp;
    public int serverPort;

    public int serverId;

    public static LoginManager Instance = null;

    void Awake()
    {
        // Set in Awake, before any Start runs, so popups and ServerListManager can reach the live
        // manager; if more than one exists, the last one to wake wins.
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        Debuger.Log("Start Init");
        // Cleared here and set to true only in StartGame.
        GlobalModule.Instance.isEnterLobby = false;
        // If the connection fails, Start returns before any button is wired, so the scene has no
        // click handlers.
        if (!GlobalModule.Instance.ConnectLoginServer())
        {
            return;
        }
        // The bar stays hidden until StartGame begins loading.
        processBar.gameObject.SetActive(false);
        UIEventListener.Get(serverListBtn).onClick = OnShowServerListPop;
        UIEventListener.Get(enterGameBtn).onClick = StartGame;
        UIEventListener.Get(Account).onClick = OnShowLoginPop;
        // The account button is hidden whenever a platform SDK handles accounts, so it appears
        // only in the no-platform case.
        if (!GlobalModule.Instance.mPlatDataManager.IsNoPlat())
        {
            Account.gameObject.SetActive(false);
        }

        // A saved Account key means an earlier login. The stored password is sent straight to the
        // server only when no platform matches, and the saved server address is restored in every
        // case.
        if (PlayerPrefs.HasKey("Account"))
        {
            string account = PlayerPrefs.GetString("Account");
            string pwd = PlayerPrefs.GetString("pwd");
            string tIpStr = PlayerPrefs.GetString("lastServerIpAddr");
            int tPort = PlayerPrefs.GetInt("lastServerPort");
            string tServerName = PlayerPrefs.GetString("serverName");
            // The platform checks run in a fixed order, and only the first one that matches calls
            // its LoginXxx method.
            if (GlobalModule.Instance.mPlatDataManager.IsIos91())
            {
                Debuger.Log("LoginManager start method, login 91 ");
                GlobalModule.Instance.mPlatDataManager.Login91();
            }
            else if (GlobalModule.Instance.mPlatDataManager.IsTbt())
            {
                Debuger.Log("LoginManager start method, login tbt ");
                GlobalModule.Instance.mPlatDataManager.LoginTbt();
            }
            else if (GlobalModule.Instance.mPlatDataManager.IsUC())
            {
                GlobalModule.Instance.mPlatDataManager.LoginUC();
            }
            else if (GlobalModule.Instance.mPlatDataManager.IsMi())
            {
                GlobalModule.Instance.mPlatDataManager.LoginMi();
            }
            else if (GlobalModule.Instance.mPlatDataManager.IsLengJing())
            {
                GlobalModule.Instance.mPlatDataManager.LoginLengJing();
            }
            else if (GlobalModule.Instance.mPlatDataManager.IsKaiying())
            {
                GlobalModule.Instance.mPlatDataManager.LoginKaiYing();

            }
            else
            {
                Singleton<SendPacket>.Instance.LOGIN(account, pwd);
            }
            accountLabel.text = account;
            serverIp = tIpStr;
            serverPort = tPort;
            // HasKey is checked again because GetString returns a default for a missing key; with
            // no saved name, the label shows a placeholder.
            if (PlayerPrefs.HasKey("serverName"))
            {
                serverNameLabel.text = tServerName;
            }
            else
            {
                serverNameLabel.text = "（空）";
            }
        }
        else
        {
            // With no saved account, the same platform order applies, but the fallback opens the
            // login popup instead of sending credentials.
            if (GlobalModule.Instance.mPlatDataManager.IsIos91())
            {
                GlobalModule.Instance.mPlatDataManager.Login91();
            }
            else if (GlobalModule.Instance.mPlatDataManager.IsTbt())
            {
                GlobalModule.Instance.mPlatDataManager.LoginTbt();
            }
            else if (GlobalModule.Instance.mPlatDataManager.IsUC())
            {
                GlobalModule.Instance.mPlatDataManager.LoginUC();
            }
            else if (GlobalModule.Instance.mPlatDataManager.IsMi())
            {
                GlobalModule.Instance.mPlatDataManager.LoginMi();
            }
            else if (GlobalModule.Instance.mPlatDataManager.IsLengJing())
            {
                GlobalModule.Instance.mPlatDataManager.LoginLengJing();
            }
            else if (GlobalModule.Instance.mPlatDataManager.IsKaiying())
            {
                GlobalModule.Instance.mPlatDataManager.LoginKaiYing();
            }
            else
            {
                PopViewManager.CreatePopPanel("Login/LoginPop");
            }
        }
    }
    /// <summary>
    /// Called while loading; ForceUpdate redraws the bar at once instead of waiting for its next
    /// update.
    /// </summary>
    public void UpdateProcessBar(float value)
    {
        processBar.value = value;
        processBar.ForceUpdate();
    }



    void OnEnable()
    {
        // The handler is added only while enabled, and OnDisable removes it, so a disabled or
        // destroyed manager receives no packet events.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// 处理收到的消息
    /// </summary>
    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {


        }
    }

    /// <summary>
    /// When the server reports that error code, this runs the Login91 flow again; every other code
    /// is ignored.
    /// </summary>
    void OnErr(Errcode errCode)
    {
        switch (errCode)
        {
            case Errcode.ERR_USER_91_NOT_REGISTER:
                {
                    GlobalModule.Instance.mPlatDataManager.Login91();
                    break;
                }
        }
    }

    /// <summary>
    /// 弹出服务器列表对话框
    /// </summary>
    void OnShowServerListPop(GameObject sender)
    {
        string path = Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl;
        // An empty table URL means no recommended-server data is loaded yet, so the request is
        // refused and a tip asks the user to log in first.
        if (string.IsNullOrEmpty(path))
        {
            Debuger.LogError("table path err");
            GlobalModule.Instance.ShowTextTips("请先登录！");
            return;
        }
        GlobalModule.Instance.ShowLoading();
        // The request carries the account name shown on screen; GetServerListCallBack is the
        // public entry that opens the list popup.
        Singleton<SendPacket>.Instance.GET_RECOMMEND_SERVER(accountLabel.text);
    }

    void OnClosePop(GameObject sender)
    {
        sender.transform.parent.gameObject.SetActive(false);
    }

    public void StartGame(GameObject sender)
    {
        // Platform users must already be logged into their SDK; if not, the click does nothing.
        if (GlobalModule.Instance.mPlatDataManager.IsIos91() &&
            !SdkConector.IsLogined())
        {
            return;
        }
        if (GlobalModule.Instance.mPlatDataManager.IsUC() &&
            !UCConfig.logined)
        {
            return;
        }
        // Without a table URL, the server's stop description is shown instead of loading.
        if (string.IsNullOrEmpty(Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl))
        {
            GlobalModule.Instance.ShowTextTips(Singleton<UserDataManager>.Instance.recommendServerManager.tStopDesc);
            return;
        }

        string urlPath = Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl;
        if (string.IsNullOrEmpty(urlPath))
        {
            Debuger.LogError("table path err");
            GlobalModule.Instance.ShowTextTips(Singleton<UserDataManager>.Instance.recommendServerManager.tStopDesc);
            return;
        }
        // The flag and a zeroed bar are set before LoadLevel, so loading starts visibly from zero.
        GlobalModule.Instance.isEnterLobby = true;
        processBar.gameObject.SetActive(true);
        processBar.value = 0;
        processBar.ForceUpdate();
        GlobalModule.Instance.LoadLevel("LoadData");

    }
    /// <summary>
    /// 弹出账号登陆对话框
    /// </summary>
    void OnShowLoginPop(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Login/LoginPop");
    }

    void ShowTips(string info)
    {
        GlobalModule.Instance.ShowTips(info);
    }

    public void ResetInstance()
    {
        Debuger.LogError("Reset Login Instance");
    }

    public void LoginCallBack()
    {
        // Re-reads the account and server from PlayerPrefs, so those keys must be written before
        // this is called.
        accountLabel.text = PlayerPrefs.GetString("Account");
        this.serverIp = PlayerPrefs.GetString("lastServerIpAddr");
        this.serverPort = PlayerPrefs.GetInt("lastServerPort");
        this.serverId = PlayerPrefs.GetInt("serverId");
        GlobalModule.Instance.CloseLoading();

        // Closes whichever of the login or register popups is open; FindChild matches direct
        // children of PopViewManager by name.
        Transform tLoginTrans = PopViewManager.Instance.transform.FindChild("LoginPop");
        if (tLoginTrans != null)
        {
            PopViewManager.ClosePopPanel(tLoginTrans.gameObject);
        }

        tLoginTrans = PopViewManager.Instance.transform.FindChild("RegisterPop");
        if (tLoginTrans != null)
        {
            PopViewManager.ClosePopPanel(tLoginTrans.gameObject);
        }
    }
    public void GetServerListCallBack()
    {
        // The popup is activated first because GetComponentInChildren skips inactive objects by
        // default.
        serverListPop.SetActive(true);
        serverListPop.transform.GetComponentInChildren<ServerListManager>().Init();
    }
}
