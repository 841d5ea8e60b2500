/*
 * Drives the bag window. It builds one BagSlot per owned item and sorts the slots into five grid
 * containers by kind. It shows the selected slot in a detail panel and sends the sell, use and
 * compose buttons to pop-up panels or server requests. Slots are keyed in UseDic by an ICardId
 * made from table type and id, and the selected key is held in the slot field, which
 * BagSlot.OnClick sets before it calls UpdateDetail. Server replies arrive through
 * PacketManager.OnReceiveEvent while the window is enabled; most of them call RefeshBag, which
 * returns every slot to a reuse pool and rebuilds the grids from the kit bag data.
 */
using UnityEngine;
using System.Collections.Generic;

public class BagManager : MonoBehaviour
{
    public GameObject CloseBtn;
    public GameObject SellBtn;
    public GameObject UseBtn;
    public GameObject ComposeBtn;
    public GameObject GemCompose;
    public UISprite ShowIcon;
    public UILabel Title;
    public UILabel Number;
    public UILabel Money;
    public UILabel Description;
    public UILabel BagNumber;
    public GameObject Bag1;
    public GameObject Bag2;
    public GameObject Bag3;
    public GameObject Bag4;
    public GameObject Bag5;

    public GameObject Prefab;
    /// <summary>
    /// Only the first window to wake claims this; GetClose clears it so the next opened window can
    /// take it, and ItemComposeHero calls RefeshBag through it.
    /// </summary>
    public static BagManager instance;
    /// <summary>
    /// Key of the slot last clicked; every button handler looks it up in UseDic and does nothing
    /// when it is absent.
    /// </summary>
    public ICardId slot;
    public GameObject Right;
    public GameObject Left;

    /// <summary>
    /// UseDic holds the slots now on screen, and UnUsedList holds hidden slots waiting to be reused
    /// by InitSlot, so a rebuild does not instantiate the prefab again.
    /// </summary>
    private List<BagSlot> UsedList = new List<BagSlot>();
    private Dictionary<ICardId, BagSlot> UseDic = new Dictionary<ICardId, BagSlot>();
    private List<BagSlot> UnUsedList = new List<BagSlot>();

    void Awake()
    {
        // A second BagManager leaves the existing instance in place.
        if (instance == null)
        {
            instance = this;
        }
    }
    /// <summary>
    /// 刷新背包数量
    /// </summary>
    void RefreshBagNum()
    {
        KitBagDataManager kitBagDataManager = Singleton<UserDataManager>.Instance.mKitBagDataManager;
        int now = kitBagDataManager.GetNowKitBagNum();
        int max = kitBagDataManager.GetMaxKitBagNum();

        // For example, 12 items out of a capacity of 50 shows "12/50".
        BagNumber.text = now + "/" + max;
    }
    
    void Start()
    {
        UIEventListener.Get(CloseBtn).onClick = GetClose;
        UIEventListener.Get(SellBtn).onClick = GetSell;
        UIEventListener.Get(UseBtn).onClick = GetUse;
        UIEventListener.Get(ComposeBtn).onClick = GetCompose;
        UIEventListener.Get(GemCompose).onClick = GemComposeClick;
        ShowIcon.spriteName = string.Empty;
        // Listeners are wired before Init so the grids are filled only once the buttons respond.
        Init();

    }

