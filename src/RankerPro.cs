/*
 * Ranker row: base hp, attack and defense for HeroPro stat formulas, plus forage cost, cooldown,
 * type and images.
 */
using UnityEngine;

public class RankerPro {
	public int tId;
	public string tName;
	public int tHp;
	public int tAtk;
	public int tDefend;
	public int tCostForage;
	public int tCd;
	public RankerTypeEnum tRankerType;
	public string tImg;
	public HeroColorTypeEnum tOpenHeroColor;
	public string tIcon;
}
