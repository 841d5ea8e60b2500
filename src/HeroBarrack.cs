/*
 * One hero slot in the barracks. Init shows the hero, its troop type and its troop count against
 * the Leader cap. The other methods step a local count toward that cap and report how many troops
 * and how much forage are still missing.
 */
using UnityEngine;

public class HeroBarrack : MonoBehaviour
{
	public UISprite heroCase;
	public UISprite heroImg;
	public UISprite armsImg;
	public UILabel heroLvLab;
	public UILabel heroNamgLab;
	public UILabel armsLab;
	public UILabel soldierNumLab;
	public UIProgressBar proBar;
	public TroopSeatData mTroopSeat;
	/// <summary>
	/// The displayed count. It starts at the seat's tRankerNum and is raised by UpdateSoldierNum,
	/// while the seat value itself is left unchanged.
	/// </summary>
	int rankerNum;
	void Start()
	{

	}
	public void Init ( TroopSeatData troopSeatData )
	{
		mTroopSeat = troopSeatData;
		heroCase.spriteName = mTroopSeat.mHeroData.heroPro.tColorTypeImg;
		heroImg.spriteName = mTroopSeat.mHeroData.heroPro.tImgName;
		armsImg.spriteName = mTroopSeat.mHeroData.heroPro.RankerTypeName;
		heroLvLab.text = mTroopSeat.mHeroData.tLv.ToString();
		heroNamgLab.text = mTroopSeat.mHeroData.heroPro.tName;
		armsLab.text = mTroopSeat.mHeroData.mRankerPro.tName;
		soldierNumLab.text = mTroopSeat.tRankerNum + "/" + mTroopSeat.mHeroData.Leader;
		rankerNum = mTroopSeat.tRankerNum;
		proBar.value = ( float ) mTroopSeat.tRankerNum / ( float ) mTroopSeat.mHeroData.Leader;
		
	}
	
	public void UpdateSoldierNum()
	{
		if ( ( float ) rankerNum / ( float ) mTroopSeat.mHeroData.Leader < 1f ) {
			rankerNum += 1;
			proBar.value = ( float ) rankerNum / ( float ) mTroopSeat.mHeroData.Leader;
			soldierNumLab.text = rankerNum + "/" + mTroopSeat.mHeroData.Leader;
		}
	}
	
	public int GetRequestRanker ()
	{
		return mTroopSeat.mHeroData.Leader - rankerNum;
	}
	
	public int GetRequestForage()
	{
		// Missing troops times the forage cost per troop. For example, Leader 10 with 7 troops and
		// a cost of 5 gives 3 * 5 = 15.
		return GetRequestRanker() * mTroopSeat.mHeroData.mRankerPro.tCostForage;
	}
}
