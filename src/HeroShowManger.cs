/*
 * Drives the hero panel: name, portrait, level, star icons, chip progress, battle power, equipment
 * slots and the equipment bag list, plus buttons that open popups for level-up, evolution,
 * promotion, chips and selling. It has two display modes. The troop-seat mode goes through
 * UpdateHero(TroopSeatData), which fills the slots and enables seat-by-seat browsing. The arena
 * mode, UpdateArenaShow, does the same fill and then disables the editing controls. A static
 * instance lets MySlotEquip and PromotionShow reach the panel. While the panel is enabled it
 * listens for packets and refreshes battle power and badges on HERO_ADD.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class HeroShowManger : MonoBehaviour 
{

	public GameObject CloseBtn;
	public GameObject DetailBtn;
	public GameObject ChangeBtn;
	public GameObject SKillList;
	public GameObject LevelUpBtn;
	public GameObject EvolutionBtn;
	public GameObject Bag;
	public GameObject prefab;
	public UILabel heroName;
	public UISprite heroHead;
	public UISprite heroKind;
	public UITexture HeadPic;
	public UILabel heroLevel;
	public UILabel heroExprience;
	public MySlotEquip[] slot;
	/// <summary>
	/// Set to true by UpdateHero(HeroData) and back to false by the seat-based UpdateHero after its
	/// inner call.
	/// </summary>
	public bool IsNotUsed = false;
	public TroopSeatData seatData;
	public HeroData heroData;
	public UIButton sellBtn;
	public HeroDetailManager heroDetai;
	
	/// <summary>
	/// Claimed in Start only if it is still null, and cleared again by Close in non-arena mode.
	/// </summary>
	public static HeroShowManger instance = null;

	public UILabel guanJueLaber;
	public int guanJueId;
	
	public UIProgressBar chipBar;
	public UILabel chipLaber;
	public UIButton chipShowBtn;
	public UIButton PromotionBtn;

	public GameObject xingxing;

	public UIGrid grid;
	public UIScrollView scrollView;

	
	public GameObject SkillBtn;
	public UISprite BlackSprite;
	public UISprite HeroColorPic;	
	public UILabel heroEffect;
	public BagTweenManager bagTweenManager;
	public GameObject previousBtn;
	public GameObject NextBtn;
	/// <summary>
	/// Set only by UpdateArenaShow. When true, Close only hides the panel, Next and Previous do
	/// nothing, and the slots and skill list are initialised in arena form.
	/// </summary>
	private bool isArenaShow = false;

	void Start()
	{
		if(instance == null)
		{
			instance = this;
		}

		UIEventListener.Get(CloseBtn).onClick = Close;
		UIEventListener.Get(ChangeBtn).onClick = Change;
		UIEventListener.Get(LevelUpBtn).onClick = HeroLevelUp;
		UIEventListener.Get(EvolutionBtn).onClick = Evolution;
		// The skill button adds its handler with +=, while the other buttons replace theirs with
		// =.
		UIEventListener.Get(SkillBtn).onClick += ShowSkillPop;
		UIEventListener.Get(sellBtn.gameObject).onClick = SellHero;
		UIEventListener.Get(chipShowBtn.gameObject).onClick = ShowChipBtn;
		UIEventListener.Get(PromotionBtn.gameObject).onClick = Promotion;
		UIEventListener.Get(HeadPic.gameObject).onClick = HeroClick;
	}
	public UILabel playerNameLabel;

	public GameObject IsCanLp;
	public GameObject IsCanEvo;
	public GameObject KitBagBtn;

	private void IsCanShow()
	{
		if(heroData.IsCanLevelUp)
		{
			IsCanLp.SetActive(true);
		}
		else
		{
			IsCanLp.SetActive(false);
		}

		if(heroData.IsCanEvolve)
		{
			IsCanEvo.SetActive(true);
		}
		else
		{
			IsCanEvo.SetActive(false);
		}
	}

	/// <summary>
	/// Plays the hero's voice line when the portrait is tapped.
	/// </summary>
	private void HeroClick(GameObject go)
	{
		AudioManager.Instance.HeroSpeak(heroData.heroPro);
	}

	private void Promotion(GameObject go)
	{
		GameObject pop = PopViewManager.CreatePopPanel("Lobby/PromotionPop");
		PromotionShow show = pop.GetComponent<PromotionShow>();
		show.Init(heroData,guanJueId);
	}
	
	private void ShowChipBtn(GameObject go)
	{
		GameObject pop = PopViewManager.CreatePopPanel("Lobby/ShowChipPop");
		ShowChip show = pop.GetComponent<ShowChip>();
		show.Init(heroData);
	}
	
	private void SellHero(GameObject go)
	{
		GameObject pop = PopViewManager.CreatePopPanel("Lobby/SellHeroPop");
		SellHeroManager show = pop.GetComponent<SellHeroManager>();
		show.Init (heroData);
	}
	
	
	private void ShowSkillPop(GameObject go)
	{
		NewHeroSkillShow SKillScript = SKillList.GetComponent<NewHeroSkillShow>();
		if(isArenaShow)
		{
			SKillScript.Init(heroData,isArenaShow);
		}
		else
		{
			SKillScript.Init(heroData);
		}

	}
	
	private void Evolution(GameObject go)
	{
		GameObject obj = PopViewManager.CreatePopPanel("Lobby/HeroEvolve");
		HeroEvolveManager manager = obj.GetComponent<HeroEvolveManager>();
		manager.equipManagement = this;
		manager.Init(heroData);
	}
	
	/// <summary>
	/// When the panel was opened from a troop seat, the level-up popup is given the seat rather
	/// than the bare hero.
	/// </summary>
	private void HeroLevelUp(GameObject go)
	{
		GameObject obj = PopViewManager.CreatePopPanel("Lobby/HeroLevelUp");
		HeroLevelUpManager manager = obj.GetComponent<HeroLevelUpManager>();
		manager.equipManagement = this;

		if(seatData != null)
		{
			manager.Init(seatData);
		}
		else
		{
			manager.Init(heroData);
		}
	}
	
	/// <summary>
	/// Hands the current seat to SelectHeroManager as the position to replace, switches it to
	/// selection mode and closes this panel.
	/// </summary>
	private void Change(GameObject go)
	{
		UIPlayTween Tween = SelectHeroManager.instance.GetComponent<UIPlayTween>();
		Tween.Play(true);
		SelectHeroManager.instance.ChangePosition = seatData;			
		SelectHeroManager.instance.SelectOrNot(true);
		SelectHeroManager.instance.grid[1].Reposition();
		PopViewManager.ClosePopPanel(this.gameObject);
	}


	void Refresh()
	{
		SelectHeroManager.instance.grid[1].Reposition();
	}

	/// <summary>
	/// In arena mode the panel is only deactivated, so the instance stays set. Otherwise the select
	/// screen's tween is played and the panel is closed.
	/// </summary>
	public void Close(GameObject go)
	{
		if(isArenaShow)
		{
			this.gameObject.SetActive(false);
			return;
		}

		UIPlayTween Tween = SelectHeroManager.instance.GetComponent<UIPlayTween>();
		Tween.Play(true);
		PopViewManager.ClosePopPanel(this.gameObject);
		instance = null;
	}


	/// <summary>
	/// With a non-empty banneret list, guanJueId is used as an index into the player's
	/// mOfficerProList to pick the name; otherwise the label is cleared.
	/// </summary>
	public void UpdateGuanjue()
	{
		if (Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList.Count > 0)
		{
			BanneretPro pro = Singleton<UserDataManager>.Instance.mUserAttr.mBanneretPro;
			guanJueLaber.text = pro.mOfficerProList[guanJueId].tName;
		}
		else
		{
			guanJueLaber.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Order matters here. The inner UpdateHero clears every slot with Init(null) and empties the
	/// banneret label. UpdateEquip then refills only the equipment types present in the seat, so
	/// any slot without gear keeps the empty look.
	/// </summary>
	public void UpdateHero(TroopSeatData date)
	{
		IsNotUsed = false;
		seatData = date;
		heroData = seatData.mHeroData;
		UpdateHero (date.mHeroData);
		IsNotUsed = false;
		UpdateEquip (date);
		UpdateGuanjue();
		ShowNextPrevious(date);
		SKillList.GetComponent<NewHeroSkillShow>().Init(heroData);
	}

	/// <summary>
	/// isArenaShow is set before UpdateHero so that UpdateEquip passes the arena flag to each slot.
	/// The navigation buttons are hidden afterwards because ShowNextPrevious inside UpdateHero
	/// turns them on.
	/// </summary>
	public void UpdateArenaShow(TroopSeatData data)
	{
		if(bagTweenManager == null)
		{
			bagTweenManager = this.GetComponent<BagTweenManager>();
		}
		isArenaShow = true;
		UpdateHero(data);

		ChangeBtn.GetComponent<UIButton>().isEnabled =  false; 
		LevelUpBtn.GetComponent<UIButton>().isEnabled = false;
		EvolutionBtn.GetComponent<UIButton>().isEnabled = false ;
		previousBtn.gameObject.SetActive(false);
		NextBtn.gameObject.SetActive(false);
		chipShowBtn.gameObject.SetActive(false);

		bagTweenManager.BagBtn.SetActive(false);
		bagTweenManager.ResetToBegin();
		IsCanEvo.gameObject.SetActive(false);
		IsCanLp.gameObject.SetActive(false);
		// The detail list is opened only if it is not already showing.
		if(!bagTweenManager.HeroDetailList.activeSelf)
		{
			bagTweenManager.DetailClick(this.gameObject);
		}
		CloseBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// Handlers are assigned with =, so repeated calls do not stack them. seatIndex starts at the
	/// current seat's id for the next Next or Previous step.
	/// </summary>
	private void ShowNextPrevious(TroopSeatData date)
	{
		previousBtn.SetActive(true);
		NextBtn.SetActive(true);
		UIEventListener.Get(previousBtn).onClick = Previous;
		UIEventListener.Get(NextBtn).onClick = Next;
		seatIndex = seatData.tSeatId;
	}

	/// <summary>
	/// Moves to the next seat that holds a hero, for up to 10 tries. If no hero is found, the panel
	/// stays as it was.
	/// </summary>
	public void Next(GameObject go)
	{
		if(isArenaShow)
		{
			return;
		}

		TroopSeatData tsd;
		int i = 0;
		do {
			i++;
			seatIndex = seatIndex + 1;
			while(!Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList.ContainsKey(seatIndex))
			{
				// A missing key at index 9 or below keeps climbing; above 9 the index wraps to 1.
				// For example, from seat 9 with no seat 10, the index goes 10, then wraps to 1.
				if (seatIndex <= 9)
				{
					seatIndex++;
				}
				else
				{
					seatIndex = 1;
				}
			}
			tsd = Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList[seatIndex];
		}while(tsd.mHeroData == null && i < 10);
		if(tsd.mHeroData == null) return;
		UpdateHero(tsd);		
	}
	
	public void Previous(GameObject go)
	{
		if(isArenaShow)
		{
			return;
		}

		TroopSeatData tsd;
		int i = 0;
		do {
			i++;
			seatIndex = seatIndex - 1;
			while(!Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList.ContainsKey(seatIndex))
			{
				// A missing key at index 1 or above keeps falling, so index 0 is also looked up;
				// below that the index wraps to 9.
				if (seatIndex >= 1)
				{
					seatIndex--;
				}
				else
				{
					seatIndex = 9;
				}
			}
			tsd = Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList[seatIndex];
		}while(tsd.mHeroData == null && i < 10);
		if(tsd.mHeroData == null) return;
		UpdateHero(tsd);
	}

	/// <summary>
	/// Current seat id used by Next and Previous, set from seatData in ShowNextPrevious.
	/// </summary>
	private int seatIndex;
	/// <summary>
	/// Shows a hero with no seat context. Every equipment slot is emptied and the banneret label is
	/// cleared.
	/// </summary>
	public void UpdateHero(HeroData date)
	{		
		heroData = date;
		IsNotUsed = true;
		UpdateHeroInf( date);
		foreach (MySlotEquip item in slot) 
		{
			item.Init(null);
		}
		guanJueLaber.text = string.Empty;
		InitHeroDetail();
	}	
	public void UpdateHeroInf(HeroData date)
	{
		heroData = date;
		heroName.text = date.GetColorRGB() + date.heroPro.tName;	
		Texture Tex = Resources.Load("HeroTex/"+ date.heroPro.tImgName.Trim()) as Texture;
		HeadPic.mainTexture = Tex;
		heroLevel.text = "LV " + date.tLv;
		heroKind.spriteName = date.heroPro.RankerTypeName;		
		int starExp = date.tStarExp;
		// The star-level table is read at the hero's current star id, or at id 1 when the hero has
		// none. Multiplying by 1f avoids integer division, so 30 exp against 60 needed gives a bar
		// of 0.5 and the text "30/60".
		int upLvNeedExp = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[(date.mOfficerStarPro != null)?date.mOfficerStarPro.tId:1].tUplvNeedExp;
		int effect = date.totalAdditionData.GetBattleEffect();
		heroEffect.text = effect.ToString();
		chipBar.value = starExp*(1f)/upLvNeedExp;
		HeroColorPic.spriteName = date.heroPro.tColorTypeImg;
		chipLaber.text = starExp + "/" + upLvNeedExp;
		BlackSprite.gameObject.SetActive(true);
		BlackSprite.width = 0;

		foreach (Transform child in grid.transform) 
		{
			GameObject.Destroy(child.gameObject);
		}
		// One star icon is added per star level, so a hero with no star data gets no icons.
		int level = date.mOfficerStarPro != null ? date.mOfficerStarPro.tId : 0;
		for(int i = 0;i < level;i++)
		{
			NGUITools.AddChild(grid.gameObject,xingxing);
		}
		grid.repositionNow = true;
		IsCanShow();
		InitHeroDetail();			
		StartCoroutine(Sort());
	}

	/// <summary>
	/// Waits one frame because Destroy and the grid reposition take effect later. This way the
	/// measured bounds include only the new stars. The backing sprite is sized to their height plus
	/// 10 and hidden when there are no stars.
	/// </summary>
	private IEnumerator Sort()
	{
		yield return null;
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(this.grid.transform);
		BlackSprite.width = Mathf.RoundToInt(bounds.size.y + 10f);
		if(bounds.size.y == 0)
			BlackSprite.gameObject.SetActive(false);
	}

	void UpdateEquip(TroopSeatData date)
	{
		foreach (MySlotEquip item in slot) 
		{
			item.equipManagement = this;
		}
		foreach (KeyValuePair<EquipType, TroopEquipData> p in date.mTroopEquipData )
		{
			if(isArenaShow)
			{
				// Slot arrays are zero-based while EquipType values are offset by one, so a key
				// with value 1 fills slot[0].
				slot[((int)p.Key) - 1].Init(p.Value,isArenaShow);
			}
			else
			{
				slot[((int)p.Key) - 1].Init(p.Value);
			}
		}
		InitHeroDetail();
	}
	/// <summary>
	/// Rebuilds the bag with every piece of equipment, tags each entry for dragging and enables its
	/// drop handler.
	/// </summary>
	public void InitPackages()
	{
		Debuger.Log("InitPackage");

		foreach (Transform child in Bag.transform) 
		{
			GameObject.Destroy(child.gameObject);
		}
		
		List<EquipData> equip = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetEquipDataList();
		
		foreach (EquipData item in equip) 
		{
			GameObject go = NGUITools.AddChild(Bag,prefab);
			EquipDropItem equips = go.GetComponent<EquipDropItem>();
			go.tag = "DragItem";
			equips.enabled = true;
			BagSlot bagSlot = go.GetComponent<BagSlot>();
			bagSlot.Init(item);
			bagSlot.isInBag = true;
		}	
		UIGrid grid = Bag.GetComponent<UIGrid>();
		grid.repositionNow = true;
	}
	/// <summary>
	/// Same as InitPackages but filtered to one equipment type. The entries are added a frame later
	/// so that the children destroyed here are gone before the grid repositions.
	/// </summary>
	public void InitPackage(EquipType type)
	{
		foreach (Transform child in Bag.transform) 
		{
			GameObject.Destroy(child.gameObject);
		}
		
		List<EquipData> equip = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetEquipDataList();
		StartCoroutine(RefreshEquip(equip,type));
	}
	
	private IEnumerator RefreshEquip(List<EquipData>equipDataList,EquipType type)
	{
		yield return null;
		
		foreach (EquipData item in equipDataList) 
		{
			if(item.mEquipPro.tType == type)
			{
				GameObject go = NGUITools.AddChild(this.Bag,prefab);
				go.tag = "DragItem";
				EquipDropItem equip = go.GetComponent<EquipDropItem>();
				equip.enabled = true;
				BagSlot bagSlot = go.GetComponent<BagSlot>();
				bagSlot.Init(item);
				bagSlot.isInBag = true;
			}
		}
		UIGrid grid = this.Bag.GetComponent<UIGrid>();
		grid.repositionNow = true;
	}
	
	
	/// <summary>
	/// judge shows the change button and hides the sell button, or the reverse. Every slot gets
	/// isNotEquip set to true whatever judge is, which makes MySlotEquip ignore clicks and equip
	/// changes.
	/// </summary>
	public void IsUsedHero(bool judge)
	{
		ChangeBtn.SetActive(judge);
		sellBtn.gameObject.SetActive(!judge);
		
		foreach (MySlotEquip item in slot) 
		{
			item.isNotEquip = true;	
		}
	}
	public void InitHeroDetail ()
	{
		heroDetai.Init(heroData);
	}



	void OnEnable()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}

	void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}


	void OnReceive(Opcodes protocolID)
	{
		switch(protocolID)
		{
		case Opcodes.HERO_ADD:
			heroEffect.text = heroData.totalAdditionData.GetBattleEffect().ToString();
			IsCanShow();
			break;
		}
	}
}
