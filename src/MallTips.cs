/*
 * Shows one shop item's name, description and icon in a detail panel that Init fills. Clicking the
 * backdrop or the confirm button hides the panel rather than destroying it, so Commodity entries
 * can reuse it.
 */
using UnityEngine;

/// <summary>
/// 显示物品详情
/// </summary>
public class MallTips : MonoBehaviour {

    public GameObject agreeBtn;
    public GameObject grayBagd;

    public UILabel nameLab;
    public UILabel explanaLab;
    public UISprite comImg;
    public ShopShowData mShopShowData;
    

	// Use this for initialization
	void Start () {
        UIEventListener.Get(grayBagd).onClick = GetCloseSeeInfo;
        UIEventListener.Get(agreeBtn).onClick = GetCloseSeeInfo;
    }

    public void Init(ShopShowData shopShowData)
    {
        mShopShowData = shopShowData;
        nameLab.text = shopShowData.mName;
        explanaLab.text =shopShowData.mDesc;
        KitBagAtlasManager.Instance.SetSprite(comImg, shopShowData.mImg);
    }

    public void GetCloseSeeInfo(GameObject sender)
    {
        gameObject.SetActive(false);
    }
}
