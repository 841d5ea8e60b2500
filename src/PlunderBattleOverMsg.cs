/*
 * Plain data holder for a raid battle's outcome: a win flag and the amounts gained.
 */
using UnityEngine;

public class PlunderBattleOverMsg  { 
	public int mIsWin; 
	public int mIncSliver;
	public int mIncForage;
	public int mIncScore;
	public int mIncExploit;
}
