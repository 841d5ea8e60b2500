/*
 * Controls one hero card. Init loads the hero for its seat and shows it face-up if it is already
 * opened, or face-down with an optional delayed grow-in. Clicking a face-down card sends the open
 * request and starts the first half of a flip, and GoOnTurn finishes the flip with the face
 * textures. Clicking a face-up card enlarges it toward a target object and lifts it above a grey
 * overlay, and ShowSkillPanel then opens the skill panel. TweenShowSkillHero(0) followed by
 * ShowSkillPanel reverses this. The buy and lock buttons send requests for seatId.
 */
using UnityEngine;
using System.Collections;


public class HeroWine : MonoBehaviour {
	//4个英雄状态
	public UITexture heroImg;
	public UITexture heroBackGround;
	public UITexture heroFrame;
	public GameObject backGround;
	
	public UISprite heroArms;
	public UISprite priceImg;
	public UISprite lockImg;
	public GameObject heroBuy;
	public GameObject lockBtn;
	public GameObject heroBtn;
	public GameObject heroThing;
	public UILabel heroName;
	public UILabel heroPrice;
	public UISprite isbuyTips;
	
	//老板娘侧showtipsparam
	public int seatId;
	
	//英雄翻转Tween
	public TweenRotation heroTweenR;
	public TweenPosition heroTweenP;
	public TweenScale heroTweenS;
	public WineRefresh mWineRefresh;
	
	//技能面板的生成管理
	public GameObject skillPanel;
	
	//显示英雄小规则
	public GameObject showTipsPanel;
	//show tips panel
	public TweenAlpha showTipsAlpha;
	public TweenScale showTipsScale;
	public GameObject showTipsCloseBtn;
	
	/// <summary>
	///英雄tips显示小规则 
	/// </summary>
	public UITexture tipsHeroTex;
	public UITexture tipsHeroBgd;
	public UITexture tipsHeroFrame;
	public UISprite tipsHeroArms;
	public UILabel tipsHeroName;
	
	//参数加载
	public Texture[] textures;
	
	
	//灰度
	public GameObject grayBagd;
	public TweenAlpha grayBagdAlpha;
	
	//更换英雄位置Obj
	public GameObject skillHeroPositionObj;
	public GameObject skillHeroPosReturnObj;
	//用于位置赋值
	Vector3 skillHeroPosition;
	
	/// <summary>
	/// 持有heroPro对象
	/// </summary>
	//HeroPro对象
	private HeroPro heroPro;
	
