/*
 * Ties a hero color tier to its hero and the chip count it needs.
 */
using UnityEngine;

public class HeroChipPro {
	public HeroColorTypeEnum mHeroColorTypeEnum;
	public HeroPro mHeroPro;
	public int mNeedChipNum;
}
