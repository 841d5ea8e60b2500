/*
 * Shows the result of a lucky-box draw. Init fills a grid with one item per reward, hides them all
 * once the grid has laid out, then plays the chest animator. ShowGoods, ChostObjMove and
 * ChostStarMove are called through ShowShostScript. ShowGoods flies a copy toward the next item's
 * slot, and HideMoveObj reveals that slot, then either moves on to the next reward or stops on a
 * hero card to show its tips. When every reward is shown, the retry and confirm buttons appear:
 * retry goes to WineManager, and confirm resets and hides this panel.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ChostScript : MonoBehaviour {
	//井底物品预制
	public UISprite pirceImg;
	public GameObject BtnObj;
	public GameObject againBtn;
	public GameObject okBtn;
	public UILabel Price;
	public UILabel AgainLab;
	
	public UISprite light;
	public UISprite backGround;
	public UIGrid grid;
	public GameObject goods;
	public GameObject moveObj;
	public TweenAlpha objA;
	public TweenPosition objP;
	public TweenScale objS;
	
	public GameObject closeBtn;
	public GameObject obstacle;
	
	//奖励抽屉动画参数
	public Animator chostObj;
	public Animator allStarObj;
	public GameObject StarObj;
	public TipsShowScript tipsScript;
	
	
	
	/// <summary>
	/// 金色星星参数赋值, 全部星星一起动, 单个动, 停顿, 偏移量
	/// </summary>
	public TweenPosition chostTween;
	public TweenScale chostTweenS;
	public TweenScale ChostStarS;
	public TweenAlpha stopStarTween;
	public UISprite[] stopStar;
	
	public TweenScale[] stars01;
	public TweenPosition[] starP;
	
	public WineManager mWineManager;
	
	//存储奖励的物品和管理的列表
	private List<RewardGoodPro> mGoodProist = new List<RewardGoodPro>();
	/// <summary>
	/// Item widgets are kept across draws and reused by position. The list only grows, and entries
	/// past the current reward count stay hidden.
	/// </summary>
	private List<WineGoodsScrpit> mGoodList;
	
	//抽奖宝箱管理
	private LuckyBoxData mLuckBoxData;
	
	/// <summary>
	/// Position of the next reward to reveal; ShowGoods treats index equal to the reward count as
	/// the end of the sequence.
	/// </summary>
	private int index;
	private int isfin;
	private bool gold;	//判断是否是金宝箱
	
	private bool isOne;	//判断是抽1次还是10次
	void Start () {
		UIEventListener.Get(againBtn).onClick = GetAgain;
		UIEventListener.Get(okBtn).onClick = GetClose;
	}
	
	/// <summary>
	/// isgold selects the red star, light and price art. OneOrTen true means a single draw and
	/// decides both the retry label and which price ShowGoods shows at the end. mPrice is not read
	/// here.
	/// </summary>
	public void Init(LuckyBoxData LuckBoxData, bool isgold, int mPrice, bool OneOrTen) {
		if(mGoodList == null) {
			mGoodList = new List<WineGoodsScrpit>();
		}
		
		HideAllOfChostObj();
		
		mLuckBoxData = LuckBoxData;
		chostObj.gameObject.SetActive(false);
		allStarObj.gameObject.SetActive(false);
		
		// The sprite loops run only when the first star still has the other colour, so repeated
		// draws of the same box type skip the reassignment.
		if(isgold) {
			if(starP[0].GetComponent<UISprite>().spriteName != "rStar") {
				for(int i = 0; i < starP.Length; i++){
					starP[i].GetComponent<UISprite>().spriteName = "rStar";
				}
				for(int i = 0; i < stopStar.Length; i++) {
					stopStar[i].spriteName = "rStar";
				}
			}
			light.spriteName = "redLight01";
			backGround.spriteName = "redLight02";
			
			pirceImg.spriteName = "yuanbao";
			gold = true;
			
			isOne = OneOrTen;
			if(isOne) {
				AgainLab.text = "再抽一次";
			} else {
				AgainLab.text = "再抽十次";
			}
		}else{
			if(starP[0].GetComponent<UISprite>().spriteName != "gStar") {
				for(int i = 0; i < starP.Length; i++){
					starP[i].GetComponent<UISprite>().spriteName = "gStar";
				}
				for(int i = 0; i < stopStar.Length; i++) {
					stopStar[i].spriteName = "gStar";
				}
			}
			light.spriteName = "blueLight01";
			backGround.spriteName = "blueLight02";
			
			pirceImg.spriteName = "biaozi001";
			gold = false;
			
			isOne = OneOrTen;
			if(isOne) {
				AgainLab.text = "再抽一次";
			} else {
				AgainLab.text = "再抽十次";
			}
		}
		pirceImg.MakePixelPerfect();
		index = 0;
		
		List<RewardGoodPro> goodPro = Singleton<UserDataManager>.Instance.mLuckyBoxDataManager.mRewardGoodProList;
		int goodIndex = 0;
		
		// The grid is invisible while items are added and laid out, and becomes visible again in
		// the onReposition callback.
		grid.GetComponent<UIWidget>().alpha = 0;
		foreach(RewardGoodPro item in goodPro) {
			if(goodIndex < mGoodList.Count) {
				mGoodList[goodIndex].gameObject.SetActive(true);
				mGoodList[goodIndex].Init(item);
				// Zero-padded names keep string order equal to draw order past nine, e.g. reward 7
				// becomes "0007" and 10 becomes "0010", which sorts after "0009".
				mGoodList[goodIndex].gameObject.name = goodIndex.ToString("0000");
			} else {
				GameObject obj= Instantiate(goods) as GameObject;
				WineGoodsScrpit itemChost = obj.GetComponent<WineGoodsScrpit>();
				
				obj.transform.parent = grid.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = goods.transform.localScale;
			
				itemChost.Init(item);
				mGoodList.Add(itemChost);
				obj.name = goodIndex.ToString("0000");
			}
			mGoodProist.Add(item);
			goodIndex ++;
		}
		
		grid.repositionNow = true;
		// After layout, all items are hidden so they can be revealed one at a time, and only then
		// does the chest animation start.
		grid.onReposition = delegate() {
			grid.GetComponent<UIWidget>().alpha = 1;
			for(int i = 0; i < mGoodList.Count; i ++) {
				mGoodList[i].gameObject.SetActive(false);
			}
			
			chostObj.enabled = true;
			chostObj.gameObject.SetActive(true);
			chostObj.Play("Chost Animation");
			
		};
		
	}
	
	/// <summary>
	/// Each reveal step starts here. Once index has passed the last reward, the buttons are shown,
	/// the blocker is removed, and the price for the same draw size is displayed.
	/// </summary>
	public void ShowGoods() {
		if(index < mGoodProist.Count) {
			MoveObj(mGoodList[index].transform.localPosition);
		} else {
			BtnObj.SetActive(true);
			obstacle.SetActive(false);
			if(isOne) {
				Price.text = mLuckBoxData.GetPriceOneStr();
			} else {
				Price.text = mLuckBoxData.GetPriceTenStr();
			}
		}
	}
	
	/// <summary>
	/// The copy scales from 0 to 2 and fades in while it travels from (0,160,0) to the item slot at
	/// pos; (0,160,0) is the height the lid tween in ChostObjMove rises to.
	/// </summary>
	private void MoveObj(Vector3 pos) {
		moveObj.SetActive(true);
		objS.from = new Vector3(0,0,1);
		objS.to = new Vector3(2,2,1);
		objA.from = 0;
		objA.to = 1;
		objP.from = new Vector3(0,160,0);
		objP.to = pos;
		objA.ResetToBeginning();
		objP.ResetToBeginning();
		objS.ResetToBeginning();
		objA.PlayForward();
		objP.PlayForward();
		objS.PlayForward();
	}
	
	//井底盖子上下移动动画
	public void ChostObjMove() {
		
		stopStarTween.gameObject.SetActive(true);
		
		chostTween.from = new Vector3(0,0,0);
		chostTween.to = new Vector3(0,160,0);
		
		chostTweenS.from = new Vector3(1,1,1);
		chostTweenS.to = new Vector3(0.7f,0.7f,0.7f);
		
		stopStarTween.from = 0;
		stopStarTween.to = 1;
		
		chostTween.ResetToBeginning();
		chostTweenS.ResetToBeginning();
		stopStarTween.ResetToBeginning();
		
		stopStarTween.PlayForward();
		chostTween.PlayForward();
		chostTweenS.PlayForward();

	}
	
	public void ChostStarMove() {
		// Uses the same index for stars01, so stars01 needs at least as many entries as starP.
		// Each star snaps back to its start position and scale before replaying, so every draw
		// begins from the same state.
		for(int i = 0; i < starP.Length; i++) {
			starP[i].transform.localPosition = starP[i].from;
			starP[i].ResetToBeginning();
			starP[i].PlayForward();
			
			stars01[i].transform.localScale = Vector3.one;
			stars01[i].ResetToBeginning();
			stars01[i].PlayForward();
		}
		
		allStarObj.enabled = true;
		allStarObj.gameObject.SetActive(true);
		allStarObj.Play("AllMoveStarAnimation");
		
		ChostStarS.from = new Vector3(0,0,1);
		ChostStarS.to = new Vector3(1.2f,1.2f,1);
		ChostStarS.ResetToBeginning();
		ChostStarS.PlayForward();
	}
	
	/// <summary>
	/// Reveals the current slot. For a hero reward it shows the tips panel and advances index
	/// without calling ShowGoods, so the sequence waits until ShowGoods is called again; other
	/// rewards advance and continue at once. If a guide step is active, the guide queue resumes.
	/// </summary>
	public void HideMoveObj() {
		moveObj.SetActive(false);
		mGoodList[index].gameObject.SetActive(true);
		
		
		if(index < mGoodProist.Count) {
			if(mGoodProist[index].mCard.GetTableType() == TableType.TABLE_TYPE_HERO) {
				tipsScript.gameObject.SetActive(true);
				tipsScript.Init(mGoodProist[index], 1);
				index ++;
				
				//判断新手引导
				if(NoviceLead.instance != null && Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum != GuildeProIdEnum.NONE) {
					Debuger.Log("继续");
					NoviceLead.instance.PlayQueue();
				}
			} else {
				index ++;
				ShowGoods();
			}
		}
	}
	
	void GetAgain(GameObject sender) {
		//这里重复发送抽奖协议
		mWineManager.ClickAgainBtn();
	}
	
	//消除所有动画参数值
	void HideAllOfChostObj() {
		// Returns the panel to its pre-draw state: items hidden, lid tweens rewound, stars and
		// buttons off, blocker on and the reward list emptied. Init calls it before filling, and
		// the close button calls it too.
		for(int i = 0; i < mGoodList.Count; i++) {
			mGoodList[i].gameObject.SetActive(false);
		}
		chostTween.from = new Vector3(0,0,0);
		chostTween.to = new Vector3(0,160,0);
		
		chostTweenS.from = new Vector3(1,1,1);
		chostTweenS.to = new Vector3(0.7f,0.7f,0.7f);
		
		stopStarTween.gameObject.SetActive(false);
		StarObj.SetActive(false);
		BtnObj.SetActive(false);
		obstacle.SetActive(true);
		
		chostTween.ResetToBeginning();
		chostTweenS.ResetToBeginning();
		mGoodProist.Clear();
	}
	
	/// <summary>
	/// Resetting before deactivating means reopening the panel shows no items from the previous
	/// draw.
	/// </summary>
	void GetClose(GameObject sender) {
		HideAllOfChostObj();
		gameObject.SetActive(false);
	}
}
