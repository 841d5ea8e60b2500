/*
 * Purchase confirmation popup for one shop item. Init shows the icon, the name and the owned count
 * from the bag. It also shows the description, the price and a currency sprite, and stores the
 * item data and the cell that opened the popup. Buy checks gold or silver, sends the request and
 * disables the button. The buy reply re-runs the cell's Init, re-enables the button, hides the
 * popup and plays a success sound. Replies are handled only while the popup is enabled.
 */
using UnityEngine;

public class StoreBuyManager : MonoBehaviour {
	public UISprite goodsImg;//商品图标.
	public UILabel goodsName;//商品名.
	public UILabel goodsNum;//背包里的物品数目.
	public UILabel goodsDesc;//商品描述.
    public UILabel buyNum;//购买个数.
	public UISprite moneyImg;//价格图标.
	public UILabel priceLab;//价格数值.
    public GameObject grayBagdBtn;//阴影按钮.
    public GameObject buyBtn;//购买按钮.
   
	SecretShopData mStorePro;
	/// <summary>
	/// The shop cell that opened this popup. Its StoreGoodsScript is re-run after a purchase.
	/// </summary>
	GameObject mStoreGoods;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(grayBagdBtn).onClick = CloseTips;
		UIEventListener.Get(buyBtn).onClick=GetBuy;
	}//Start.
	void OnEnable()
	{
      PacketManager.OnReceiveEvent += OnReceive;
	}//OnEnable.

	void OnDisable()
	{
      PacketManager.OnReceiveEvent -= OnReceive;
	}//OnDisable.

	void OnReceive(Opcodes opCode)
	{
		switch(opCode)
		{
		case Opcodes.SECRET_SHOP_BUY:
			Debuger.Log(opCode);
			// The cell is initialised again with the same data and this popup, so it re-reads
			// tBuyNum and can update its corner marker.
			mStoreGoods.GetComponent<StoreGoodsScript>().Init(mStorePro, gameObject);
			//购买后刷新购买按钮.
			buyBtn.GetComponent<UIButton>().isEnabled=true;
			gameObject.SetActive(false);
			AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonSuccessAudio);
			break;
		}
	}//OnReceive.
    public void Init(SecretShopData storePro, GameObject storeGoods)
    {
		mStorePro=storePro;
		mStoreGoods=storeGoods;

        KitBagAtlasManager.Instance.SetSprite(goodsImg, mStorePro.mSecretShopPro.mRewardGoodPro.mCard.GetImg());
		
        int num = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(storePro.mSecretShopPro.mRewardGoodPro.mCard.GetTableType(), storePro.mSecretShopPro.mRewardGoodPro.mCard.GetId());

        goodsName.text = mStorePro.mSecretShopPro.mRewardGoodPro.mCard.GetName();
        // [00FF00] and [-] are NGUI colour markup that show the owned count in green.
        goodsNum.text ="拥有"+ "[00FF00]"+ num +"[-]"+"件";
        goodsDesc.text = mStorePro.mSecretShopPro.mRewardGoodPro.mCard.GetDesc();
		buyNum.text="购买1件";
        // A price type other than these two leaves the currency sprite unchanged.
        switch (mStorePro.mSecretShopPro.tPriceType)
        {
            case PriceType.PRICE_TYPE_SLIVER:
                moneyImg.spriteName = "biaozi001";
                break;
            case PriceType.PRICE_TYPE_GOLD:
                moneyImg.spriteName = "yuanbao";
                break;
        }
        priceLab.text = mStorePro.mSecretShopPro.tPrice.ToString();

		buyBtn.GetComponent<UIButton>().isEnabled=true;
    }//Init.
	void GetBuy(GameObject sender)
	{
		//发送购物指令. 并且刷新

        if (mStorePro.mSecretShopPro.tPriceType == PriceType.PRICE_TYPE_GOLD)
        {
            if (!GlobalModule.Instance.IsGoldEnough(mStorePro.mSecretShopPro.tPrice))
            {
                return;
            }
        }
        else
        {
            if (!GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, mStorePro.mSecretShopPro.tPrice))
            {
                return;
            }
        }

		Singleton<SendPacket>.Instance.SECRET_SHOP_BUY(mStorePro.mSecretShopPro.tId);

		// The button stays disabled until the buy reply arrives or Init runs again, so repeated
		// clicks send nothing.
		buyBtn.GetComponent<UIButton>().isEnabled=false;
	}//GetBuy.
    
    private void CloseTips(GameObject sender)
    {
        gameObject.SetActive(false);
    }
}
