/*
 * Fills the hero detail labels with the hero's description and the totals from its combined
 * addition data, including growth rates, base stats and combat rates.
 */
using UnityEngine;

public class HeroDetailManager : MonoBehaviour 
{	
	public UILabel HeroIntroduce;
	public UILabel HeroAtkGrow;
	public UILabel HeroHpGrow;
	public UILabel heroDefGrow;
	public UILabel HeroAtk;
	public UILabel HeroHp;	
	public UILabel HeroDef;
	public UILabel HeroLead;
	public UILabel HeroCrit;
	public UILabel HeroAvoid;
	public UILabel HeroHit;	
	public UILabel HeroAtkSort;
	public UILabel HeroSkillCrit;	
	public UILabel HeroBlock;
	public UILabel HeroMinHurt;
	public UILabel HeroTurnAtk;


	/// <summary>
	/// Reads every stat from data.totalAdditionData, so data and that object must be non-null.
	/// HeroShowManger calls this through InitHeroDetail after each hero or equipment change, which
	/// keeps the labels current.
	/// </summary>
	public void Init(HeroData data)
	{

		AdditionData allEffect = data.totalAdditionData;
		HeroIntroduce.text = data.heroPro.tHeroDesc;
		HeroAtkGrow.text = allEffect.atkGrowUp.ToString();
		HeroHpGrow.text = allEffect.hpGrowUp.ToString();
		heroDefGrow.text = allEffect.defendGrowUp.ToString();
		HeroAtk.text = allEffect.atk.ToString() ;
		HeroHp.text = allEffect.hp.ToString();
		HeroDef.text = allEffect.defend.ToString();
		HeroLead.text = allEffect.leader.ToString();
		HeroCrit.text = allEffect.critRate.ToString();
		HeroAvoid.text = allEffect.avoidRate.ToString();
		HeroHit.text = allEffect.hitRate.ToString();
		HeroAtkSort.text = allEffect.atkSort.ToString();
		HeroSkillCrit.text = allEffect.skillCritRate.ToString();
		HeroBlock.text = allEffect.blockRateRate.ToString();
		HeroMinHurt.text = allEffect.minHurt.ToString();
		HeroTurnAtk.text = allEffect.turnAtkRate.ToString();
	}
	
}
