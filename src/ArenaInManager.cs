/*
 * Drives the arena lobby screen: a menu with challenge, ranking and shop buttons, a label showing
 * remaining attempts with a recovery countdown, and the child pop panels opened from that menu.
 * The challenge and ranking buttons both send an ARENA_ENTER request, and OnReceive opens the
 * challenge list or the ranking list when the reply arrives, chosen by the isWaitInRanker flag set
 * before sending. currentShow records which panel is on screen; IsNeedShow both tests and updates
 * it, so every open goes through it and closing a panel brings the menu back through ShowMenu.
 * Replies to buys and recovery rerun the countdown through RefreshBaseInfo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArenaInManager : MonoBehaviour
{
    public GameObject arenaBtn;
    public GameObject rankingBtn;
    public GameObject buyCountBtn;
    public GameObject backBtn;
    public GameObject shopBtn;
    public UIAtlas commonAtlas;
    public TweenPosition downTween;
    public GameObject centerPanel;
    public UILabel timeLabel;

    /// <summary>
    /// The panel currently on screen; IsNeedShow compares against it and Close picks its exit
    /// animation from it.
    /// </summary>
    private GameObject currentShow;
    private ArenaManager arenaManager;
    private ArenaRankingManager arenaRankingManager;
    private NewHonorManager newHonorManger;
    private HeroShowManger heroShowManager;
    /// <summary>
    /// Must be set before the ARENA_BATTLE_ENEMY reply arrives; ShowHeroDetail returns at once
    /// while it is null.
    /// </summary>
    public ArenaHero waitShowArenaHero;
    public ArenaShowData waitShowArenaShowData;

    /// <summary>
    /// Points at this component only while it is enabled; OnDisable clears it.
    /// </summary>
    public static ArenaInManager Instance;
    /// <summary>
    /// Set by the ranking button so the shared ARENA_ENTER reply opens the ranking list instead of
    /// the challenge list; cleared once used.
    /// </summary>
    bool isWaitInRanker;
    // Use this for initialization
    void Start ()	{
        // The challenge, ranking and shop buttons share EnterFunc, which tells them apart by
        // GameObject name.
        UIEventListener.Get(arenaBtn).onClick += EnterFunc;
        UIEventListener.Get(rankingBtn).onClick += EnterFunc;
        UIEventListener.Get(shopBtn).onClick += EnterFunc;
        UIEventListener.Get(buyCountBtn).onClick += AddFightingCount;
        UIEventListener.Get(backBtn).onClick += Close;
        RefreshBaseInfo();
        // The menu is the parent of the ranking button; recording it here lets IsNeedShow skip
        // replaying its entry animation.
        currentShow = rankingBtn.transform.parent.gameObject;
        // After a battle the menu is skipped and ARENA_ENTER is requested with isWaitInRanker
        // false, so the reply reopens the challenge list directly. The flag is cleared so later
        // visits start at the menu.
        if (ArenaManager.isReturnFromFighting) {
            HideMenu();
            ArenaManager.isReturnFromFighting = false;
            Singleton<SendPacket>.Instance.ARENA_ENTER();
        }
        downTween.PlayForward();
        PopViewAnimManager.PlayIn(centerPanel, PopViewInOutAnim.UpToDown, 0.5f);
        // Asks the server to restore an attempt when the cooldown has already run out but the
        // count is still below the configured initial maximum.
        int cdCount = Singleton<UserDataManager>.Instance.mArenaDataManager.GetAtkCdCoundDown();
        if(cdCount<=0&& Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM) < Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_INIT_ATK_NUM))
        {
            Singleton<SendPacket>.Instance.ARENA_ATK_NUM_RECOVER();
        }      
    }

	void EnterFunc(GameObject sender)	{
        // The switch matches the button object names, so renaming those objects in the scene
        // silently sends clicks to the default case.
        switch (sender.name) {
            case "ChallengeBtn":
                Singleton<SendPacket>.Instance.ARENA_ENTER();
                break;
            case "RankingBtn":
                // Same request as the challenge button; only the flag decides which panel
                // OnReceive opens.
                Singleton<SendPacket>.Instance.ARENA_ENTER();
                isWaitInRanker = true;
                break;
            case "ShopBtn":
                // Either list panel may not have been created yet, so each fade-out is guarded.
                if (arenaManager != null) {
                    PopViewAnimManager.PlayOut(arenaManager.gameObject, PopViewInOutAnim.FadeOut, 0.1f);
                }
                if (arenaRankingManager != null) {
                    PopViewAnimManager.PlayOut(arenaRankingManager.gameObject, PopViewInOutAnim.FadeOut, 0.1f);
                }
                EnterShop();
                newHonorManger.Change();
                break;
            default:
                break;
        }
        // Runs for every sender, including names that reach the default case.
        HideMenu();
    }

    /// <summary>
    /// Each run shows "current/max"; while a cooldown is pending and attempts are below the maximum
    /// it adds the remaining time formatted with the HH:mm:ss pattern, waits one second and starts
    /// a fresh copy of itself by name. Example: 3 attempts of 5 with 125 seconds left shows "3/5"
    /// followed by the formatted time and the fixed suffix; at 0 seconds or 5 of 5 it shows "3/5"
    /// or "5/5" and the chain ends.
    /// </summary>
    IEnumerator UpdateTimeCount () {
        string countStr = string.Concat(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM), "/", Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_ARENA_INIT_ATK_NUM].tValue);

        int second = Singleton<UserDataManager>.Instance.mArenaDataManager.GetAtkCdCoundDown();
        if (second > 0 && Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM) < Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_INIT_ATK_NUM)) {
            string timStr = TimeManager.GetTimeString(second, "HH:mm:ss");
            this.timeLabel.text = countStr +"  "+ timStr+"恢复一次";
            yield return new WaitForSeconds(1);
            StartCoroutine("UpdateTimeCount");
        } else {
            this.timeLabel.text = countStr;
            StopCoroutine("UpdateTimeCount");
        }	
	}

    public void RefreshBaseInfo() {
        ArenaDataManager mArenaDataManager = Singleton<UserDataManager>.Instance.mArenaDataManager;
        ArenaShowData selfArenaShowData = mArenaDataManager.selfArenaShowData;
        // Stopping by name first ends any running chain, so repeated refreshes never leave two
        // countdowns writing the label.
        StopCoroutine("UpdateTimeCount");
        StartCoroutine("UpdateTimeCount");
    }

    void EnterArena () {
        // The panel is built once as a child of this object; on later entries it is reused and
        // MoveToSelf scrolls it back to the player's own row.
        if (arenaManager == null) {
            arenaManager = PopViewManager.CreateChildPopPanel("Lobby/ArenaPop", transform).GetComponent<ArenaManager>();
        } else {
            arenaManager.MoveToSelf();
        }
            
        // Skips the fade-in when this panel is already the one on screen.
        if (IsNeedShow(arenaManager.gameObject))
            PopViewAnimManager.PlayIn(arenaManager.gameObject, PopViewInOutAnim.FadeIn, 0.5f);
    }

    void EnterRanking () {
        if (arenaRankingManager == null) {
            arenaRankingManager = PopViewManager.CreateChildPopPanel("Lobby/ArenaRankingPop", transform).GetComponent<ArenaRankingManager>();
        }
            
        if (IsNeedShow(arenaRankingManager.gameObject))
            PopViewAnimManager.PlayIn(arenaRankingManager.gameObject, PopViewInOutAnim.FadeIn, 0.5f);
    }

    /// <summary>
    /// Returns false when target is already current; otherwise it makes target current and returns
    /// true, so a call has a side effect even when its result is ignored.
    /// </summary>
    bool IsNeedShow (GameObject target) {
        if (currentShow == target)
            return false;
        currentShow = target;
        return true;
    }

    void EnterShop () {
        if (newHonorManger == null) {
            newHonorManger = PopViewManager.CreateChildPopPanel("Lobby/HonorPop", transform).GetComponent<NewHonorManager>();
        }

        if (IsNeedShow(newHonorManger.gameObject)) {
            PopViewAnimManager.PlayIn(newHonorManger.gameObject, PopViewInOutAnim.UpToDown, 0.5f);
            // The shop's own close button is turned on each time the shop opens from here.
            newHonorManger.closeBtn.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Closing the menu closes the whole screen through the Destroy callback and brings the lobby
    /// menu back. Closing the shop or a list panel only hides that panel and calls ShowMenu on this
    /// object when the animation ends.
    /// </summary>
    void Close (GameObject sender) {
        if (currentShow == centerPanel) {
            // The last two arguments pass this object and the name of one of its methods, so
            // Destroy and ShowMenu must keep these names.
            PopViewAnimManager.PlayOut(centerPanel, PopViewInOutAnim.DownToUp, 0.5f, gameObject, "Destroy");
            downTween.PlayReverse();
            LobbyManager.Instance.ShowMenuScrollView(0.3f);
            AudioManager.Instance.PlayAudio(1005);
        } else if (newHonorManger != null && newHonorManger.gameObject == currentShow) {
            PopViewAnimManager.PlayOut(currentShow, PopViewInOutAnim.DownToUp, 0.5f, gameObject, "ShowMenu");
            AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonCloseAudio);
        } else {
            PopViewAnimManager.PlayOut(currentShow, PopViewInOutAnim.FadeOut, 0.5f, gameObject, "ShowMenu");
            AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonCloseAudio);
        }
    }

    void Destroy () {
        PopViewManager.ClosePopPanel(gameObject);
    }

    /// <summary>
    /// The purchase is offered only while attempts are below the configured initial maximum;
    /// confirming calls the parameterless overload.
    /// </summary>
    void AddFightingCount (GameObject sender) {
        int challengeTimes = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM);
        if (challengeTimes < Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_INIT_ATK_NUM)) {
            GlobalModule.Instance.ShowTips("确定花费" + Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY) + "元宝购买竞技场次数？" , AddFightingCount);
        }
    }

    /// <summary>
    /// Sends the buy request only when IsGoldEnough accepts the configured cost; the
    /// ARENA_BUY_ATK_NUM reply refreshes the countdown in OnReceive.
    /// </summary>
    public void AddFightingCount() {
        if (GlobalModule.Instance.IsGoldEnough(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY))) {
            Singleton<SendPacket>.Instance.ARENA_BUY_ATK_NUM();
        }
    }

    void ShowMenu () {
        // When the menu is already current nothing changes; otherwise the back button returns and
        // the menu zooms in.
        if (IsNeedShow(rankingBtn.transform.parent.gameObject)) {
            backBtn.SetActive(true);
            PopViewAnimManager.PlayIn(rankingBtn.transform.parent.gameObject, PopViewInOutAnim.ZoomIn);
        }
    }

    void HideMenu () {        
        PopViewAnimManager.PlayOut(rankingBtn.transform.parent.gameObject, PopViewInOutAnim.ZoomOut, 0.1f);
    }
    void OnEnable () {
        Instance = this;
        // Subscribing here and unsubscribing in OnDisable keeps replies from reaching a disabled
        // or destroyed screen.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable () {
        Instance = null;
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    private void OnReceive(Opcodes protocolID) {
        switch (protocolID) {
            case Opcodes.ARENA_ENTER:
                if (isWaitInRanker) {
                    EnterRanking();
                    isWaitInRanker = false;
                } else {
                    EnterArena();
                }
                break;
            // Cooldown data, attempt purchases and exchanges all change the attempt count, so each
            // reruns the countdown label.
            case Opcodes.ARENA_CD_DATA:
            case Opcodes.ARENA_BUY_ATK_NUM:
            case Opcodes.ARENA_EXCHANGE:
                RefreshBaseInfo();
                break;
            case Opcodes.ARENA_BATTLE_ENEMY:
                ShowHeroDetail();
                break;
        }
    }

    /// <summary>
    /// Shows the enemy hero stored in waitShowArenaHero by looking up its seat in the enemy troop
    /// table; nothing happens when that seat is missing. The detail popup is built once with a 1140
    /// by 720 cover sprite at depth 1 whose collider catches clicks and hides the popup through
    /// CloseDetail; later calls only reactivate it and fill in the name and troop data.
    /// </summary>
    void ShowHeroDetail () {
        if (waitShowArenaHero == null) {
            return;
        }
        TroopSeatData troopSeatData = null;
        if (Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList.ContainsKey(waitShowArenaHero.mSeatId)) {
            troopSeatData = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList[waitShowArenaHero.mSeatId];
        }
        if (troopSeatData != null) {
            if (heroShowManager == null) {
                heroShowManager = PopViewManager.CreateChildPopPanel("Lobby/HeroPop", transform).GetComponent<HeroShowManger>();
                // Depth 14 places the popup's panel above the panels here that keep their default
                // depth.
                heroShowManager.GetComponent<UIPanel>().depth = 14;
                var coverSprite = NGUITools.AddSprite(heroShowManager.gameObject, commonAtlas, "heiszezao");
                coverSprite.depth = 1;
                coverSprite.width = 1140;
                coverSprite.height = 720;
                coverSprite.gameObject.AddComponent<BoxCollider>();
                var popAnim = heroShowManager.GetComponent<PopViewAnimManager>();
                // Turns off the popup's automatic entry animation, since this code controls its
                // visibility with SetActive.
                popAnim.playStart = false;
                coverSprite.autoResizeBoxCollider = true;
                coverSprite.ResizeCollider();
                UIEventListener.Get(coverSprite.gameObject).onClick = CloseDetail;
            }
            heroShowManager.gameObject.SetActive(true);
            heroShowManager.playerNameLabel.text = waitShowArenaShowData.tNickName + "的武将";
            heroShowManager.playerNameLabel.gameObject.SetActive(true);
            heroShowManager.UpdateArenaShow(troopSeatData);
        }
    }

    void CloseDetail(GameObject detail) {
        // Only hides the popup so ShowHeroDetail can reuse it without rebuilding the cover sprite.
        heroShowManager.gameObject.SetActive(false);
    }
}
