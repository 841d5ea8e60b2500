/*
 * Runs the shop panel. On start it triggers the daily refresh, wires the tab and close buttons,
 * and builds one Commodity entry per item and per gift pack over several frames. Each entry is
 * cached in mAllShowObj by its shop id, so a SHOP_BUY packet can find and refresh the bought
 * entry. The panel only receives these packets while it is enabled. Tabs swap content by moving
 * panels on and off screen, and closing plays the out animations before the panel is closed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MallManager : MonoBehaviour
{
    public GameObject leftObj;
    public GameObject RightObj;

    public UIButton GiftBtn;
    public UIButton MysteryShop;
    public UIButton PropsBtn;
    public GameObject closeBtn;

    public GameObject propsCom;
    public GameObject seeInfo;

    public UIGrid propsGrid;
    public UIGrid giftGrid;

    // 在这里缓存已经打开生成的商品界面，在购买了之后
    Dictionary<int, GameObject> mAllShowObj = new Dictionary<int, GameObject>();

    public GameObject giftObj;
    public GameObject propsObj;
    public GameObject StorePanel;

    // Use this for initialization
    void Start()
    {
        // 每次打开都刷新一下
         Singleton<UserDataManager>.Instance.mDailyRefreshManager.DaiyRefresh();

        // 添加监听
        UIEventListener.Get(GiftBtn.gameObject).onClick = ShowGift;
        UIEventListener.Get(MysteryShop.gameObject).onClick = ShowMysteryShop;
        UIEventListener.Get(PropsBtn.gameObject).onClick = ShowProps;
        UIEventListener.Get(closeBtn).onClick = GetClose;

        seeInfo.SetActive(false);

        StartCoroutine(InitQuick());
        PopViewAnimManager.PlayIn(leftObj, PopViewInOutAnim.UpToDown);
        PopViewAnimManager.PlayIn(RightObj, PopViewInOutAnim.RightToLeft);
    }

    private void OnEnable()
    {
        // The handler is added on enable and removed on disable, so a disabled panel is no longer
        // subscribed to the static packet event.
        PacketManager.OnReceiveEvent += OnReceive;
    }
    private void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
    private void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.SHOP_BUY:
                GlobalModule.Instance.ShowTextTips("购买成功");
                ChangeGoodsShow(Singleton<UserDataManager>.Instance.mShopDataManager.mShoopBuyMsg.goodProId);
                AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonSuccessAudio);
                break;
            case Opcodes.SHOP_CHANGE:
                break;
        }
    }
    // 在购买了商品后通知进行修改
    private void ChangeGoodsShow(int shopProId)
    {
        // The id must have been cached by InitQuick, because the dictionary indexer throws for an
        // unknown key.
        GameObject objGoods = mAllShowObj[shopProId];
        Commodity cm = objGoods.GetComponent<Commodity>();
        cm.Change();
        string str=cm.mShopShowData.GetLimitStr();
        //建筑升级的特殊处理，如果是建筑升级，只有cd大于0时才显示
        if (shopProId == 999)
        {
            int cdPrice = cm.mShopShowData.GetBuildCdProce();
            // A price above zero replaces the configured price on the entry. At zero or below, the
            // entry is destroyed and removed from the cache, and the props grid is told to lay
            // itself out again so no gap is left.
            if (cdPrice > 0)
            {
                cm.priceLab.text = cdPrice.ToString();
            }
            else
            {
                DestroyObject(objGoods);
                mAllShowObj.Remove(shopProId);
                propsGrid.GetComponent<UIGrid>().repositionNow = true;
            }
        }
    }
    

    /// <summary>
    /// 初始化界面显示
    /// </summary>
    /// <returns></returns>
    private IEnumerator InitQuick()
    {
        // Waiting one frame lets Start finish and the in-animations begin before any entries are
        // built.
        yield return null;
        // 先回收游戏物体
        foreach (GameObject go in mAllShowObj.Values)
        {
            Destroy(go);
        }
        mAllShowObj.Clear();

        List<ShopShowData> shopPropsList = Singleton<UserDataManager>.Instance.mShopDataManager.GetShopShowDataList(ShopShowType.SHOP_SHOW_TYPE_ITEM);
        List<ShopShowData> shopPacketList = Singleton<UserDataManager>.Instance.mShopDataManager.GetShopShowDataList(ShopShowType.SHOP_SHOW_TYPE_PACKET);

        //7.8 每两个商品就换行
        int returnNum = 2;
        // returnIndex carries on from the props loop into the gift loop. With 3 props it ends at
        // 3, so the first gift raises it to 4 and yields straight away.
        int returnIndex = 0;

        foreach (ShopShowData p in shopPropsList)
        {
            GameObject commo = Instantiate(propsCom) as GameObject;
            commo.GetComponent<Commodity>().Init(p, seeInfo);
            commo.transform.parent = propsGrid.transform;
            commo.transform.localPosition = Vector3.zero;
            commo.transform.localScale = propsCom.transform.localScale;

            mAllShowObj[p.mShopPro.tId] = commo;

            // On every second entry the grid is repositioned and the coroutine waits a frame,
            // which spreads instantiation across frames.
            if (++returnIndex % returnNum == 0)
            {
                propsGrid.repositionNow = true;
                yield return null;
            }
       }
        propsGrid.repositionNow = true;
        foreach (ShopShowData p in shopPacketList)
        {
            GameObject gift = Instantiate(propsCom) as GameObject;
            gift.GetComponent<Commodity>().Init(p, seeInfo);
            gift.transform.parent = giftGrid.transform;
            gift.transform.localPosition = Vector3.zero;
            gift.transform.localScale = propsCom.transform.localScale;

            mAllShowObj[p.mShopPro.tId] = gift;

            if (++returnIndex % returnNum == 0)
            {
                giftGrid.repositionNow = true;
                yield return null;
            }
        }

        // The final reposition also places entries added after the last yield, such as the third
        // of three gifts.
        giftGrid.repositionNow = true;
    }


    private IEnumerator CreateItem(List<ShopShowData> shopShopDataList)
    {

        for (int i = 0; i < shopShopDataList.Count; i++)
        {
        }

        yield return null;
    }

    private void ShowGift(GameObject sender)
    {
        CleanBtnEnd();
        GiftBtn.isEnabled = false;
        // HideAll moves every panel out to x = 1000, and the chosen panel is then moved back, so
        // switching tabs never deactivates a panel.
        HideAll();
        giftObj.transform.localPosition = new Vector3(0, 0, 0);
        PopViewAnimManager.PlayIn(RightObj, PopViewInOutAnim.RightToLeft);
    }
    private void ShowMysteryShop(GameObject sender)
    {
        CleanBtnEnd();
        MysteryShop.isEnabled = false;
        HideAll();
        StorePanel.transform.localPosition = new Vector3(37, -3, 0);
        PopViewAnimManager.PlayIn(RightObj, PopViewInOutAnim.RightToLeft);
    }
    private void ShowProps(GameObject sneder)
    {
        CleanBtnEnd();
        PropsBtn.isEnabled = false;
        HideAll();
        propsObj.transform.localPosition = new Vector3(0, 0, 0);
        PopViewAnimManager.PlayIn(RightObj, PopViewInOutAnim.RightToLeft);
    }
    private void HideAll()
    {
        giftObj.transform.localPosition = new Vector3(1000, 0, 0);
        propsObj.transform.localPosition = new Vector3(1000, 0, 0);
        StorePanel.transform.localPosition = new Vector3(1000, 0, 0);
    }
    /// <summary>
    /// All tabs are re-enabled before the chosen one is disabled, which leaves exactly one disabled
    /// tab marking the current one.
    /// </summary>
    private void CleanBtnEnd()
    {
        GiftBtn.isEnabled = true;
        MysteryShop.isEnabled = true;
        PropsBtn.isEnabled = true;
    }

    public void GetClose(GameObject sender)
    {
        PopViewAnimManager.PlayOut(leftObj, PopViewInOutAnim.DownToUp);
        // ClosePopPanel is passed by name here, so renaming that method would require changing
        // this string too.
        PopViewAnimManager.PlayOut(RightObj, PopViewInOutAnim.LeftToRight, 0.4f, gameObject, "ClosePopPanel");
    }
    public void ClosePopPanel()
    {
        LobbyManager.Instance.ShowMenuScrollView(0);
        PopViewManager.ClosePopPanel(gameObject);
    }
}