	//判断英雄是否翻转
	bool isCanTurn;
	//判断英雄是否放大&技能面板状态
	int isShow;
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(heroBtn).onClick = CheckHero;
		UIEventListener.Get(showTipsCloseBtn).onClick = GetCloseShowTips;
	}
	
	public void Init(bool isEnlarge) {
		// The hero comes from the downloaded list by the refresh record's id. A bought hero hides
		// the lock icon whatever tIsSelect says, and its buy button is disabled.
		heroPro = Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList[mWineRefresh.tHeroProId];
		heroArms.spriteName = heroPro.RankerTypeName;
		heroName.text = heroPro.tName;
		if(mWineRefresh.tIsSelect == 1) {
			lockImg.gameObject.SetActive(true);
		} else {
			lockImg.gameObject.SetActive(false);
		}
		
		//判断是否购买
		if(mWineRefresh.tIsBuy == 1) {
			isbuyTips.gameObject.SetActive(true);
			lockImg.gameObject.SetActive(false);

			heroBuy.GetComponent<UIButton>().isEnabled = false;
		} else {
			isbuyTips.gameObject.SetActive(false);
			heroBuy.GetComponent<UIButton>().isEnabled = true;
		}
		
		UIEventListener.Get(heroBuy).onClick = BuyHero;
		UIEventListener.Get(lockBtn).onClick = LockHero;

		heroPrice.text = "x" + heroPro.tCostOffer.ToString();
		
		// Slot 0 is the portrait, 1 the background and 2 the frame. The last two are picked by
		// colour type written as two digits, e.g. colour 3 gives "HeroTex/03" and "HeroTex/gai03".
		// GoOnTurn reuses these textures.
		textures = new Texture[3];
		textures[0] = Resources.Load("HeroTex/" + heroPro.GetImg()) as Texture;
		textures[1] = Resources.Load("HeroTex/" + ((int)heroPro.tColorType).ToString("00")) as Texture;
		textures[2] = Resources.Load("HeroTex/gai" + ((int)heroPro.tColorType).ToString("00")) as Texture;
		
		// tIsOpen 1 means the card is already revealed, so it cannot flip again and a click opens
		// the skill view instead.
		if (mWineRefresh.tIsOpen == 1) {
			isCanTurn = false;
			
			grayBagd.SetActive(true);
			heroThing.SetActive(true);
			heroArms.gameObject.SetActive(true);
			heroName.gameObject.SetActive(true);
			heroImg.mainTexture = textures[0];
			heroBackGround.mainTexture = textures[1];
			heroFrame.mainTexture = textures[2];
		} else {
			isCanTurn = true;
			//隐藏物件
			heroThing.SetActive(false);
			heroBackGround.gameObject.SetActive(false);
			heroFrame.gameObject.SetActive(false);
			heroArms.gameObject.SetActive(false);
			heroName.gameObject.SetActive(false);
			
			// Face-down: only the card back is shown, and the rotation tween is rewound to 0 so
			// OverTurn turns the card edge-on at -90 degrees.
			heroImg.mainTexture = Resources.Load("HeroTex/" + "00") as Texture;
			heroTweenR.from = new Vector3(0,0,0);
			heroTweenR.to = new Vector3(0,-90,0);
			heroTweenR.ResetToBeginning();
			
			if(isEnlarge) {
				// The grow-in starts at scale 0.1 from the background's position, converted into
				// heroBtn's local space, and Generate plays it after a delay.
				skillHeroPosition = heroBtn.transform.InverseTransformPoint(backGround.transform.position);
				heroTweenP.from = skillHeroPosition;
				heroTweenP.to = new Vector3(0, 0, 0);
				heroTweenS.from = new Vector3(0.1f, 0.1f, 1f);
				heroTweenS.to = new Vector3(1f, 1f, 1f);
				heroTweenP.ResetToBeginning();
				heroTweenS.ResetToBeginning();
				StartCoroutine(Generate());
			}
			
		}
	
	}
	
	//购买英雄按钮
	public void BuyHero(GameObject sender) {
		// The cost is heroPro.tCostOffer of item 405. The parameterless BuyHero is passed to the
		// funds check as its follow-up, and both paths send the same buy request.
		ItemPro itemPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mItemProList[405];
		if(GlobalModule.Instance.IsRequestEnough(itemPro, heroPro.tCostOffer, BuyHero)) {
			Singleton<SendPacket>.Instance.WINE_BUY_HERO(seatId);
		}
	}
	
	void BuyHero() {
		Singleton<SendPacket>.Instance.WINE_BUY_HERO(seatId);
	}
	
	//锁定英雄按钮
	public void LockHero(GameObject sender) {
		//发送锁定英雄接口
		int isSelect = 1;
		// Sends the opposite of the current lock state: 0 when locked, 1 otherwise. The local icon
		// is not changed here.
		if(mWineRefresh.tIsSelect == 1) {
			isSelect = 0;
		} else {
			isSelect = 1;
		}
		Singleton<SendPacket>.Instance.WINE_SELECT_HERO(seatId, isSelect);
	}
	
	//获取点击角色
	void CheckHero(GameObject sender) {
		// Face-down cards send the open request and rotate to -90 degrees; GoOnTurn later fills in
		// the face. Face-up cards start the enlarge with isShow 1 and disable the collider, so the
		// card cannot be clicked again until DepthShowSkillHeroreduce re-enables it.
		if(isCanTurn) {
			Singleton<SendPacket>.Instance.WINE_OPEN_CARD(seatId);
			OverTurn();
			AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonSuccessAudio);
		} else {
			//显示技能面板,发送面板显示协议,合并以下步骤
			heroThing.SetActive(false);
			skillHeroPosition = heroBtn.transform.InverseTransformPoint(skillHeroPositionObj.transform.position);
			
			isShow = 1;
			heroBtn.collider.enabled = false;
			TweenShowSkillHero(isShow);
			
			//新手指导触发
			if(Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum == GuildeProIdEnum.NONE)
				return;
			GameObject findNovice = GameObject.FindGameObjectWithTag("Novice");
			if(findNovice != null) {
				findNovice.transform.parent = GameObject.FindGameObjectWithTag("PopViewParent").transform;
				NoviceLead.instance.PlayQueue();
			}
			
		}
	}
	
	//滑动技能面板方法
	//1, 轨迹上下滑动 2, 自身尺寸放缩 3, 英雄位置上下滑动 4, 边框英雄整体显示灰度
	public void TweenShowSkillHero(int showNum) {
		// showNum 1 raises the depth by 20, moves the card from its centre to skillHeroPosition,
		// scales it to 1.42 and fades the grey overlay in. Any other value recomputes the target
		// from skillHeroPosReturnObj, shows the image parts again and plays the reverse, from 1.42
		// back to 1. isShow keeps showNum for ShowSkillPanel.
		isShow = showNum;
		if(showNum == 1) {
			DepthShowSkillHeroAdd();
			heroTweenP.from = new Vector3(0, 0, 0);
			heroTweenP.to = skillHeroPosition;
			heroTweenS.from = new Vector3(1f, 1f, 1f);
			heroTweenS.to = new Vector3(1.42f, 1.42f, 1f);
			grayBagdAlpha.from = 0;
			grayBagdAlpha.to = 1;
			
		} else {
			
			skillHeroPosition = heroBtn.transform.InverseTransformPoint(skillHeroPosReturnObj.transform.position);
			heroImg.gameObject.SetActive(true);
			heroBackGround.gameObject.SetActive(true);
			heroFrame.gameObject.SetActive(true);
			
			heroTweenP.from = skillHeroPosition;
			heroTweenP.to = new Vector3(0, 0, 0);
			heroTweenS.from = new Vector3(1.42f, 1.42f, 1f);
			heroTweenS.to = new Vector3(1f, 1f, 1f);
			grayBagdAlpha.from = 1;
			grayBagdAlpha.to = 0;
		}
		
		heroTweenP.ResetToBeginning();
		heroTweenS.ResetToBeginning();
		grayBagdAlpha.ResetToBeginning();
		
		heroTweenP.PlayForward();
		heroTweenS.PlayForward();
		grayBagdAlpha.PlayForward();
	}
	
	//面板加载
	public void ShowSkillPanel() {
		// With isShow 1 the skill panel opens for this hero and the card image is hidden. With 0
		// the depth boost is undone. With 2, set by Generate, nothing happens.
		if(isShow == 1) {
			skillPanel.SetActive(true);
			skillPanel.GetComponent<SkillPanelScript>().Init(heroPro, gameObject);
			heroImg.gameObject.SetActive(false);
			heroBackGround.gameObject.SetActive(false);
			heroFrame.gameObject.SetActive(false);
		} else if(isShow == 0) {
			DepthShowSkillHeroreduce();
		}
	}
	//显示边框层级增加，遮罩被降低
	void DepthShowSkillHeroAdd() {
		// Each call must be paired with exactly one DepthShowSkillHeroreduce. Both shift the depth
		// by a fixed 20, so an unpaired call leaves the depths offset.
		heroImg.depth += 20;
		heroBackGround.depth += 20;
		heroFrame.depth += 20;
		heroArms.depth += 20;
		heroName.depth += 20;
		
		grayBagd.GetComponent<UISprite>().depth += 20;
	}
	
	//显示边框层级还原，遮罩抬高
	void DepthShowSkillHeroreduce() {
		heroImg.depth -= 20;
		heroBackGround.depth -= 20;
		heroFrame.depth -= 20;
		heroArms.depth -= 20;
		heroName.depth -= 20;
		
		grayBagd.GetComponent<UISprite>().depth -= 20;
		heroBtn.collider.enabled = true;
		heroThing.SetActive(true);
	}
	
	//Turn效果
	void OverTurn() {
		heroTweenR.PlayForward();
	}
	
	/// <summary>
	/// 放大后的效果
	/// </summary>
	/// <returns>The generate.</returns>
	IEnumerator Generate() {
		// isShow 2 keeps ShowSkillPanel from acting on this grow-in; the 2.3-second wait delays
		// the start of the tween.
		isShow = 2;
		yield return new WaitForSeconds(2.3f);
		heroTweenP.PlayForward();
		heroTweenS.PlayForward();
	}
	
	//所有老板娘均翻开时效果，所有正反面显示
	public void GoOnTurn() {
		
		//先判断老板娘是否已经翻过，没翻过请重新让他翻过
		if(isCanTurn) {
			// Runs only for cards still face-down. The face textures are applied and the rotation
			// goes from 90 to 0, finishing the turn that stopped at -90. isCanTurn is then
			// cleared, so a second call does nothing.
			heroThing.SetActive(true);
			heroArms.gameObject.SetActive(true);
			heroName.gameObject.SetActive(true);
			heroBackGround.gameObject.SetActive(true);
			heroFrame.gameObject.SetActive(true);
			heroImg.mainTexture = textures[0];
			heroBackGround.mainTexture = textures[1];
			heroFrame.mainTexture = textures[2];
			
			//翻转效果
			heroTweenR.from = new Vector3(0,90,0);
			heroTweenR.to = new Vector3(0,0,0);
			heroTweenR.ResetToBeginning();
			heroTweenR.PlayForward();
			
			isCanTurn = false;
		}
	}
	
	public void ShowHeroTips() {
		showTipsPanel.SetActive(true);
		// The portrait here uses tImgName directly, while the background and frame use the same
		// colour-type names as Init. The panel grows from half size while it fades in.
		tipsHeroTex.mainTexture = Resources.Load("HeroTex/" + heroPro.tImgName) as Texture;
		tipsHeroBgd.mainTexture = Resources.Load("HeroTex/" + ((int)heroPro.tColorType).ToString("00")) as Texture;
		tipsHeroFrame.mainTexture = Resources.Load("HeroTex/gai" + ((int)heroPro.tColorType).ToString("00")) as Texture;
		tipsHeroArms.spriteName = heroPro.RankerTypeName;
		tipsHeroName.text = heroPro.tName;
		showTipsAlpha.from = 0;
		showTipsAlpha.to = 1;
		showTipsScale.from = new Vector3(0.5f, 0.5f, 1);
		showTipsScale.to = new Vector3(1f, 1f, 1);
		showTipsAlpha.ResetToBeginning();
		showTipsScale.ResetToBeginning();
		showTipsAlpha.PlayForward();
		showTipsScale.PlayForward();
	}
	
	private void GetCloseShowTips(GameObject sender) {
		showTipsPanel.SetActive(false);
	}
}
