/*
 * Quantity picker popup for buying one goods item; before use it is filled by either
 * InitPrestigeBuy (prestige shop) or Init (regular shop). Each init sets the buy mode, the labels
 * and canBuyMax. canBuyMax is the ceiling that Add, Max and OnSubmit keep buyNum under, while Sub
 * and OnSubmit keep buyNum at least 1. Buy first runs OnSubmit so a typed value is clamped. It
 * then sends the shop or prestige buy packet for buyNum, chosen by the stored mode, and closes the
 * popup.
 */
using UnityEngine;

public class BuyManager : MonoBehaviour {
    public UISprite goodsSprite;
    public UISprite moneySprite;
    public UILabel ownNumLabel;
    public UILabel nameLab;
    public UILabel priceLab;
    public UIInput numInput;
    public GameObject AddBtn;
    public GameObject MaxBtn;
    public GameObject SubBtn;
    public GameObject GrayBagd;
    public GameObject buyBtn;

    public UISprite mMoneySprite;

    public PrestigeShopPro mPrestigeShopPro;

    private BuyManangerTypeEnum mBuyManangerTypeEnum;

    private int buyNum;
    private int ownNum;
    /// <summary>
    /// Largest quantity the steppers allow; the init methods derive it from the affordable count
    /// and the purchase limit.
    /// </summary>
    private int canBuyMax;
    private ShopShowData shopShowData;

    void Start()
    {
        UIEventListener.Get(GrayBagd).onClick = GetClose;
        UIEventListener.Get(AddBtn).onClick = Add;
        UIEventListener.Get(SubBtn).onClick = Sub;
        UIEventListener.Get(MaxBtn).onClick = Max;
        UIEventListener.Get(buyBtn).onClick = Buy;
    }

    /// <summary>
    /// Init the specified prestigeShopPro.
    /// </summary>
    /// <param name="prestigeShopPro">Prestige shop Pro.</param>
    public void InitPrestigeBuy(PrestigeShopPro prestigeShopPro) {

        // Puts this panel above the panels already open by taking the next unused depth.
        GetComponent<UIPanel>().depth = UIPanel.nextUnusedDepth;

        mPrestigeShopPro = prestigeShopPro;

        mBuyManangerTypeEnum = BuyManangerTypeEnum.BuyManangerTypeEnumPrestige;

        KitBagAtlasManager.Instance.SetSprite(goodsSprite, prestigeShopPro.mRewardGoodPro.mCard.GetImg());
        nameLab.text = prestigeShopPro.mRewardGoodPro.mCard.GetName();
        ownNum = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(prestigeShopPro.mRewardGoodPro.mCard.GetTableType(),
                                                                                          prestigeShopPro.mRewardGoodPro.mCard.GetId());
        ownNumLabel.text = string.Format("已拥有{0}{1}[-]件", "[00FF00]", ownNum.ToString());
        priceLab.text = "单价：" + prestigeShopPro.tCostPrestige.ToString();
        // Starts from the value already in the input field, which must parse as an integer or
        // int.Parse throws.
        buyNum = int.Parse(numInput.value);
        //声望数量
        int prestigeNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PRESTIGE);
        //声望能购买的数量
        int canBuyNum = prestigeNum / prestigeShopPro.tCostPrestige;
        canBuyMax = canBuyNum;

        mMoneySprite.spriteName =  Singleton<UserDataManager>.Instance.downLoadDataManager.mUserAttrProList[AttrType.ATTR_PRESTIGE].tImg;

        // A positive tBuyLimit caps total purchases. The amount already bought is subtracted when
        // the prestige shop dictionary has an entry for the item, e.g. limit 5 with 4 bought
        // leaves 1. The smaller of that and the affordable count wins.
        if (prestigeShopPro.tBuyLimit > 0) {

            int tCanNum = prestigeShopPro.tBuyLimit;

            if (Singleton<UserDataManager>.Instance.mPrestigeShopManager.mPrestigeShopDataDic.ContainsKey(prestigeShopPro.tId)) {
                tCanNum -= Singleton<UserDataManager>.Instance.mPrestigeShopManager.mPrestigeShopDataDic[prestigeShopPro.tId].tBuyNum;
            }

            if (tCanNum < canBuyMax) {
                canBuyMax = tCanNum;
            }
        }

