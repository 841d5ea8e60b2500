/*
 * Start wires the buttons, shows the manual refresh price and asks the server to enter the secret
 * shop. Replies arrive through PacketManager.OnReceiveEvent, which is subscribed only while the
 * panel is enabled. On an enter, init or change reply, the goods list is rebuilt from the shop
 * data held in UserDataManager, reusing pooled item objects. Each item also receives the shared
 * buy dialog to open.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 神秘商店：主城的 Lobby/StorePanel 和商城(MallManager)里的 StorePanel 页
/// 打开时进入商店，每件商品一个 StoreGoodsScript，点商品弹出 StoreBuyManager 购买框
/// </summary>
public class StoreManager : MonoBehaviour
{
    public UIGrid goodsGrid;//商品列表.
    public GameObject goodsObj;//商品模板.
    public GameObject buyTips;//购买框.
    public UILabel refreshTimeLab;//下次刷新时间.
    public UILabel refreshPriceLab;//手动刷新的价格.
    public GameObject refreshBtn;//手动刷新.
    public GameObject closeBtn;//关闭(商城里的商店页没有).

    List<GameObject> mGoodsObjList = new List<GameObject>();

    void Start()
    {
        UIEventListener.Get(refreshBtn).onClick = Refresh;
        if (closeBtn != null)
        {
            UIEventListener.Get(closeBtn).onClick = Close;
        }
        // The price label is set only here, so it does not follow later changes while the panel
        // stays open.
        refreshPriceLab.text = GetRefreshPrice().ToString();
        Singleton<SendPacket>.Instance.SECRET_SHOP_ENTER();
    }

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
            case Opcodes.SECRET_SHOP_ENTER:
                // Only the enter reply updates the next refresh time label; init and change
                // replies just relist the goods.
                refreshTimeLab.text = Singleton<UserDataManager>.Instance.mSecretShopManager.GetRefreshMsg();
                InitGoods();
                break;
            case Opcodes.SECRET_SHOP_INIT:
            case Opcodes.SECRET_SHOP_CHANGE:
                InitGoods();
                break;
        }
    }

    /// <summary>
    /// 按商店数据列出商品，已有的商品格子重复使用
    /// </summary>
    void InitGoods()
    {
        int i = 0;
        // Items appear in the iteration order of the dictionary's Values; nothing here sorts them.
        foreach (SecretShopData data in Singleton<UserDataManager>.Instance.mSecretShopManager.mSecretShopDataList.Values)
        {
            if (i >= mGoodsObjList.Count)
            {
                mGoodsObjList.Add(NGUITools.AddChild(goodsGrid.gameObject, goodsObj));
            }
            GameObject obj = mGoodsObjList[i++];
            obj.SetActive(true);
            obj.GetComponent<StoreGoodsScript>().Init(data, buyTips);
        }
        // Continues from where the foreach stopped and hides the objects beyond the current goods
        // count. For example, 6 pooled objects and 4 goods hide the last 2.
        for (; i < mGoodsObjList.Count; i++)
        {
            mGoodsObjList[i].SetActive(false);
        }
        goodsGrid.repositionNow = true;
    }

    int GetRefreshPrice()
    {
        return Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.SECRET_SHOP_REFRESH_COST_GOLD);
    }

    void Refresh(GameObject sender)
    {
        // The refresh request is sent only when IsGoldEnough accepts the price; otherwise nothing
        // is sent from here.
        if (GlobalModule.Instance.IsGoldEnough(GetRefreshPrice()))
        {
            Singleton<SendPacket>.Instance.SECRET_SHOP_REFRESH_HAND();
        }
    }

    void Close(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
