/*
 * Drives one lucky-box card. Init picks gold or silver styling from the box's currency attribute,
 * fills in prices and description, and starts a once-a-second refresh of the single-draw price and
 * cooldown text. Each of the two buttons stores the box, price and draw size on WineManager, then
 * sends a one-draw or ten-draw request only when the player has enough gold or silver.
 */
using UnityEngine;
using System.Collections;

public class GoldBoxScript : MonoBehaviour {
	//右侧宝箱
	
	//右侧宝箱预制
	public UITexture backGround;
	public UISprite btnBagd01;
	public UISprite btnBagd02;
	public UILabel freeCD;
	public UISprite freeImg;
	public UILabel freePrice;
	public GameObject onceBtn;
	public UILabel desc;
	public UISprite tenImg;
	public UILabel tenPrice;
	public GameObject tenBtn;
	public ChostScript chostScript;
	
	/// <summary>
	/// 抽奖管理器
	/// </summary>
	private WineManager mWineManager;
	
	//宝箱类型转成bool
	private bool mTag;
	//宝箱抽1次必须交换的现钱
	private int priceOne;
	//宝箱抽10次必须交换的现钱
	private int priceTen;
	
	//其它管理
	private GameObject chostInfo;
	/// <summary>
	/// 管理宝箱数据
	/// </summary>
	private LuckyBoxData mLuckBoxData;
	
	void Start () {
		UIEventListener.Get(onceBtn).onClick = ShowOneGoods;
		UIEventListener.Get(tenBtn).onClick = ShowTenGoods;
	}
	
	/// <summary>
	/// Loops until the object is deactivated or destroyed, which stops its coroutines; each Init
	/// call starts another loop.
	/// </summary>
	IEnumerator CdCountDown() {
		while(true) {
			CountDownStr();
			yield return new WaitForSeconds(1);
		}	
	}
	
	void CountDownStr() {
		// The price shows green when its text equals the free label and white otherwise. priceOne
		// is refreshed here as well, so it follows the cooldown, while priceTen is set only once
		// in Init.
		if(mLuckBoxData.GetPriceOneStr() == "免费") {
			freePrice.color = Color.green;
		} else {
			freePrice.color = Color.white;
		}
		
		freePrice.text = mLuckBoxData.GetPriceOneStr();
		priceOne = mLuckBoxData.GetPriceOne();
		freeCD.text = mLuckBoxData.GetCountDownStr();

	}
	
	public void Init(LuckyBoxData luckBoxData, WineManager wineManger) {
		mWineManager = wineManger;
		mLuckBoxData = luckBoxData;
		// Gold-currency boxes get mTag true and the second tutorial tag on the single-draw button;
		// all other boxes are handled as silver.
		if(mLuckBoxData.mLuckyBoxPro.mUserAttrPro.tId == AttrType.ATTR_GOLD) {
			onceBtn.GetComponentInChildren<UISprite>().tag = "SecondHero";
			btnBagd01.spriteName = "hangse";
			btnBagd02.spriteName = "hangse";
			backGround.mainTexture = Resources.Load("LuckBoxBackGround/huangjinbaoxiang") as Texture;
			mTag = true;
		} else {
			onceBtn.GetComponentInChildren<UISprite>().tag = "FirstHero";
			btnBagd01.spriteName = "lanse";
			btnBagd02.spriteName = "lanse";
			backGround.mainTexture = Resources.Load("LuckBoxBackGround/qingtongbaoxiang") as Texture;
			mTag = false;
		}
		freeImg.spriteName = luckBoxData.mLuckyBoxPro.mUserAttrPro.GetImg();
		CountDownStr();
		
		desc.text = luckBoxData.mLuckyBoxPro.tSureRewardDesc;

		//连抽
		tenImg.spriteName = luckBoxData.mLuckyBoxPro.mUserAttrPro.GetImg();
		tenPrice.text = luckBoxData.GetPriceTenStr();
		priceTen = luckBoxData.GetPriceTen();
		
		StartCoroutine(CdCountDown());
		//原始尺寸
		freeImg.MakePixelPerfect();
		tenImg.MakePixelPerfect();
	}
	
	private void ShowOneGoods(GameObject sender) {
		// WineManager receives the draw context before the funds check, so these fields change
		// even when no request is sent.
		mWineManager.gold = mTag;
		mWineManager.price = priceOne;
		mWineManager.one = true;
		mWineManager.mLuckBoxPro = mLuckBoxData;
		if(mTag) {
			// Gold boxes check gold and all others check silver, both against the current
			// single-draw price.
			if(GlobalModule.Instance.IsGoldEnough(mLuckBoxData.GetPriceOne())) {
				Singleton<SendPacket>.Instance.LUCKY_BOX_GET_REWARD_ONE(mLuckBoxData.mLuckyBoxPro.tId);
			}
		} else {
			if(GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, mLuckBoxData.GetPriceOne())) {
				Singleton<SendPacket>.Instance.LUCKY_BOX_GET_REWARD_ONE(mLuckBoxData.mLuckyBoxPro.tId);
			}
		}
	}
	private void ShowTenGoods(GameObject shender) {
		mWineManager.gold = mTag;
		mWineManager.price = priceTen;
		mWineManager.one = false;
		mWineManager.mLuckBoxPro = mLuckBoxData;
		// Same as the single draw, with the ten-draw price and request.
		if(mTag) {
			if(GlobalModule.Instance.IsGoldEnough(mLuckBoxData.GetPriceTen())) {
				Singleton<SendPacket>.Instance.LUCKY_BOX_GET_REWARD_TEN(mLuckBoxData.mLuckyBoxPro.tId);
			}
		} else {
			if(GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, mLuckBoxData.GetPriceTen())) {
				Singleton<SendPacket>.Instance.LUCKY_BOX_GET_REWARD_TEN(mLuckBoxData.mLuckyBoxPro.tId);
			}
		}
	}
}
