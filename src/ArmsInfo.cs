/*
 * Fills the troop-type detail panel from one ranker entry: name, cost, base stats plus level
 * bonuses, unlock text and three skill slots, then makes the panel visible.
 */
using UnityEngine;

public class ArmsInfo : MonoBehaviour
{
	public UISprite[] skill;
	public UILabel[] skillLv;
	public UILabel name;
	public UILabel price;

	public UILabel health;
	public UILabel atk;
	public UILabel defense;

	public UILabel limitLab;
	void Start()
	{

	}
	
	public void Init ( RankerShowData rankerShow )
	{
		name.text = rankerShow.mRankerPro.tName;
		price.text = "招募费用：" + rankerShow.mRankerPro.tCostForage;
		// Base stats are stored scaled by 1000, so a tHp of 12500 shows as 12.5. NGUI's [00FF00]
		// markup colors the bonus after it green.
		health.text = "生命值：" + ( ( float ) rankerShow.mRankerPro.tHp / 1000f ).ToString () + " + [00FF00]" + rankerShow.mRankerData.GetIncHp();
		atk.text = "攻击力：" + ( ( float ) rankerShow.mRankerPro.tAtk / 1000f ).ToString () + " + [00FF00]" + rankerShow.mRankerData.GetIncAtk();
		defense.text = "防御力：" + ( ( float ) rankerShow.mRankerPro.tDefend / 1000f ).ToString () + " + [00FF00]" + rankerShow.mRankerData.GetIncDefend();
		limitLab.text = rankerShow.GetOpenStr();
		// Slots are fixed by index: 0 is attack, 1 is health and 2 is defense, so skillLv and
		// skill each need at least three entries.
		skillLv[0].text = rankerShow.mRankerData.tAtkLv.ToString() + "级";
		skillLv[1].text = rankerShow.mRankerData.tHpLv.ToString() + "级";
		skillLv[2].text = rankerShow.mRankerData.tDefendLv.ToString() + "级";
		skill[0].spriteName = rankerShow.GetRankeTelectImg ( RankerSkillTypeEnum.INC_ATK );
		skill[1].spriteName = rankerShow.GetRankeTelectImg ( RankerSkillTypeEnum.INC_HP );
		skill[2].spriteName = rankerShow.GetRankeTelectImg ( RankerSkillTypeEnum.INC_DENFED );
		gameObject.SetActive(true);
	}
	

	private void CloseInfoTips ( GameObject sender )
	{
		gameObject.SetActive(false);
	}
}
