/*
 * Shows the star promotion popup for a hero: the name with its star count, star icons, the
 * banneret needed, and chip progress toward the next star. Confirm sends HERO_UP_STAR. When that
 * reply arrives, the popup redraws itself, opens the hero-obtained popup and refreshes the main
 * hero panel through HeroShowManger.instance.
 */
using UnityEngine;

public class PromotionShow : MonoBehaviour 
{	
	public UILabel heroName;

	public UIGrid grid;
	public GameObject xingxing;

	public UILabel guanJueLaber;
	
	public UISprite chipPic;
	public UIProgressBar Bar;
	public UILabel chipNumber;
	public UIButton confirmBtn;
		
	public UISprite back;
	private HeroData heroData;
	/// <summary>
	/// Kept only so the popup can call Init again with the same arguments after promotion.
	/// </summary>
	private int num;

	void Start () 
	{
		UIEventListener.Get(back.gameObject).onClick = Close;
		UIEventListener.Get(confirmBtn.gameObject).onClick = Confrim;
	}
	
	private void Confrim(GameObject go)
	{
		Singleton<SendPacket>.Instance.HERO_UP_STAR(heroData.tHeroId);
	}
	
	private void Close(GameObject go)
	{
		PopViewManager.ClosePopPanel(this.gameObject);
	}
	public void Init(HeroData data,int num)
	{
		this.num = num;
		heroData = data;
		heroName.text = data.heroPro.GetColorRGB() + "("+ ((data.mOfficerStarPro != null)? data.mOfficerStarPro.tId :0) + "星)" + data.heroPro.GetName();

		foreach (Transform child in grid.transform) 
		{
			GameObject.Destroy(child.gameObject);
		}

		// Draws the current star id plus one icons, up to six at most. For example, star id 2
		// gives 3 icons, and id 5 or higher gives 6. A hero with no star data gets 1 icon.
		for(int i = 0;i < ((data.mOfficerStarPro != null)? data.mOfficerStarPro.tId + 1:1);i++)
		{
			if(i < 6)
			{
				GameObject go = NGUITools.AddChild(grid.gameObject,xingxing);
			}
		}
		grid.repositionNow = true;

		// The banneret id is 100 when the star entry has no banneret and 0 when the hero has no
		// star data. The label turns red when this id exceeds the player's current banneret id.
		int banneretNextLevelId = (data.mOfficerStarPro != null)?((data.mOfficerStarPro.tBanneret != null)? data.mOfficerStarPro.tBanneret.tId: 100):0;
		string color = banneretNextLevelId > Singleton<UserDataManager>.Instance.mUserAttr.mBanneretPro.tId? "[FF0000]":string.Empty;

		guanJueLaber.text = color + string.Empty + ((data.mOfficerStarPro != null)? ((data.mOfficerStarPro.tBanneret != null)? data.mOfficerStarPro.tBanneret.tName :" MAX") : Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList[1].tName);
		
		KitBagAtlasManager.Instance.SetSprite(chipPic,data.heroPro.mHeroNamePro.mChipPro != null?data.heroPro.mHeroNamePro.mChipPro.GetImg():string.Empty);
		chipPic.spriteName = data.heroPro.mHeroNamePro.mChipPro != null?data.heroPro.mHeroNamePro.mChipPro.GetImg():string.Empty;
		int chipNum = data.HeroChipData != null?data.HeroChipData.GetNum():0;
		// The chip target is the next star's required exp, 999 when no next star exists, or entry
		// 1's requirement when the hero has no star data. For example, 40 chips against 80 gives a
		// bar of 0.5 and the text "40/80".
		int upExprience = data.mOfficerStarPro != null ? (Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList.ContainsKey(data.mOfficerStarPro.tId + 1)? Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[data.mOfficerStarPro.tId+1].tUplvNeedExp:999) : Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[1].tUplvNeedExp;

		Bar.value = chipNum * (1f) / upExprience;

		chipNumber.text = chipNum+ "/" + upExprience;
	}




	void OnEnable()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}

	void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}


	/// <summary>
	/// The banneret label on the main panel is refreshed only when it was opened from a troop seat,
	/// since UpdateGuanjue belongs to that mode.
	/// </summary>
	void OnReceive(Opcodes opCode)
	{
		switch(opCode)
		{
		case Opcodes.HERO_UP_STAR:
			Init (heroData,num);
			GameObject popObj = PopViewManager.CreatePopPanel("Lobby/GetHeroPop");
			GetHeroManager com = popObj.GetComponent<GetHeroManager>();
			com.Init(heroData);
			HeroShowManger.instance.UpdateHeroInf(heroData);
			if(HeroShowManger.instance.seatData != null)
			{
				HeroShowManger.instance.UpdateGuanjue();
			}
			break;
		}
	}
}
