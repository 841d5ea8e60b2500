/*
 * Drives the hero evolve panel. Init fills before and after labels and sprites from a HeroData,
 * caches current and next-tier stats, and GetEvolveList builds one to three material slots from
 * the hero's turn data. ShowEquipList switches to step two, listing drop sources for a required
 * item, and ShowHeroList to step three, where checked hero ids are written into list. Evolve sends
 * HERO_TURN with that list, and the HERO_TURN reply opens the success popup with the cached stats,
 * re-inits this panel and refreshes the other hero views. The Left and Right tweened panels slide
 * the formula view in and out.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroEvolveManager : MonoBehaviour {
    public GameObject backGroud;
	public UILabel beforeLv;
	public UILabel afterLv;
	public UISprite beforeHead;
	public UISprite afterHead;
	public UISprite beforeBack;
	public UISprite afterBack;
	
	public UISprite heroHead;
	public UISprite heroType;
	public UISprite heroHead2;
	public UISprite heroType2;
	
	public UILabel atkGrow;
	public UILabel HpGrow;
	public UILabel defGrow;
	public UIButton ShowFormula;
	
	public HeroData heroData;
	
	public GameObject Step1;
	public GameObject Step2;
	public GameObject Step3;
	
	public EvolvePosition prefab1;
	
	public Transform tran1;
	public Transform tran2;
	public Transform tran3;
	
	public UISprite line;
	public UISprite line1;

	public UILabel Cost;
	public UIButton EvolveBtn;
	
	public HeroShowManger equipManagement;
	
	public GameObject toggle1;
	public GameObject toggle2;
	
	public UIButton levelUpBtn;
	
	public GameObject Left;
	public GameObject Right;
	
	/// <summary>
	/// Slot objects spawned by OneEvolve, TwoEvolve and ThreeEvolve; Init destroys every entry at
	/// its start before new slots are built.
	/// </summary>
	List<GameObject> prefablist=new List<GameObject>();
		
	public UILabel BeforeText;
	public UISprite BeforeSprite;
	public UISprite BeforeHead;
	
	public UISprite AfterSprite;
	public UISprite AfterHead;
	
	public UILabel Tip;
    public UISprite heroStar1;
    public UISprite heroStar2;

    public GameObject IsCanLp;
    public GameObject IsCanEvo;
    /// <summary>
    /// Current-tier atk, hp and defend cached by Init, paired with the next-tier values below, and
    /// passed to the success popup in that order. They are refreshed only when a next tier exists.
    /// </summary>
    private int TempAtk;
    private int TempHp;
    private int TempDefend;
    private int TempAtk2;
    private int TempHp2;
    private int TempDefend2;
	/// <summary>
	/// Hero ids chosen as evolve material; filled by HeroEvolveList.GetSelectNum and sent with
	/// HERO_TURN.
	/// </summary>
	public List<int> list=new List<int>();
	
	/// <summary>
	/// Shows or hides the two hint markers from the hero's level-up and evolve flags; it runs from
	/// Init and again on each HERO_ADD reply.
	/// </summary>
	void IsCanShow(){
        if (heroData.IsCanLevelUp)
        {
		    IsCanLp.SetActive(true);
		}
		else
		{
		    IsCanLp.SetActive(false);
		}
		if (heroData.IsCanEvolve)
		{
		    IsCanEvo.SetActive(true);
		}
		else
		{
		    IsCanEvo.SetActive(false);
		}
    }

    /// <summary>
    /// The packet handler is attached only while enabled, so a hidden panel ignores replies and a
    /// destroyed one leaves no handler on the static event.
    /// </summary>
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
            case Opcodes.HERO_TURN:
                Debuger.Log("sucess");
                // The popup is built before Init(heroData) runs, so it receives the stats cached
                // before this evolve: TempAtk, TempHp and TempDefend as before, the three *2
                // values as after.
                GameObject go=PopViewManager.CreatePopPanel("Lobby/HeroEvolveSuccess");
                go.GetComponent<HeroEvolveSuccess>().Init(heroData, new int[] { TempAtk, TempHp, TempDefend, TempAtk2, TempHp2, TempDefend2 });
                // Re-init rebuilds labels and slots for the hero and recaches the stats for the
                // next evolve.
                Init(heroData);
                EvolveCompelete();

                // Playing both tweens in reverse slides the formula panels back out after a
                // successful evolve.
                Left.GetComponent<TweenPosition>().PlayReverse();
                Right.GetComponent<TweenPosition>().PlayReverse();
                HeroShowManger.instance.InitHeroDetail();
                break;
            case Opcodes.HERO_ADD:
                IsCanShow();
                break;
        }
    }
	
	void EvolveCompelete(){  
		
		equipManagement.UpdateHeroInf(heroData);
		

        SelectHeroManager.instance.Init();
	}
	
	// Use this for initialization
    void Start () {
        UIEventListener.Get(backGroud).onClick = Close;
		UIEventListener.Get(EvolveBtn.gameObject).onClick=Evolve;
		UIEventListener.Get(toggle1.gameObject).onClick=ShowStep1;
		UIEventListener.Get(levelUpBtn.gameObject).onClick=ShowLevelUp;
		UIEventListener.Get(ShowFormula.gameObject).onClick=ShowFormulaPanel;
		// Both the level-up button and the current-tier sprite open the level-up popup; ShowStep1
		// below sets the starting tab.
		UIEventListener.Get(BeforeSprite.gameObject).onClick=ShowLevelUp;
		ShowStep1(null);
	}
	
	void ShowFormulaPanel(GameObject go){
		HeroTurnShowData turnData=Singleton<UserDataManager>.Instance.mHeroTurnDataManager.GetHeroTurnShowData(heroData);
        // Null turn data means the hero has no higher tier: a tip is shown and both panels are
        // sent back instead of opening.
        if(turnData == null)
        {
            GlobalModule.Instance.ShowTextTips("武将品质已达最高");
            Left.GetComponent<TweenPosition>().PlayReverse();
            Right.GetComponent<TweenPosition>().PlayReverse();
            return;
        }
		// Right is reactivated before toggling because SetActiveFalse hides it once the Left tween
		// has run in reverse.
		if(!Right.activeSelf){
			Right.SetActive(true);
		}
		Left.GetComponent<TweenPosition>().Toggle();
		Right.GetComponent<TweenPosition>().Toggle();

        ShowStep1(null);
	}

    public void SetActiveFalse()
    {
        // Right is hidden only when Left's tween direction is Reverse, so nothing changes after
        // the opening slide.
        if (Left.GetComponent<TweenPosition>().direction == AnimationOrTween.Direction.Reverse)
        {
            Right.SetActive(false);
        }
    }
	
	void ShowLevelUp(GameObject go){
		GameObject frame=PopViewManager.CreatePopPanel("Lobby/HeroLevelUp");
		HeroLevelUpManager heroLevelUpManager=frame.GetComponent<HeroLevelUpManager>();
		heroLevelUpManager.Init(heroData);
		// The back-reference lets the level-up popup re-init this panel after each successful
		// level-up.
		heroLevelUpManager.heroEvolveManager=this;
	}
	

	/// <summary>
	/// Resets to step one: the first tab checked, the second tab hidden, and only the Step1
	/// container active.
	/// </summary>
	public void ShowStep1(GameObject go){
		toggle1.GetComponent<UIToggle>().value=true;
		toggle2.SetActive(false);
 
		Step1.SetActive(true);
		Step2.SetActive(false);
		Step3.SetActive(false);
	}
	
	void Evolve(GameObject go){
		// IsRequestEnough receives the silver cost from the turn data and a callback that performs
		// the same send; when it returns false the method stops, otherwise the request and
		// InitBeforeHeroTurnShowMsg run directly below, in that order.
		if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, Singleton<UserDataManager>.Instance.mHeroTurnDataManager.GetHeroTurnShowData(heroData).mTurnCostSliver, () =>
		{
		    Singleton<SendPacket>.Instance.HERO_TURN(heroData.tHeroId, list);
		    Singleton<UserDataManager>.Instance.mHeroTurnDataManager.InitBeforeHeroTurnShowMsg(heroData);
		}) == false)
		{
		    return;
		}
        Singleton<SendPacket>.Instance.HERO_TURN(heroData.tHeroId, list);
        Singleton<UserDataManager>.Instance.mHeroTurnDataManager.InitBeforeHeroTurnShowMsg(heroData);
	}
	
	void Close(GameObject go){
		AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonCloseAudio);
		PopViewManager.ClosePopPanel(gameObject);
	}
	
	public string Get02Name(int i){
		// Looks up the colour entry for colour type i and returns its second background sprite
		// name.
		return Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroColorProList[(HeroColorTypeEnum)i].mCommonColorTypePro.tBgSpriteName2;
	}
	
	public void Init(HeroData data){	
		// Slots from the previous Init are destroyed first; GetEvolveList at the end spawns the
		// new ones.
		foreach(GameObject go in prefablist){
			Object.Destroy(go);
		}
		heroData=data;

        if (data == null)
        {
            Debuger.Log("evolve null");
        }
		// NGUI colour tags: [FF0000] paints the current level red, [00DB00] below paints next-tier
		// values green, and [-] ends a colour.
		beforeLv.text="[FF0000]"+data.tLv.ToString() +"级";
        afterLv.text = "需要" + data.heroPro.tMaxLv.ToString() + "级";
        beforeHead.spriteName = data.heroPro.tImgName;
	    BeforeHead.spriteName = data.heroPro.tImgName;
		afterHead.spriteName=data.heroPro.tImgName;
		
		heroHead.spriteName=data.heroPro.tImgName;
		heroHead2.spriteName=data.heroPro.tImgName;
	    heroStar1.spriteName = data.StarImg;
        heroStar2.spriteName = data.StarImg;
		
		beforeBack.spriteName=data.heroPro.tColorTypeImg;
		
		// With a next tier each label shows the current value, an arrow and the next-tier value at
		// the same level and star id; e.g. atk 120 now and 150 next shows 120 → 150 with 150 in
		// green.
		if (data.heroPro.GetNextPro() != null){
			atkGrow.text = "攻击 :" + data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).atk + " → [00DB00]" + data.heroPro.GetNextPro().GetAdditionData(data.tLv, data.MOfficerStarPro.tId).atk;
			HpGrow.text = "体质 :" + data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).hp + " → [00DB00]" + data.heroPro.GetNextPro().GetAdditionData(data.tLv, data.MOfficerStarPro.tId).hp;
			defGrow.text = "防御 :" + data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).defend + " → [00DB00]" + data.heroPro.GetNextPro().GetAdditionData(data.tLv, data.MOfficerStarPro.tId).defend;
            TempAtk = data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).atk;
            TempHp = data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).hp;
            TempDefend = data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).defend;
            TempAtk2 = data.heroPro.GetNextPro().GetAdditionData(data.tLv, data.MOfficerStarPro.tId).atk;
            TempHp2 = data.heroPro.GetNextPro().GetAdditionData(data.tLv, data.MOfficerStarPro.tId).hp;
            TempDefend2 = data.heroPro.GetNextPro().GetAdditionData(data.tLv, data.MOfficerStarPro.tId).defend;
		}
		else {
			// At the top tier only current values show, and the Temp fields keep whatever they
			// held before.
			atkGrow.text = "攻击 :" + data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).atk;
			HpGrow.text = "体质 :" + data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).hp;
			defGrow.text = "防御 :" + data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).defend;
		}
		
		heroType.spriteName=data.heroPro.tColorTypeImg;
		
		// The after-tier frame and type icon fall back to the current colour art when there is no
		// next level.
		if(data.heroPro.GetNextLevel!=null){
			afterBack.spriteName=data.heroPro.GetNextLevel.tColorTypeImg;
			heroType2.spriteName=data.heroPro.GetNextLevel.tColorTypeImg;
		}
		else{
			afterBack.spriteName=data.heroPro.tColorTypeImg;
			heroType2.spriteName=data.heroPro.tColorTypeImg;
		}
		
		BeforeSprite.spriteName=data.heroPro.tColorTypeImg;

		if (data.heroPro!=null){
			// The level shows red while below the tier cap, e.g. level 35 of cap 40 shows 35 red;
			// at 40 of 40 it is plain.
			if (data.tLv < data.heroPro.tMaxLv)
			{
				BeforeText.text = "[FF0000]" + data.tLv + "[-]/" + data.heroPro.tMaxLv+"级";
			}
			else
			{
				BeforeText.text = data.tLv + "/" + data.heroPro.tMaxLv + "级";
			}
		}
		else
		{
			BeforeText.text = data.tLv.ToString();
		}
		IsCanShow();
		GetEvolveList();
	}
	
	public void GetEvolveList(){ 
   
		HeroTurnShowData turnData=Singleton<UserDataManager>.Instance.mHeroTurnDataManager.GetHeroTurnShowData(heroData);
		// Null turn data marks the top tier: the cost label gets a max text, the line and
		// before-tier art are blanked, and no slots are built.
		if(turnData == null)
		{
			 Cost.text = "该武将品质MAX";
			 line1.spriteName = string.Empty;
			 line.spriteName = string.Empty;

			 BeforeHead.spriteName = string.Empty;
			 BeforeText.text = string.Empty;
			 BeforeSprite.spriteName = string.Empty;
			return;
		}
		int silverCost=turnData.mTurnCostSliver;
		List<HeroOfferShowData> heroList=turnData.mHeroOfferShowDataList;
		Debuger.Log("heroList.count+"+heroList.Count);
		// The slot layout follows the number of offer entries; counts outside 1 to 3 build no
		// slots, but the cost label below is still set.
		switch(heroList.Count){
		case 1:
			OneEvolve(heroList);
			break;
		case 2:
			TwoEvolve(heroList);
			break;
		case 3:
			ThreeEvolve(heroList);
			break;
		}
	    // The cost turns red when the player's silver is below it, e.g. 800 held against 1000
	    // needed shows 1000 in red.
	    Cost.text = "进化花费 :" + ((Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER) >= silverCost) ? "" : "[FF0000]") + silverCost;

	}
	
		
	/// <summary>
	/// Places one slot at tran3. TwoEvolve uses tran2 and tran3 and ThreeEvolve tran1 to tran3, so
	/// the last offer sits at tran3 in every layout.
	/// </summary>
	public void OneEvolve(List<HeroOfferShowData> list){
		line1.spriteName=string.Empty;
		line.spriteName="2ge";

		GameObject go=Instantiate(prefab1.gameObject) as GameObject;
		prefablist.Add(go);
		EvolvePosition position=go.GetComponent<EvolvePosition>();
		position.heroEvolveManager=this;
		// Assigning a parent keeps the world transform, so the world position is copied from the
		// anchor and the scale is then reset to one under the Step1 container.
		position.transform.parent=Step1.transform;
		position.transform.position=tran3.position;
		position.transform.localScale=Vector3.one;
		position.Init(list[0]);
	}
	
	public void TwoEvolve(List<HeroOfferShowData> list){
		
		line.spriteName="3ge";	
		line1.spriteName=string.Empty;
		
		GameObject go=Instantiate(prefab1.gameObject) as GameObject;
		prefablist.Add(go);
		EvolvePosition position=go.GetComponent<EvolvePosition>();
		position.heroEvolveManager=this;
		position.transform.parent=Step1.transform;
		position.transform.position=tran2.position;
		position.transform.localScale=Vector3.one;
		position.Init(list[0]);
		
		go=Instantiate(prefab1.gameObject) as GameObject;
		EvolvePosition position2=go.GetComponent<EvolvePosition>();
		position2.heroEvolveManager=this;
		prefablist.Add(go);
		position2.transform.parent=Step1.transform;
		position2.transform.position=tran3.position;
		position2.transform.localScale=Vector3.one;
		position2.Init(list[1]);
		
	}
	
	public void ThreeEvolve(List<HeroOfferShowData> list){
		
		line.spriteName="3ge";
		line1.spriteName=string.Empty;
		
		GameObject go=Instantiate(prefab1.gameObject) as GameObject;
		prefablist.Add(go);
		EvolvePosition position=go.GetComponent<EvolvePosition>();
		position.heroEvolveManager=this;
		position.transform.parent=Step1.transform;
		position.transform.position=tran1.position;
		position.transform.localScale=Vector3.one;
		position.Init(list[0]);
		
		go=Instantiate(prefab1.gameObject) as GameObject;
		prefablist.Add(go);
		EvolvePosition position2=go.GetComponent<EvolvePosition>();
		position2.heroEvolveManager=this;
		position2.transform.parent=Step1.transform;
		position2.transform.position=tran2.position;
		position2.transform.localScale=Vector3.one;
		position2.Init(list[1]);
		
		go=Instantiate(prefab1.gameObject) as GameObject;
		prefablist.Add(go);
		EvolvePosition position3=go.GetComponent<EvolvePosition>();
		position3.heroEvolveManager=this;
		position3.transform.parent=Step1.transform;
		position3.transform.position=tran3.position;
		position3.transform.localScale=Vector3.one;
		position3.Init(list[2]);
	}
	
	/// <summary>
	/// Step two: flips the tabs, shows Step2, and lets PropLootManager list drop sources for the
	/// required item card; the after slot shows the card image with its head sprite cleared.
	/// </summary>
	public void ShowEquipList(HeroOfferShowData data){
		toggle1.GetComponent<UIToggle>().value=false;
		toggle2.GetComponent<UIToggle>().value=true;
		toggle2.SetActive(true);
		Step1.SetActive(false);
		Step2.SetActive(true);
		
		PropLootManager propLootManager=Step2.GetComponent<PropLootManager>();
		propLootManager.Init(data);
		
		AfterHead.spriteName=string.Empty;

		KitBagAtlasManager.Instance.SetSprite(AfterSprite,data.mCard.GetImg());
		AfterSprite.spriteName=data.mCard.GetImg();

	}
	
	/// <summary>
	/// Step three: shows Step3 and lets HeroEvolveList list candidate heroes for this offer,
	/// passing this manager so the selection can be written back into list.
	/// </summary>
	public void ShowHeroList(HeroOfferShowData data){

		toggle1.GetComponent<UIToggle>().value=false;
		toggle2.GetComponent<UIToggle>().value=true;
		toggle2.SetActive(true);
		Step1.SetActive(false);
		Step3.SetActive(true);
		
		HeroEvolveList heroEvolveList=Step3.GetComponent<HeroEvolveList>();
		heroEvolveList.heroEvolveManager=this;
		heroEvolveList.Init(data);

		HeroTurnShowData turnData=Singleton<UserDataManager>.Instance.mHeroTurnDataManager.GetHeroTurnShowData(heroData);

		afterHead.spriteName = heroData.heroPro.GetImg();
		KitBagAtlasManager.Instance.SetSprite(AfterSprite, heroData.heroPro.tColorTypeImg);
		AfterHead.spriteName = heroData.heroPro.GetImg();

	}

}