    void GemComposeClick(GameObject go)
    {
        PopViewManager.CreatePopPanel("Lobby/GemCompose");
        // Hiding the window also triggers OnDisable, so packets are ignored until it is shown
        // again.
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// 合成点击事件
    /// </summary>
    /// <param name="go"></param>
    void GetCompose(GameObject go)
    {
        if (!UseDic.ContainsKey(slot))
        {
            return;
        }
        ICard iCard = UseDic[slot].iCard;
        ItemData itemData=iCard as ItemData;
        // Item id 1999 is refused with a tip before the chip check is made.
        if (itemData!=null&&itemData.GetId()==1999)
        {
            GlobalModule.Instance.ShowTextTips("此道具不能合成");
            return;
        }
        // Only hero chips open a compose panel, and that panel gets the chip item to list its
        // options; other item kinds fall through with no action.
        if (iCard is ItemData && (iCard as ItemData).mItemPro.tType == ItemTypeEnum.ITEM_TYPE_CHIP)
        {
            GameObject newHeroCompose= PopViewManager.CreatePopPanel("Lobby/NewHeroCompose");
            ItemComposeHero itemCompose = newHeroCompose.GetComponent<ItemComposeHero>();
            itemCompose.Init(iCard as ItemData);
            return;
        }
    }
    /// <summary>
    /// 使用点击事件
    /// </summary>
    /// <param name="go"></param>
    void GetUse(GameObject go)
    {
        if (!UseDic.ContainsKey(slot))
        {
            return;
        }
        ICard iCard = UseDic[slot].iCard;
        // Chips cannot be used from here; they are consumed through the compose flow instead.
        if (iCard is ItemData && (iCard as ItemData).mItemPro.tType == ItemTypeEnum.ITEM_TYPE_CHIP)
        {
            return;
        }
        // When at most one can be used, the request for a single unit goes straight to the server;
        // otherwise UsePop lets the player pick a count.
        int maxUse = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsUseMax(iCard);
        if (maxUse==1)
        {
            Singleton<SendPacket>.Instance.KIT_BAG_ITEM_USE(iCard.GetTableType(), iCard.GetId(),1);
        }
        else
        {
            GameObject gameObject = PopViewManager.CreatePopPanel("Lobby/UsePop");
            gameObject.GetComponent<UseManager>().Init(UseDic.ContainsKey(slot) ? UseDic[slot] : null);
        }

    }

    void OnEnable()
    {
        // Paired with OnDisable so a hidden or closed window stops reacting to server replies.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    private void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.KIT_BAG_ITEM_USE:
                // Rebuilds the grids first so UpdateDetail below finds the new slot for the same
                // key, or gets null if the item was used up.
                RefeshBag();
                RefreshBagNum();
                UpdateDetail(UseDic.ContainsKey(slot) ? UseDic[slot] : null);
                Singleton<UserDataManager>.Instance.mRewardDataManager.ShowKitBagItemUseMsg();//显示使用物品后获得的奖励
                // Cleared after display so these rewards are not shown again later.
                Singleton<UserDataManager>.Instance.mRewardDataManager.mBattleOverRewardList.Clear();
                break;
            case Opcodes.KIT_BAG_SEND:
                RefeshBag();
                RefreshBagNum();
                UpdateDetail(UseDic.ContainsKey(slot) ? UseDic[slot] : null);
                break;
            case Opcodes.KIT_BAG_CHIP_USE:
                // Only the count changes here; ItemComposeHero rebuilds the bag itself when it
                // gets this reply.
                RefreshBagNum();
                break;
        }
    }

