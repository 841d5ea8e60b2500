/*
 * Groups the hero rows sharing one name with its chip item, per-color chip costs, star feeding
 * experience values and an illustration flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroNamePro
{
	public int tId;
	public string tName;
	public ItemPro mChipPro;
	public int tChipProId;
	public Dictionary<HeroColorTypeEnum, HeroChipPro> mChipCostList = new Dictionary<HeroColorTypeEnum, HeroChipPro>();
	public List<HeroPro> mHeroProList = new List<HeroPro>();
	public int tStarEatSelfExp;
	public int tStarEatOtherExp;
	
	public int tIsIllustrationsShow;
}