        // Floor of 1 so the picker never offers 0, even when none is affordable or the limit is
        // used up.
        if (canBuyMax <= 0) {
            canBuyMax = 1;
        }
    }

    public void Init(ShopShowData shopShowData)
    {
        mBuyManangerTypeEnum = BuyManangerTypeEnum.BuyManangerTypeEnumShop;
        KitBagAtlasManager.Instance.SetSprite(goodsSprite, shopShowData.mImg);
        nameLab.text = shopShowData.mName;
        // For shop item id 999, owned units are the number of entries in the floor CD data list
        // instead of the bag count.
        if (shopShowData.mShopPro.tId == 999)
        {
            ownNum = Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorCdDataList.Count;
        }
        else
        {
            ownNum = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(shopShowData.mShopPro.tTableType,
                                                                                          shopShowData.mShopPro.tGoodsId);
        }
        ownNumLabel.text = string.Format("已拥有{0}{1}[-]件", "[00FF00]", ownNum.ToString());
        priceLab.text = "单价：" + shopShowData.mShopPro.tPrice.ToString();
        buyNum = int.Parse(numInput.value);
        // Gold-priced items are paid from the gold attribute and every other price type from
        // silver; the same attribute picks the currency icon below.
        var priceAttr = shopShowData.mShopPro.tPriceType == PriceType.PRICE_TYPE_GOLD ? AttrType.ATTR_GOLD : AttrType.ATTR_SILVER;
        //货币数量
        int goldNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(priceAttr);
        //货币能购买的数量
        int canBuyNum = goldNum / shopShowData.mShopPro.tPrice;
        // Mathf.Clamp keeps the item's limit between 0 and the affordable count, e.g. limit 10
        // with 3 affordable gives 3; this path has no floor of 1, so canBuyMax can be 0.
        canBuyMax = Mathf.Clamp(shopShowData.GetLimitNum(), 0, canBuyNum);

        mMoneySprite.spriteName =  Singleton<UserDataManager>.Instance.downLoadDataManager.mUserAttrProList[priceAttr].tImg;

        this.shopShowData = shopShowData;
    }

    private void Add(GameObject sender)
    {
        // At or past the ceiling, buyNum is set to canBuyMax rather than incremented, so a ceiling
        // of 0 pulls it to 0.
        if (buyNum >= canBuyMax)
        {
            buyNum = canBuyMax;
        }
        else
        {
            buyNum++;
        }
        numInput.value = buyNum.ToString();
    }
    private void Sub(GameObject sender)
    {
        if (buyNum <= 1)
        {
            buyNum = 1;
            numInput.value = buyNum.ToString();
            return;
        }

        buyNum--;
        numInput.value = buyNum.ToString();
    }
    private void Max(GameObject sneder)
    { 
        buyNum = canBuyMax;
        numInput.value = buyNum.ToString();
    }
    public void OnSubmit() {
        // Non-numeric text falls back to 1. The value is then capped at canBuyMax and raised to 1,
        // in that order, so with canBuyMax 0 the result is 1.
        if (!int.TryParse(numInput.value, out buyNum)) {
            buyNum = 1;
        }
        //输入的数量大于最大价值，就用最大的价值。
        if (buyNum > canBuyMax) {
            buyNum = canBuyMax;
        }
        if (buyNum < 1) {
            buyNum = 1;
        }
        numInput.value = buyNum.ToString();
    }
    private void Buy(GameObject sender)
    {
        OnSubmit();

        switch (mBuyManangerTypeEnum) {
            case BuyManangerTypeEnum.BuyManangerTypeEnumShop:
                // The currency check must pass before the packet is sent and the popup closes;
                // when it fails, the popup stays open.
                if (shopShowData.mShopPro.tPriceType == PriceType.PRICE_TYPE_GOLD) {
                    if (GlobalModule.Instance.IsGoldEnough (buyNum * shopShowData.mShopPro.tPrice)) {
                        Singleton<SendPacket>.Instance.SHOP_BUY(shopShowData.mShopPro.tId, buyNum);
                        GetClose (gameObject);
                    }
                }
                else 
                {
                    if (GlobalModule.Instance.IsRequestEnough (AttrType.ATTR_SILVER, buyNum * shopShowData.mShopPro.tPrice)) {
                        Singleton<SendPacket>.Instance.SHOP_BUY (shopShowData.mShopPro.tId, buyNum);
                        GetClose (gameObject);
                    }
                }
                break;
            case BuyManangerTypeEnum.BuyManangerTypeEnumPrestige:

                // The prestige path sends without a balance check here; the quantity is bounded
                // only by canBuyMax.
                Singleton<SendPacket>.Instance.PRESTIGE_SHOP_BUY(mPrestigeShopPro.tId, buyNum);
                GetClose (gameObject);

                break;
            default:
                Debuger.LogError("Buy mBuyManangerTypeEnum err, mBuyManangerTypeEnum = " + mBuyManangerTypeEnum);
                break;
        }

    }
    private void GetClose(GameObject sneder)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
