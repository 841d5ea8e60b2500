/*
 * Fills one shop entry from a ShopShowData: Init sets the icon, name and price, then calls Change,
 * which sets the limit text and enables or disables the buy button. The buy button opens a
 * BuyEnsurePanel pop-up initialised with the same data. The entry button shows the shared detail
 * panel that Init received. Init must run before any click or Change call, because they all read
 * mShopShowData.
 */
using UnityEngine;

public class Commodity : MonoBehaviour
{

    public GameObject buyBtn;
    public GameObject comBtn;
    public UISprite comImg;
    public UILabel comName;
    public UILabel priceLab;
    public UILabel limit;
    private string explana;

    public ShopShowData mShopShowData;
    public GameObject mSeeInfo;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(buyBtn).onClick = GetBuy;
        UIEventListener.Get(comBtn).onClick = GetSeeInfo;
    }

    public void GetBuy(GameObject sender)
    {
        ShowGetBuyWindow();
    }

    private void ShowGetBuyWindow()
    {
        GameObject newPop = PopViewManager.CreatePopPanel("Lobby/BuyEnsurePanel");
        BuyManager newb = newPop.GetComponent<BuyManager>();
        newb.Init(mShopShowData);
    }

    public void GetSeeInfo(GameObject sender)
    {
        mSeeInfo.SetActive(true);
        mSeeInfo.GetComponent<MallTips>().Init(mShopShowData);
    }

    public void Init(ShopShowData shopShowData, GameObject seeInfo)
    {
        mShopShowData = shopShowData;
        mSeeInfo = seeInfo;

        KitBagAtlasManager.Instance.SetSprite(comImg, mShopShowData.mImg);
        comName.text = mShopShowData.mName;

        priceLab.text = mShopShowData.mShopPro.tPrice.ToString();
        explana  = mShopShowData.mDesc;
        Change();
    }

    public void Change()
    {
        limit.text = mShopShowData.GetLimitStr();
        // Change runs again after a purchase, so it sets isEnabled in both directions rather than
        // only disabling the button.
        if (!mShopShowData.IsNeedShowBuyBtn())
        {
            buyBtn.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            buyBtn.GetComponent<UIButton>().isEnabled = true;
        }
    }
}