    /// <summary>
    /// Hides every on-screen slot, reparents it under this window so it leaves its grid, and moves
    /// it to the pool; Init then takes slots back from the pool.
    /// </summary>
    public void RefeshBag()
    {
        foreach (KeyValuePair<ICardId, BagSlot> pair in UseDic)
        {
            pair.Value.gameObject.SetActive(false);
            pair.Value.gameObject.transform.parent = this.transform;
            UnUsedList.Add(pair.Value);
        }
        // Cleared after the loop because a dictionary cannot be changed while it is enumerated.
        UseDic.Clear();
        Init();
    }
    /// <summary>
    /// 出售点击事件
    /// </summary>
    /// <param name="go"></param>
    void GetSell(GameObject go)
    {
        if (!UseDic.ContainsKey(slot))
        {
            return;
        }
        GameObject gameObject = PopViewManager.CreatePopPanel("Lobby/SellPop");
        SellManager script = gameObject.GetComponent<SellManager>();
        script.Init(UseDic.ContainsKey(slot) ? UseDic[slot] : null);
    }
    /// <summary>
    /// 关闭点击事件
    /// </summary>
    /// <param name="go"></param>
    void GetClose(GameObject go)
    {
        PopViewManager.ClosePopPanel(gameObject);
        // Releases the static reference so the next window to wake registers itself.
        instance = null;  
    }
    //初始化单个格子
    void InitSlot(ICard icard,GameObject bag)
    {
        GameObject go;
        // Reuses the last pooled slot if there is one, moving it into the target grid and showing
        // it again; otherwise a new one is built from Prefab.
        if(UnUsedList.Count>0)
        {
            BagSlot BG = UnUsedList[UnUsedList.Count-1];
            UnUsedList.Remove(BG);
            go = BG.gameObject;
            go.transform.parent = bag.transform;
            go.SetActive(true);
        }
        else
        {
            go = NGUITools.AddChild(bag,Prefab);
        }
        
        // This local shadows the slot field; the field keeps the selected key.
        BagSlot slot = go.GetComponent<BagSlot>();
        slot.Init(icard);
        // Each item must give a distinct table type and id pair, because Dictionary.Add throws on
        // a duplicate key.
        UseDic.Add(new ICardId(slot.iCard.GetTableType(), slot.iCard.GetId()), slot);
        // Setting the owner makes BagSlot.OnClick take the detail-panel path instead of the
        // equipment-show path.
        slot.bagManager = this;
    }
    //初始化背包
    void Init()
    {
        // Containers by kind: items to Bag1, equipment to Bag2, chips to Bag3, gems to Bag4,
        // materials to Bag5.
        RefreshBagNum();
        List<ItemData> itemList = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetItemDataList();
        foreach (ItemData ic in itemList)
        {
            InitSlot(ic, Bag1);
        }
        itemList = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetChipDataList();
        foreach (ItemData ic in itemList)
        {
            InitSlot(ic, Bag3);
        }
        itemList = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetMeterialDataList();
        foreach (ItemData ic in itemList)
        {
            InitSlot(ic, Bag5);
        }
        List<EquipData> equipList = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetEquipDataList();
        foreach (EquipData ic in equipList)
        {
            InitSlot(ic, Bag2);
        }

        List<GemData> gemList = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGemDataList();
        foreach (GemData ic in gemList)
        {
            InitSlot(ic, Bag4);
        }

        // Each grid is asked to re-lay out its children because slots were added or reparented.
        Bag1.GetComponent<UIGrid>().repositionNow = true;
        Bag2.GetComponent<UIGrid>().repositionNow = true;
        Bag3.GetComponent<UIGrid>().repositionNow = true;
        Bag4.GetComponent<UIGrid>().repositionNow = true;
        Bag5.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 刷新详细面板
    /// </summary>
    public void UpdateDetail(BagSlot bgSlot)
    {
        // A null slot slides the panels back and blanks the labels; otherwise the slot's count is
        // refreshed before display.
        if (bgSlot != null)
        {
            #region 宝石类
            // For a gem the count comes from the slot's own GemData.
            if (bgSlot.iCard.GetTableType() == TableType.TABLE_TYPE_GEM)
            {
                GemData gd = bgSlot.iCard as GemData;
                bgSlot.num = gd.mNum;
            #endregion
            }
            #region 非宝石类
            else
            {
                // Fetches the card again so a count reduced by use or sale shows its new value; if
                // the card is gone, the slot shows zero.
                ICard icard = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetICard(bgSlot.iCard.GetTableType(), bgSlot.iCard.GetId());
                ///如果此物品会出现减少（如英雄碎片，材料碎片，食物，装备石，经验书）时，点击要给出相应的反应
                if (icard != null)
                {
                    bgSlot.iCard = icard;
                }
                else
                {
                    bgSlot.num = 0;
                }
            }
            #endregion
            Title.text = bgSlot.slotName;
            Number.text = bgSlot.num.ToString();
            Description.text = bgSlot.Description;
            KitBagAtlasManager.Instance.SetSprite(ShowIcon, bgSlot.icon.spriteName);
            ShowIcon.spriteName = bgSlot.icon.spriteName;
            // The price shown is for one unit, taken from the card as ISendCard.
            Money.text = (bgSlot.iCard as ISendCard).GetPrice(1).ToString();
            // This overwrites the slotName written above with the current card name.
            Title.text = bgSlot.iCard.GetName();
        }
        else
        {
            // Slides the detail panel out before the fields are cleared.
            this.MoveReserve();
            Title.text = string.Empty;
            Number.text = string.Empty;
            Description.text = string.Empty;
            ShowIcon.spriteName = string.Empty;
        }
    }

    /// <summary>
    /// Plays both side tweens forward to bring the detail panel in; MoveReserve plays them back.
    /// </summary>
    public void MoveFoward()
    {
        Left.GetComponent<TweenPosition>().PlayForward();
        Right.GetComponent<TweenPosition>().PlayForward();
    }

    public void MoveReserve()
    {
        Left.GetComponent<TweenPosition>().PlayReverse();
        Right.GetComponent<TweenPosition>().PlayReverse();
    }
}

/// <summary>
/// Pair of table type and id used as the UseDic key; with no Equals override, two values match when
/// both fields are equal.
/// </summary>
public struct ICardId
{
    public TableType tableType;
  
    public int id;
   
    public ICardId(TableType tableType, int id)
    {
        this.tableType = tableType;
        this.id = id;
    }
}
