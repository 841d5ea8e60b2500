/*
 * One shop item cell. Init fills the icon, the name, an "X" count, the currency sprite and the
 * price. It shows a corner marker when the item's buy count is above zero. A click opens the
 * shared buy popup with this cell and plays a click sound, but only while the marker is hidden.
 */
using UnityEngine;

public class StoreGoodsScript : MonoBehaviour {
 
    public UISprite goodsImg;
   
    public UILabel nameLab;
   
    public UILabel numLab;
   
    public UISprite moneyImg;
 
    public UILabel priceLab;

    public GameObject tips;

    /// <summary>
    /// The buy popup supplied by Init, which must carry a StoreBuyManager component.
    /// </summary>
    GameObject mBuyTips;

    SecretShopData mStorePro;

	// Use this for initialization
	void Start () {
		UIEventListener.Get (gameObject).onClick = GetBuy;
	}//Start.

    public void Init(SecretShopData storePro,GameObject buyTips)
    {
		mStorePro=storePro;
		mBuyTips=buyTips;
        KitBagAtlasManager.Instance.SetSprite(goodsImg, mStorePro.mSecretShopPro.mRewardGoodPro.mCard.GetImg());
        nameLab.text = mStorePro.mSecretShopPro.mRewardGoodPro.mCard.GetName();
        numLab.text ="X"+ mStorePro.mSecretShopPro.mRewardGoodPro.mRewardNum.ToString();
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
        //增加商品角落物品是否标记
        if (mStorePro.tBuyNum > 0)
        {
            tips.SetActive(true);
        }
        else
            tips.SetActive(false);
    }//Init.

    private void GetBuy(GameObject sender)
    {
        if (!tips.activeSelf)
        {
            // The popup is activated before its Init, so its OnEnable has subscribed to replies
            // before the data is set.
            mBuyTips.SetActive(true);
            mBuyTips.GetComponent<StoreBuyManager>().Init(mStorePro, this.gameObject);
            AudioManager.Instance.PlayAudio(1007);
        }
    }
}
