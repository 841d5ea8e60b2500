/*
 * Runs the hero-selection panel, which has two tabs. The troop tab (dianJiangTai) holds one
 * HeroPosition per troop seat plus locked placeholders up to five, and the hero tab (wuJiangfu)
 * shows one page of heroes that are not on the troop. Init rebuilds both tabs and the lookup
 * dictionaries from UserDataManager, and paging goes through the NowPage setter. The static
 * instance is how HeroPosition slots reach the panel, and ChangePosition holds the seat being
 * filled in selection mode. A HERO_SEND reply rebuilds the hero tab.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
///     SelectOrNot 设置武将选择 
///     FenjieOrNot 设置武将分解 
///     添加伙伴到空位置 
///     刷新界面
/// </summary>

public class SelectHeroManager : MonoBehaviour
{
    public GameObject HeroPerfab;
    public GameObject dianJiangTai;
    public GameObject wuJiangfu;
    public GameObject zhengXing;
    public GameObject CloseBtn;
    public GameObject NoUseBtn;
    public UIToggle dianJiangTaiBtn;
    public UIToggle wuJiangfuBtn;
    public static SelectHeroManager instance;

    public TroopSeatData ChangePosition;
    public UIGrid[] grid;
    /// <summary>
    /// Map a hero id to its slot in each tab; UpdateHeroPosition uses them to refresh one slot
    /// without a rebuild.
    /// </summary>
    public Dictionary<int, HeroPosition> dianJiangDic;
    public Dictionary<int, HeroPosition> wuJiangDic;

    public HeroShowManger heroShowManager;
    public UILabel HeroNumber;
    bool isClose;
    GameObject troop;
    /// <summary>
    /// Heroes on troop seats, including null for empty seats; InitWujiang skips any hero found
    /// here.
    /// </summary>
    private List<HeroData> heroList = new List<HeroData>();
    public List<GameObject> wujiangList = new List<GameObject>();
    public GameObject troopPosition;
    public GameObject min;
    public GameObject add;

    //分页参数
    public int OnePageNumbers = 6;
    public UILabel PageNum;
    public UIToggle fenjieToggle;
    public GameObject FightEffectLabel;
    void Start()
    {
        // Only the first panel becomes the shared instance; Close resets it so the next panel can
        // take over.
        if (instance==null)
        {
            instance = this;
        }
        Init();
        UIEventListener.Get(zhengXing).onClick = ShowZhengxing;
        UIEventListener.Get(CloseBtn).onClick = Close;
        UIEventListener.Get(NoUseBtn).onClick = NoUse;
        UIEventListener.Get(wuJiangfuBtn.gameObject).onClick = wuJiangTog;
        UIEventListener.Get(min).onClick = MinNum;
        UIEventListener.Get(add).onClick = AddNum;
        UIEventListener.Get(fenjieToggle.gameObject).onClick = FenjieClick;
        // Assigning through the setter refreshes the page label and the hero tab, but only while
        // the hero tab is selected.
        NowPage = 0;
    }

    private void FenjieClick(GameObject go)
    {
        FenjieOrNot(fenjieToggle.value);
    }

    private void AddNum(GameObject go)
    {
        NowPage++;
    }

    private void MinNum(GameObject go)
    {
        NowPage--;
    }

    private void wuJiangTog(GameObject go)
    {
        NoUseBtn.gameObject.SetActive(false);
    }

    private void NoUse(GameObject go)
    {
        // Seat id with hero id 0 empties the seat. A non-zero error code is shown, and then
        // selection mode ends and the panel rebuilds on the troop tab.
        var errCode = Singleton<SendPacket>.Instance.TROOP_HERO_CHANGE((int)ChangePosition.tSeatId, 0);
        if (errCode  != 0)
        {
            Singleton<PacketManager>.Instance.ShowErrCode(errCode);
        }
        NotSelect();
        Init();
        dianJiangTaiBtn.value=true;
    }

    private void Confirm(GameObject go)
    {
        UIToggle button = UIToggle.GetActiveToggle(2);

    }

    public void Open()
    {
        TweenPosition[] tweens = GetComponentsInChildren<TweenPosition>();
        if (tweens.Length == 0) return;
        for (int i = 0; i < tweens.Length; i++)
        {
            tweens[i].PlayForward();
        }
    }

    /// <summary>
    /// Every tween is reversed and the pop-up is closed after 0.5 s, so the reverse animation has
    /// time to play.
    /// </summary>
    void Close(GameObject go)
    {
        LobbyManager.Instance.ShowMenuScrollView(0.3f);
        instance = null;
        isClose = true;
        UITweener[] tweens = GetComponentsInChildren<UITweener>();
        for (int i = 0; i < tweens.Length; i++)
        {
            tweens[i].PlayReverse();
        }

        StartCoroutine(ClosePanels());
    }

    IEnumerator ClosePanels()
    {
        yield return new WaitForSeconds(0.5f);
        PopViewManager.ClosePopPanel(gameObject);
    }

    public void ClosePanel() 
    {

    }

    public bool ChangeTroop(int id)
    {
        // A non-zero code from TROOP_HERO_CHANGE is shown and reported as false; callers rebuild
        // only on true. ChangePosition must already be set, as it is when an empty seat is
        // clicked.
        var errCode = Singleton<SendPacket>.Instance.TROOP_HERO_CHANGE((int)ChangePosition.tSeatId, id);
        if (errCode != 0)
        {
            Singleton<PacketManager>.Instance.ShowErrCode(errCode);
            return false;
        }

        return true;
    }

    void ShowZhengxing(GameObject go)
    {
        // Only one formation view is created; further clicks do nothing while it exists.
        if (troop != null) { return; }
        GameObject bagItem = (GameObject)Resources.Load("PopView/Lobby/NineTroopPop", typeof(GameObject));
        troop = NGUITools.AddChild(troopPosition, bagItem) as GameObject;

    }

    /// <summary>
    /// Enters or leaves choose-a-hero mode: toggles the unequip button and the deploy button on
    /// every hero-tab slot, and switches to the hero tab on entry.
    /// </summary>
    public void SelectOrNot(bool judge)
    {
        isChangeHero = judge;
        NoUseBtn.SetActive(judge);
        if (judge)
        {
            wuJiangfuBtn.value = true;
        }
        foreach (var item in wujiangList)
        {
            HeroPosition heroz = item.GetComponent<HeroPosition>();
            heroz.shangZhengBtn.gameObject.SetActive(judge);
        }
    }

    /// <summary>
    /// Turning decompose mode on shows decompose buttons and hides deploy buttons. Turning it off
    /// hides decompose buttons and applies the stored selection mode again, so deploy buttons come
    /// back if it was on.
    /// </summary>
    public void FenjieOrNot(bool judge)
    {
        isFenjie = judge;
        if (judge)
        {
            foreach (var item in wujiangList)
            {
                HeroPosition heroz = item.GetComponent<HeroPosition>();
                heroz.fenjieBtn.SetActive(judge);
                heroz.shangZhengBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            foreach (var item in wujiangList)
            {
                HeroPosition heroz = item.GetComponent<HeroPosition>();
                heroz.fenjieBtn.SetActive(judge);
            }
            SelectOrNot(isChangeHero);
        }
    }

    public void NotSelect()
    {
        SelectOrNot(false);
    }
    public void InitList()
    {
        wujiangList = new List<GameObject>();
        wuJiangDic = new Dictionary<int, HeroPosition>();
        dianJiangDic = new Dictionary<int, HeroPosition>();
        heroList = new List<HeroData>();
    }
    /// <summary>
    /// Order matters: InitList makes fresh collections, InitDianjiang fills heroList and
    /// dianJiangDic, and InitWujiang then uses heroList to skip seated heroes.
    /// </summary>
    public void Init()
    {
        InitList();
        InitDianjiang();
        InitWujiang();
    }

    /// <summary>
    /// Pages needed for the bench, rounded up: 13 heroes at 6 per page gives 3, and 0 heroes gives
    /// 0.
    /// </summary>
    int TotolPageNum
    {
        get
        {
            return Mathf.CeilToInt(AllHero.Count * 1.0f / OnePageNumbers);
        }
    }

    List<HeroData> AllHero
    {
        get
        {
            // Every owned hero minus those on seats, sorted with HeroData's own comparison.
            // Removing the null of an empty seat leaves the list unchanged.
            List<HeroData> allList = new List<HeroData>(Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.Values);
			foreach (var item in Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList.Values){
				allList.Remove(item.mHeroData);
			}
            Singleton<UserDataManager>.Instance.heroDataManager.SetSort();          
            allList.Sort();
            return allList;
        }

    }

    int nowPage;

    public bool isFenjie;
    public bool isChangeHero;

    /// <summary>
    /// The setter rejects a page while the troop tab is selected, with no benched heroes (the label
    /// shows 0/0), or before the first or past the last page (with a tip). An accepted page updates
    /// the label and rebuilds the hero tab.
    /// </summary>
    public int NowPage
    {
        get
        {
            return nowPage;
        }
        set
        {
            if (!wuJiangfuBtn.value)
            {
                return;
            }
            if (AllHero.Count == 0)
            {
                PageNum.text = "第0/0页";
                return;
            }
            if (value < 0)
            {
                GlobalModule.Instance.ShowTextTips("已经到首页了");
                return;
            }
            if (value >= TotolPageNum)
            {
                GlobalModule.Instance.ShowTextTips("已经到末页了");
                return;
            }
            nowPage = value;
            PageNum.text = "第" + (nowPage + 1) + "/" + TotolPageNum + "页";
            InitWujiang();

        }
    }

    List<HeroData> ThisPageHero
    {
        get
        {
            // Start is NowPage*OnePageNumbers capped at the list size, and count is what remains,
            // at most 6; with 13 heroes, page 2 starts at 12 with a count of 1.
            return AllHero.GetRange(NowPage * OnePageNumbers <= AllHero.Count ? NowPage * OnePageNumbers : AllHero.Count,
                AllHero.Count - NowPage * OnePageNumbers > 6 ? 6 : AllHero.Count - NowPage * OnePageNumbers);
        }
    }


    private void InitDianjiang()
    {
        foreach (Transform item in dianJiangTai.transform)
        {
            // Every slot except the child named "Zhengxing" is destroyed before rebuilding.
            if (item.name != "Zhengxing")
               Destroy(item.gameObject);
        }
        int i = 0;
        foreach (var itemData in Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList.Values)
        {
            GameObject go = NGUITools.AddChild(dianJiangTai, HeroPerfab);
            i++;
            // The counter is 1-based, so the second and third seats created get the tags.
            switch (i)
            {
                case 3:
                    go.tag = "GoldMine"; 
                    break;
                case 2:
                    go.tag = "SecondHero";
                    break;
            }
            go.name = itemData.tSeatId.ToString();
            HeroPosition heroPosition = go.GetComponent<HeroPosition>();
            heroPosition.UpdateHero(itemData);
            heroPosition.parent = this;
            heroList.Add(itemData.mHeroData);
            if (itemData.mHeroData != null)
            {
                dianJiangDic.Add(itemData.mHeroData.tHeroId, heroPosition);
            }
        }
        // Locked placeholders fill the tab up to five slots. With 3 seats open, two are added,
        // named zb4 and zb5, which LockHero parses to seats 4 and 5.
        int Lockindex = Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList.Count;
        if (Lockindex < 5)
        {
            for (int j = 0; j < 5 - Lockindex; j++)
            {
                GameObject go = NGUITools.AddChild(dianJiangTai, HeroPerfab);
                HeroPosition heroPosition = go.GetComponent<HeroPosition>();
                go.name = "zb" + (Lockindex + j+1);
                heroPosition.LockHero();
            }
        }
        // Unity cannot start a coroutine on an inactive object, so the reposition is skipped then.
        if (this.gameObject.activeInHierarchy)
        {
            StartCoroutine(Reposition(0));
        }

    }

    private void InitWujiang()
    {
        // Clamps the stored page into range, for example after a decompose shrinks the bench. With
        // no heroes, TotolPageNum-1 is -1, Max gives 0 and the label reads 0/0.
        nowPage = Mathf.Max(0, Mathf.Min(nowPage, TotolPageNum - 1));
        PageNum.text = "第" + (TotolPageNum == 0 ? 0 : nowPage + 1) + "/" + TotolPageNum + "页";
        foreach (Transform item in wuJiangfu.transform)
        {
            // The child named "0" is kept; every other slot is destroyed.
            if (item.name != "0")
                Destroy(item.gameObject);
        }
        wuJiangDic.Clear();
        wujiangList.Clear();
        foreach (var itemData in ThisPageHero)
        {
            // Only heroes not in heroList get a slot.
            if (!heroList.Contains(itemData))
            {
                GameObject go = NGUITools.AddChild(wuJiangfu, HeroPerfab);
                wujiangList.Add(go);
                HeroPosition heroPosition = go.GetComponent<HeroPosition>();
                // Heroes with these two names get tags on their deploy buttons.
                if (itemData.heroPro.GetName() == "关羽")
                {
                    heroPosition.shangZhengBtn.tag = "Paddy1";
                }
                if (itemData.heroPro.GetName() == "曹洪")
                {
                    heroPosition.shangZhengBtn.tag = "Paddy2";
                }
                heroPosition.UpdateHero(itemData);
                wuJiangDic.Add(itemData.tHeroId,heroPosition);
            }
        }
        if (this.gameObject.activeInHierarchy)
        {
            StartCoroutine(Reposition(1));
        }
        InitHeroNumber();
    }

    /// <summary>
    /// Waits one frame because Destroy only removes objects at the end of the frame, so an
    /// immediate reposition would still count the old slots.
    /// </summary>
    IEnumerator Reposition(int index)
    {
        yield return null;
        grid[index].repositionNow = true;
    }

    /// <summary>
    /// Shows the number of owned heroes against the maximum from GetHeroMaxNum.
    /// </summary>
    private void InitHeroNumber()
    {
        int Herolevel = Singleton<UserDataManager>.Instance.heroDataManager.GetHeroMaxNum();
        int nowNumber = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.Count;
        HeroNumber.text = "数量 " + nowNumber + "/" + Herolevel;
    }

    /// <summary>
    /// Refreshes one slot from current data, checking the troop tab first; ids found in neither
    /// dictionary are ignored.
    /// </summary>
    public void UpdateHeroPosition(int id)
    {
        if (dianJiangDic.ContainsKey(id))
        {
            HeroPosition dianJiangHero = dianJiangDic[id];
            TroopSeatData seatData = Singleton<UserDataManager>.Instance.troopDataManager.GetTroopSeatDataByHeroId(id, true);
            dianJiangHero.UpdateHero(seatData);
        }
        else if(wuJiangDic.ContainsKey(id))
        {
            HeroPosition wuJiangHero = wuJiangDic[id];
            HeroData hero = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[id];
            wuJiangHero.UpdateHero(hero);
        }
    }

    public void OffHeroPosition(int id)
    {
    }
    public void RefreshTroop()
    {
        if (troop!=null)
        {
            troop.GetComponent<TrooperManager>().Init();
        }
    }

    /// <summary>
    /// Subscribes only while enabled, so a disabled or destroyed panel gets no packet callbacks.
    /// </summary>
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
            case Opcodes.HERO_SEND:
                InitWujiang();
                break;
                
        }
    }

}
