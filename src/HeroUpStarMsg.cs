/*
 * Holds the player hero that InitHeroUpStarMsg picked for a star-up notice.
 */
using UnityEngine;

public class HeroUpStarMsg
{
	public HeroData heroData;
}
