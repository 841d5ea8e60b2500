/*
 * Opens and closes pop-up panels as children of one shared manager object and runs the loading
 * overlays. Pop-ups are loaded by path from Resources under "PopView/", parented under Instance,
 * listed in allPopViewList and may get a PopViewAnimManager for in and out animations.
 * CreatePopPanel and ClosePopPanel also adjust the open count. When a close leaves the list empty,
 * the lobby menu is shown again, after a delay if an out animation plays. The small loading
 * spinner rotates on a coroutine and, after 25 seconds, asks whether to reconnect.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class PopViewManager : MonoBehaviour {
    public UIPanel loadingPanel;
    public UIPanel smallLoadingPanel;
    /// <summary>
    /// Nothing in this class reads or writes this field.
    /// </summary>
    static int cacheCount = 0;
    /// <summary>
    /// Open pop-up counter: CreatePopPanel adds one, ClosePopPanel removes one but never goes below
    /// zero, and CloseAllPop resets it. The CreateSecondPopPanel and CloseSecondPopPanel paths
    /// leave it alone.
    /// </summary>
    public static int count;
    public TextTipsManager textTipsManager;
    public UIPanel scenePanel;
    static PopViewManager mPopViewParent;
    private float startLoadingTime;
    UIPanel mPanel;
    /// <summary>
    /// Pop-ups created through CreateSecondPopPanel, including every CreatePopPanel path;
    /// CreateChildPopPanel does not add to it. An empty list after a close is the cue to show the
    /// lobby menu.
    /// </summary>
    public static List<GameObject> allPopViewList = new List<GameObject>();
    public UIPanel panel
    {
        get
        {
            // Looks up the UIPanel on first use and caches it for later reads.
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    public static PopViewManager Instance
    {
        // Set in Awake and OnEnable and cleared in OnDisable; the static create and close helpers
        // rely on it being set.
        get { return PopViewManager.mPopViewParent; }
    }

    void OnEnable() { mPopViewParent = this; }

    void OnDisable()
    {
        mPopViewParent = null;
    }

    void Awake()
    {
        mPopViewParent = this;
    }

    void Start()
    {
        count = 0;
    }

    public static GameObject CreatePopPanel(PopViewEnum path, PopViewInOutAnim popViewInAnim, PopViewInOutAnim popViewOutAnim, float duration)
    {
        return CreatePopPanel(GetPopViewName(path), popViewInAnim, popViewOutAnim, duration);
    }

    public static GameObject CreatePopPanel(string path, PopViewInOutAnim popViewInAnim, PopViewInOutAnim popViewOutAnim, float duration)
    {
        GameObject popView = CreatePopPanel(path);
        // The animation component is added right after the panel is created, and Init receives the
        // chosen in and out animations and their duration.
        PopViewAnimManager animProcess = popView.AddComponent<PopViewAnimManager>();
        animProcess.Init(popViewInAnim, popViewOutAnim, duration);
        return popView;
    }

    public static GameObject CreatePopPanel(string path)
    {
        // In the scene named "Lobby", a count that is zero or below is reset to zero before this
        // panel is counted.
        if (GlobalModule.Instance.currentScene == "Lobby" && count <= 0)
        {
            count = 0;
        }
        GameObject popView = CreateSecondPopPanel(path);
        
        count++;
        return popView;
    }

    public static void ClosePopPanel(GameObject obj, bool immediately)
    {
        // Lowers the count before closing and floors it at zero, so extra closes cannot push it
        // negative.
        count--;
        if (count < 0) count = 0;
        CloseSecondPopPanel(obj, immediately); 
    }

    public static void ClosePopPanel(GameObject obj)
    {
        ClosePopPanel(obj, false);
    }

    //关闭界面，并显示菜单
    public static void CloseSecondPopPanel(GameObject obj)
    {
        CloseSecondPopPanel(obj, false);
    }

    public static void CloseSecondPopPanel(GameObject obj, bool immediately)
    {
        // Removing the panel first means the Count checks below see only the pop-ups that remain.
        if(allPopViewList.Contains(obj))
        {
            allPopViewList.Remove(obj);
        }
        PopViewAnimManager animProcess = obj.GetComponent<PopViewAnimManager>();
        if (animProcess != null)
        {
            // With an animation component, the component's PlayOut handles the exit, and the menu
            // is shown after 0.3 seconds unless the out animation is None. Without one, the menu
            // is shown at once and the object is destroyed.
            animProcess.PlayOut(true);
            if(allPopViewList.Count <= 0 && LobbyManager.Instance != null)
                LobbyManager.Instance.ShowMenuScrollView(animProcess.outAnim == PopViewInOutAnim.None ? 0 : 0.3f);
        }else
        {
            if (allPopViewList.Count <= 0 && LobbyManager.Instance != null)
                LobbyManager.Instance.ShowMenuScrollView(0);
            Destroy(obj);
        }
    }

    public static GameObject CreateSecondPopPanel(string path, PopViewInOutAnim inAnim, PopViewInOutAnim outAnim, float duration)
    {
        GameObject popView = CreateSecondPopPanel(path);
        PopViewAnimManager animProcess = popView.AddComponent<PopViewAnimManager>();
        animProcess.Init(inAnim, outAnim, duration);
        return popView;
    }

    public static GameObject CreateSecondPopPanel(PopViewEnum path, PopViewInOutAnim inAnim, PopViewInOutAnim outAnim, float duration)
    {
        return CreateSecondPopPanel(GetPopViewName(path), inAnim, outAnim, duration);
    }

    public static GameObject CreateSecondPopPanel(string path)
    {
        // The object is named after the last path segment, e.g. "Lobby/MallPanel" gives
        // "MallPanel". CloseSecondPop and CloseAllPop find and filter pop-ups by that name.
        string[] c = path.Split(new char[1] { '/' });
        string name = c[c.Length - 1];

        GameObject prefab = Resources.Load("PopView/" + path, typeof(GameObject)) as GameObject;
        GameObject child = Instantiate(prefab) as GameObject;
        allPopViewList.Add(child);
        // Parenting under Instance and resetting scale and position makes the prefab lay out
        // relative to the manager.
        child.transform.parent = PopViewManager.Instance.transform;
        child.transform.localScale = Vector3.one;
        child.transform.localPosition = Vector3.zero;
        child.name = name;
        return child;
    }

    public static GameObject CreateChildPopPanel(string path,Transform parent)
    {
        string[] c = path.Split(new char[] { '/' });
        string name = c[c.Length - 1];

        GameObject prefab = Resources.Load("PopView/" + path, typeof(GameObject)) as GameObject;
        GameObject child = Instantiate(prefab) as GameObject;
        // Goes under the given parent and is neither listed nor counted, so closing it does not
        // affect menu display or the count.
        child.transform.parent = parent;
        child.transform.localScale = Vector3.one;
        child.transform.localPosition = Vector3.zero;
        child.name = name;
        return child;
    }

    public void ShowTextTips(string info)
    {
        textTipsManager.ShowTextTips(info);
    }

    public void ShowTextTips(string info,Color color)
    {
        textTipsManager.ShowTextTips(info,color);
    }

    public void ShowLoading()
    {
        smallLoadingPanel.gameObject.SetActive(true);
        startLoadingTime = Time.time;
        // Placing the panel at the next unused depth draws it above every panel present;
        // CloseLoading later puts the depth back to 0.
        smallLoadingPanel.depth = UIPanel.nextUnusedDepth;
        // Records the start time that the coroutine's 25 second timeout is measured from.
        StartCoroutine(UpdateSmallLoading());
    }

	public void ShowSceneLoading()
	{
		loadingPanel.gameObject.SetActive(true);
	}

    public void CloseLoading()
    {
        smallLoadingPanel.gameObject.SetActive(false);
        smallLoadingPanel.depth = 0;
    }

	public void CloseSceneLoading()
	{
		loadingPanel.gameObject.SetActive(false);
    }

    public static void CloseSecondPop(string name)
    {
        // FindChild looks only at direct children, matched by the name set at creation.
        Transform popTransform = Instance.transform.FindChild(name);
        if (popTransform != null)
		{
			CloseSecondPopPanel(popTransform.gameObject);
        }
    }

	//关闭所有界面
	public void CloseAllPop()
	{
        PopViewManager.count = 0;
        // Indexing stays valid while closing because Unity's Destroy takes effect at the end of
        // the frame. The loading, tips and novice panels are kept, the common background is only
        // hidden, and every other child goes through ClosePopPanel.
        for (int i= 0; i < transform.childCount; i++)
        {
            GameObject popObj = transform.GetChild(i).gameObject;
            if (popObj.name != "TextTipsPanel" 
                && popObj.name != "LoadingPanel" 
                && popObj.name != "SmallLoadingPanel" 
                && popObj.name != "NoviceLeadPop")
            {
                if (popObj.name == "CommonBackground")
                    popObj.gameObject.SetActive(false);
                else
                    ClosePopPanel(popObj);
            }
        }

        // Clears the global waiting-to-quit flag after everything is closed.
        GlobalModule.Instance.isWaitingQuit = false;
	}

    IEnumerator UpdateSmallLoading()
    {
        // Every 0.15 seconds while the panel is active, it turns a further 30 degrees clockwise
        // about z. Past 25 seconds it shows the reconnect prompt and closes the panel, which ends
        // the loop on the next check.
        while (NGUITools.GetActive(smallLoadingPanel))
        {
            smallLoadingPanel.transform.Rotate(new Vector3(0, 0, -30));
            if (Time.time - startLoadingTime > 25)
            {
                GlobalModule.Instance.ShowTips("您已与服务器断开连接,是否重连？", RepeatConnect, Application.Quit);
                CloseLoading();
            }
            yield return new WaitForSeconds(0.15f);
        }
    }

    void Update()
    {
		
	}

    void RepeatConnect()
    {
        // When the reconnect attempt returns false, the same prompt is shown again with this
        // method as its retry choice, so the player can keep retrying or quit.
        if (!GlobalModule.Instance.RepeatConnect())
        {
            GlobalModule.Instance.ShowTips("您已与服务器断开连接,是否重连？", RepeatConnect, Application.Quit);
        }
    }

    static string GetPopViewName(PopViewEnum popViewName)
    {
        // Maps each enum value to its prefab path under "PopView/" in Resources. Any value without
        // a case logs an error and returns string.Empty.
        switch (popViewName)
        {
            case PopViewEnum.ChipSelectHero: return "Lobby/ChipSelectpanel";
            case PopViewEnum.ChipShowNum: return "Lobby/ChipNum";
            case PopViewEnum.ChipUpPanel: return "Lobby/ChipUpPanel";
            case PopViewEnum.Fight_Dialogue: return "Fighting/LeadTalkPop";
            case PopViewEnum.Fighting_WinOrLose: return "Fighting/WinOfLosePanel";
            case PopViewEnum.GoldPointPanel: return "Lobby/GoldPointPanel";
            case PopViewEnum.Ini_ItemInfoPanel: return "Ini/ItemInfoPanel";
            case PopViewEnum.Ini_WindowTips: return "Ini/WindowTips";
            case PopViewEnum.LevelUp: return "Lobby/LevelUpPanel";
            case PopViewEnum.Lobby_ArenaPop: return "Lobby/ArenaPop";
            case PopViewEnum.Lobby_BanLvUpPanel: return "Lobby/BanLvUpPanel";
            case PopViewEnum.Lobby_BarrackPanel: return "Lobby/BarrackPanel";
            case PopViewEnum.Lobby_BuildingInfoPop: return "Lobby/BuildingInfoPop";
            case PopViewEnum.Lobby_BuyEnsurePanel: return "Lobby/BuyEnsurePanel";
            case PopViewEnum.Lobby_ChatWindow: return "Lobby/ChatWindowPanel";
            case PopViewEnum.Lobby_CommonBackground: return "Lobby/CommonBackground";
            case PopViewEnum.Lobby_CreateBuildingPop: return "Lobby/CreateBuildingPop";
            case PopViewEnum.Lobby_EnsureFightingPop: return "Lobby/EnsureFightingPop";
            case PopViewEnum.Lobby_EnsureSpeedUp: return "Lobby/EnsureSpeedUpPop";
            case PopViewEnum.Lobby_EnsureUpgradePop: return "Lobby/EnsureUpgradePop";
            case PopViewEnum.Lobby_EquipEvolveSuccess: return "Lobby/EquipEvolveSuccess";
            case PopViewEnum.Lobby_EquipLevelUp: return "Lobby/EquipLevelUp";
            case PopViewEnum.Lobby_EquipShow: return "Lobby/EquipShow";
            case PopViewEnum.Lobby_FirstPayPanel: return "Lobby/RechargePanel";
            case PopViewEnum.Lobby_GemCompose: return "Lobby/GemCompose";
            case PopViewEnum.Lobby_GetHero: return "Lobby/GetHeroPop";
            case PopViewEnum.Lobby_HeroCompose: return "Lobby/NewHeroCompose";
            case PopViewEnum.Lobby_HeroEvolve: return "Lobby/HeroEvolve";
            case PopViewEnum.Lobby_HeroEvolveSuccess: return "Lobby/HeroEvolveSuccess";
            case PopViewEnum.Lobby_HeroLevelUp: return "Lobby/HeroLevelUp";
            case PopViewEnum.Lobby_HeroPop: return "Lobby/HeroPop";
            case PopViewEnum.Lobby_Invite: return "Lobby/InvitePanel";
            case PopViewEnum.Lobby_KitbagPop: return "Lobby/KitbagPop";
            case PopViewEnum.Lobby_LuckyBox: return "Lobby/LuckyBoxPanel";
            case PopViewEnum.Lobby_LvUpPanel: return "Lobby/LvUpPanel";
            case PopViewEnum.Lobby_MailBoxPanel: return "Lobby/MailBoxPanel";
            case PopViewEnum.Lobby_MallPanel: return "Lobby/MallPanel";
            case PopViewEnum.Lobby_Mission: return "Lobby/MissionPanel";
            case PopViewEnum.Lobby_NewSkillChange: return "Lobby/NewSkillChange";
            case PopViewEnum.Lobby_NewSkillSelectHero: return "Lobby/NewSkillSelectHero";
            case PopViewEnum.Lobby_NewTroopPop: return "Lobby/NineTroopPop";
            case PopViewEnum.Lobby_NoviceLeadPop: return "Lobby/NoviceLeadPop";
            case PopViewEnum.Lobby_Plot: return "Lobby/PlotPanel";
            case PopViewEnum.Lobby_Plunder: return "Lobby/PlunderPop";
            case PopViewEnum.Lobby_Promotion: return "Lobby/PromotionPop";
            case PopViewEnum.Lobby_Ranking: return "Lobby/RankingPanel";
            case PopViewEnum.Lobby_RegisterPanel: return "Lobby/RegisterPanel";
            case PopViewEnum.Lobby_RemoveBuilding: return "Lobby/RemoveBuildingPop";
            case PopViewEnum.Lobby_SelectHeroPop: return "Lobby/SelectHeroPop";
            case PopViewEnum.Lobby_SelectLevelPop: return "Lobby/SelectLevelPop";
            case PopViewEnum.Lobby_SellHeroPop: return "Lobby/SellHeroPop";
            case PopViewEnum.Lobby_SellPop: return "Lobby/SellPop";
            case PopViewEnum.Lobby_Setup: return "Lobby/SetupPanel";
            case PopViewEnum.Lobby_ShowChipPop: return "Lobby/ShowChipPop";
            case PopViewEnum.Lobby_ShowHeroSkill: return "Lobby/ShowHeroSkill";
            case PopViewEnum.Lobby_SkillPop: return "Lobby/HeroSkill";
            case PopViewEnum.Lobby_StarSoulPanel: return "Lobby/StarSoulPanel";
            case PopViewEnum.Lobby_Store: return "Lobby/StorePanel";
            case PopViewEnum.Lobby_SweepResultPanel: return "Lobby/SweepResultPanel";
            case PopViewEnum.Lobby_Vippanel: return "Lobby/VipPanel";
            case PopViewEnum.Lobby_WinePanel: return "Lobby/WinePanel";
            case PopViewEnum.Login_LoginPop: return "Login/LoginPop";
            case PopViewEnum.Login_RegisterPop: return "Login/RegisterPop";
            case PopViewEnum.OnlineReward: return "Lobby/OnLineRewardPanel";
            case PopViewEnum.StarCompose: return "Lobby/StarComposeSuccess";
            case PopViewEnum.UseItem: return "Lobby/UsePop";
			case PopViewEnum.Illustrations: return "Lobby/Illustrations";
			case PopViewEnum.Lobby_ArenaInPanel: return "Lobby/ArenaInPanel";
			case PopViewEnum.Lobby_PlunderInPanel: return "Lobby/PlunderInPanel";
			case PopViewEnum.Lobby_GateInPanel: return "Lobby/GateInPanel";
			case PopViewEnum.Lobby_GatePanel: return "Lobby/GatePanel";           
            default:
                Debuger.LogError("PopViewPath not define" + popViewName);
                return string.Empty;
        }
    }

}
