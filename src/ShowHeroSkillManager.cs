/*
 * Hero detail popup. Init loads the portrait, colour background and frame textures from Resources
 * by name, and sets the troop-type icon and the name. It adds one star per star level of the
 * reward record, then fills the growth, stat and skill labels for that star level. Finally it
 * plays the hero's voice line. Start only wires the backdrop to close through the popup manager,
 * so the caller must run Init.
 */
using UnityEngine;
/// <summary>
/// 查看武将属性  (武将象加成展示).
/// </summary>
public class ShowHeroSkillManager : MonoBehaviour {
    public UITexture heroTex;
    public UITexture heroBgd;
    public UITexture heroFrame;
    public UISprite heroArms;//兵种icon.
    public UILabel heroName;//武将名
    public UIGrid grid;
    public GameObject star;//星星.
    public UILabel forcePot;//武力成长.
    public UILabel physiquePot;//体质成长.
    public UILabel DefensePot;//护甲成长.
    public UILabel atk;//攻击力.
    public UILabel hp;//生命值.
    public UILabel defense;//防御.
    public UILabel rule;//统帅.
    public UILabel crit;//暴击.
    public UILabel dodge;//闪避.
    public UILabel accuracy;//命中.
    public UILabel atkSpeed;//攻击速度.
    public UILabel skillCrit;//技能暴击.
    public UILabel block;//格挡.
    public UILabel reduceInjuries;//减伤.
    public UILabel rebound;//反伤.
    public UISprite skillImg;//技能图标.
    public UILabel skillName;//技能名字.
    public UILabel skillCaption;//技能描述.
    public GameObject grayBagd;//阴影按钮.
    HeroPro mHeroPro;
    RewardGoodPro mRewardGoodPro;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(grayBagd).onClick=GetClose;
	}//Start.
    public void Init(HeroPro heroPro, RewardGoodPro rewardGoodPro)
    {
        mHeroPro = heroPro;
        mRewardGoodPro = rewardGoodPro;
        heroTex.mainTexture = Resources.Load("HeroTex/" + heroPro.tImgName) as Texture;
        // The colour type is formatted as two digits, so type 3 loads "HeroTex/03" and the frame
        // "HeroTex/gai03". If Resources.Load finds nothing it returns null, and the texture is
        // left empty.
        heroBgd.mainTexture = Resources.Load("HeroTex/" + ((int)heroPro.tColorType).ToString("00")) as Texture;
        heroFrame.mainTexture = Resources.Load("HeroTex/" + "gai" + ((int)heroPro.tColorType).ToString("00")) as Texture;
        heroArms.spriteName = heroPro.RankerTypeName;
        heroName.text = heroPro.tName;
        // A star level of 0 creates no star. Stars are added to whatever the grid already holds.
        for (int i = 0; i < mRewardGoodPro.tStarLv; i++)
        {
            GameObject starObj = Instantiate(star) as GameObject;
            starObj.transform.parent = grid.transform;
            starObj.transform.localPosition = Vector3.zero;
            starObj.transform.localScale = star.transform.localScale;
        }
        // All stars sit at local zero until the grid repositions them on its next update.
        grid.GetComponent<UIGrid>().repositionNow = true;
        // The stats depend on the star level, so the same hero shows different numbers at
        // different star levels.
        AdditionData ad = mHeroPro.GetAdditionData(rewardGoodPro.tStarLv);
        forcePot.text = "武力成长：" + ad.atkGrowUp.ToString();
        physiquePot.text = "体质成长：" + ad.hpGrowUp.ToString();
        DefensePot.text = "护甲成长" + ad.defendGrowUp.ToString();
        atk.text = "攻击力：" + ad.atk.ToString();
        hp.text = "生命值：" + ad.hp.ToString();
        defense.text = "防御：" + ad.defend.ToString();
        rule.text = "统帅：" + ad.leader.ToString();
        crit.text = "暴击：" + ad.critRate.ToString();
        dodge.text = "闪避：" + ad.avoidRate.ToString();
        accuracy.text = "命中：" + ad.hitRate.ToString();
        atkSpeed.text = "攻击速度：" + ad.atkSort.ToString();
        skillCrit.text = "技能暴击：" + ad.skillCritRate.ToString();
        block.text = "格挡：" + ad.blockRateRate.ToString();
        reduceInjuries.text = "减伤：" + ad.minHurt.ToString();
        rebound.text = "反伤：" + ad.turnAtkRate.ToString();
        skillImg.spriteName = mHeroPro.mSkillPro.tImg;
        skillName.text = mHeroPro.mSkillPro.tSkillName;
        skillCaption.text = mHeroPro.mSkillPro.tDesc;
        AudioManager.Instance.HeroSpeak(mHeroPro);
    }//Init.
	void GetClose(GameObject sender)
	{
		PopViewManager.ClosePopPanel(gameObject);
	}//GetClose.
}
