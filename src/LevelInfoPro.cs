/*
 * One player level row with experience, unlocks, costs and muscle gain.
 */
using UnityEngine;

public class LevelInfoPro
{
	public int tLv;
	public int tExp;
	public int tUnLockTroopNum;
	public int tMuscleInit;
	public int tMuscleArgs;
	public int tHeroLvUpCostExploit;
	public int tEquipLvUpCostSliver;
	
	/// <summary>
	/// Linear: init 20 and args 2 at level 10 give 40.
	/// </summary>
	public int LvUpGetMuscle
	{
		get{ return tMuscleInit + tLv * tMuscleArgs;}
	}
}
