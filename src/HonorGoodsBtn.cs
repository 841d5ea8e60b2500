/*
 * One item in the prestige shop grid. It shows the card's name, icon and price, opens a buy
 * confirmation panel when clicked, and refreshes its price label when a buy packet names this
 * item.
 */
using UnityEngine;

public class HonorGoodsBtn : MonoBehaviour
{
	public UILabel mName;
	public UILabel mCostPrestige;
	public UISprite mUISprite;
	private PrestigeShopPro mPrestigeShopPro;
	void Start()
	{

	}

	public void Init ( PrestigeShopPro prestigeShopPro )
	{
		mPrestigeShopPro = prestigeShopPro;
		mName.text = prestigeShopPro.mRewardGoodPro.mCard.GetName();
		KitBagAtlasManager.Instance.SetSprite ( mUISprite, prestigeShopPro.mRewardGoodPro.mCard.GetImg() );
		Change();
	}
	
	private void Change ()
	{
		// Limited items append bought/limit: a cost of 200, 1 bought and a limit of 5 gives
		// "200(1/5)". With no purchase record, the bought count is 0.
		if ( mPrestigeShopPro.tBuyLimit > 0 ) {
			string format = "{0:D}({1:D}/{2:D})";
			int buyNum = 0;
			if ( Singleton<UserDataManager>.Instance.mPrestigeShopManager.mPrestigeShopDataDic.ContainsKey ( mPrestigeShopPro.tId ) ) {
				buyNum = Singleton<UserDataManager>.Instance.mPrestigeShopManager.mPrestigeShopDataDic[mPrestigeShopPro.tId].tBuyNum;
			}
			mCostPrestige.text =  string.Format(format, mPrestigeShopPro.tCostPrestige, buyNum, mPrestigeShopPro.tBuyLimit);
		} else {
			mCostPrestige.text = mPrestigeShopPro.tCostPrestige.ToString();
		}
	}
	
	/// <summary>
	/// Called through NGUI's OnClick message. It creates the confirmation panel and hands it this
	/// item.
	/// </summary>
	private void OnClick ()
	{
		GameObject obj = PopViewManager.CreatePopPanel ( "Lobby/BuyEnsurePanel" );
		BuyManager mBuyManager = obj.GetComponent<BuyManager>();
		mBuyManager.InitPrestigeBuy ( mPrestigeShopPro );
	}
	
	void OnEnable ()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	void OnDisable ()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}
	
	void OnReceive ( Opcodes protocolID )
	{
		switch ( protocolID ) {
		case Opcodes.PRESTIGE_SHOP_BUY:
			// Only the button whose id matches the last bought id updates its label.
			if ( Singleton<UserDataManager>.Instance.mPrestigeShopManager.mBuyPrestigeShopProId == mPrestigeShopPro.tId ) {
				Change();
			}
			break;
		}
	}
}
