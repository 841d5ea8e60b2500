/*
 * Popup shown after a successful evolve: it fills portrait, border and name from the hero's
 * profile, prints six stat values given by the caller, shows the new-skill line when the turn
 * message allows it, and rebuilds a row of star icons.
 */
using UnityEngine;

public class HeroEvolveSuccess : MonoBehaviour {

	public UISprite heroKind;
	public UITexture heroBack;
	public UITexture heroPic;
	public UITexture heroColor;
	
	public UILabel heroName;
	public UILabel tongshuaiBefore;
	public UILabel tongshuaiAfter;
	public UILabel tizhiBefore;
	public UILabel tizhiAfter;
	public UILabel fangyuBefore;
	public UILabel fangyuAfter;
	public UILabel SkillEnable;
	public GameObject newSKill;
	
	public UISprite back;
	
	public UIGrid grid;
	
	public GameObject xingxing;
    public UISprite heroPinzhi;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(back.gameObject).onClick=Close;
	}
	
	void Close(GameObject go){
		PopViewManager.ClosePopPanel(gameObject);
	}

	/// <summary>
	/// array holds atk, hp and defend before the evolve at indices 0 to 2, then the same three
	/// after at 3 to 5, the order HeroEvolveManager passes them in.
	/// </summary>
	public void Init(HeroData data,int[] array){

		newSKill.SetActive(false);
		
		HeroTurnSuccessShowMsg heroEvoleSuccessMsg=Singleton<UserDataManager>.Instance.mHeroTurnDataManager.mHeroTurnSuccessShowMsg;

        heroPinzhi.spriteName = data.heroPro.JiaJi;
		heroKind.spriteName=data.heroPro.RankerTypeName;
		// Textures load from Resources/HeroTex by prefixing the border image id; Resources.Load
		// returns null for a missing file, which leaves the texture empty.
		heroBack.mainTexture=Resources.Load("HeroTex/0"+data.heroPro.HeroBorderImg) as Texture;
		heroPic.mainTexture=Resources.Load("HeroTex/"+data.heroPro.tImgName.Trim()) as Texture;
		heroColor.mainTexture=Resources.Load("HeroTex/gai0"+data.heroPro.HeroBorderImg) as Texture;
		heroName.text=data.heroPro.GetName();
		tongshuaiBefore.text=array[0].ToString();
		tizhiBefore.text=array[1].ToString();
		fangyuBefore.text=array[2].ToString();
		tongshuaiAfter.text=array[3].ToString();
		tizhiAfter.text=array[4].ToString();
		fangyuAfter.text=array[5].ToString();

		if(heroEvoleSuccessMsg.mIsCanLearnNewSkill)
		{
			newSKill.SetActive(true);
			string title = data.heroPro.mHeroColorPro.tColorName + "开启";
			SkillEnable.text = title;
		}

		// Old stars are destroyed first, then one star is added per unit of the star profile id,
		// or none with no star profile; tId 3 gives three stars.
		foreach (Transform item in grid.transform)
		{
		    Destroy(item.gameObject);
		}
		int start = data.mOfficerStarPro != null ? data.mOfficerStarPro.tId : 0 ;
		for (int i = 0; i<start; i++){
			NGUITools.AddChild(grid.gameObject,xingxing);
		}
		grid.repositionNow=true;
	}
	
}
