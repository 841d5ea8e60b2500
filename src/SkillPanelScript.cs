/*
 * Fills a hero detail popup from a HeroPro: the portrait, background and frame textures come from
 * Resources, then the growth stats, the AdditionData totals and the hero's skill are shown. It
 * then slides the hero and skill sections apart and plays the hero's voice. Init must run before
 * the panel is closed, because GetClose uses the hero panel that Init stores. After hiding this
 * panel, GetClose calls TweenShowSkillHero(0) on that panel's HeroWine component.
 */
using UnityEngine;

public class SkillPanelScript : MonoBehaviour {

    public	UITexture heroTex = null;

    public	UITexture heroBgd = null;

    public	UITexture heroFrame = null;

    public	UISprite heroArms = null;

    public	UILabel heroName = null;

    public	UILabel forcePot = null;

    public	UILabel physiquePot = null;

    public	UILabel DefensePot = null;

    public	UILabel atk = null;

    public	UILabel hp = null;

    public	UILabel defense = null;

    public	UILabel rule = null;

    public	UILabel crit = null;

    public	UILabel dodge = null;

    public	UILabel accuracy = null;

    public	UILabel atkSpeed = null;

    public	UILabel skillCrit = null;

    public	UILabel block = null;

    public	UILabel reduceInjuries = null;

    public	UILabel rebound = null;
    public	UISprite skillImg = null;

    public	UILabel skillName = null;

    public	UILabel skillCaption = null;

    public TweenPosition heroPos = null;

    public TweenPosition skillPos = null;

    public GameObject grayBagd = null;

    private	HeroPro mHeroPro = null;

    /// <summary>
    /// Owner panel handed in by Init; GetClose reads its HeroWine component, so closing before any
    /// Init call dereferences null.
    /// </summary>
    private GameObject mHeroPanel = null;

	// Use this for initialization
	void Start () {
        // Clicking the grey backdrop closes the panel; it is registered once in Start, so it stays
        // in place across repeated Init calls.
        UIEventListener.Get(grayBagd).onClick = GetClose;
	}

    public void Init(HeroPro heroPro, GameObject heroPanel)
    {
		mHeroPro = heroPro;

        mHeroPanel = heroPanel;

        heroTex.mainTexture = Resources.Load("HeroTex/" + heroPro.tImgName) as Texture;

        // Background and frame both use the colour-type number formatted to two digits, so colour
        // type 3 loads HeroTex/03 and HeroTex/gai03; if the asset is missing, the texture is null.
        heroBgd.mainTexture = Resources.Load("HeroTex/" + ((int)heroPro.tColorType).ToString("00")) as Texture;

        heroFrame.mainTexture = Resources.Load("HeroTex/gai" + ((int)heroPro.tColorType).ToString("00")) as Texture;

        heroArms.spriteName = heroPro.RankerTypeName;

        heroName.text = heroPro.tName;

        forcePot.text = "武力成长：" + mHeroPro.tAtk;

        physiquePot.text = "体质成长：" + mHeroPro.tHp;

        DefensePot.text = "护甲成长：" + mHeroPro.tDefend;

        // The totals are fetched once here and feed all twelve attribute labels below.
        AdditionData mAdditionData = mHeroPro.GetAdditionData();

        atk.text = "攻击力：" + mAdditionData.atk;

        hp.text = "生命值：" + mAdditionData.hp;

        defense.text = "防御：" + mAdditionData.defend;

        rule.text = "统帅：" + mAdditionData.leader;

        crit.text = "暴击：" + mAdditionData.critRate;

        dodge.text = "闪避：" + mAdditionData.avoidRate;

        accuracy.text = "命中：" + mAdditionData.hitRate;

        atkSpeed.text = "攻击速度：" + mAdditionData.atkSort;

        skillCrit.text = "技能暴击：" + mAdditionData.skillCritRate;

        block.text = "格挡：" + mAdditionData.blockRateRate;

        reduceInjuries.text = "减伤：" + mAdditionData.minHurt;

        rebound.text = "反伤：" + mAdditionData.turnAtkRate;

        skillImg.spriteName = mHeroPro.mSkillPro.tImg;

        skillName.text = mHeroPro.mSkillPro.tSkillName;

        skillCaption.text = mHeroPro.mSkillPro.tDesc;
        TwennPlay();
		AudioManager.Instance.HeroSpeak (mHeroPro);
    }

    private void TwennPlay()
    {
        // Both tweens restart from the origin on every Init, so reopening replays the slide: the
        // hero part moves 125 units left and the skill part 195 units right.
        heroPos.from = new Vector3(0f, 0f, 0f);

        heroPos.to = new Vector3(-125f, 0f, 0f);

        skillPos.from = new Vector3(0f, 0f, 0f);

        skillPos.to = new Vector3(195f, 0f, 0f);

        heroPos.ResetToBeginning();

        skillPos.ResetToBeginning();

        heroPos.PlayForward();

        skillPos.PlayForward();
    }

    private void GetClose(GameObject sender)
    {
        // Hides rather than destroys, so the same instance can be given a new hero by a later
        // Init; the hero panel then plays its own tween back.
        gameObject.SetActive(false);

        mHeroPanel.GetComponent<HeroWine>().TweenShowSkillHero(0);
    }
}
