/*
 * Holds one banneret table row: id, score bounds, name, the unlock star count, and its officers.
 */
using UnityEngine;
using System.Collections.Generic;

public class BanneretPro
{
	public int tId;
	public int tMinScore;
	public int tMaxScore;
	public string tName;
	public int tUnlockStartNum;
	public List<OfficerPro> mOfficerProList = new List<OfficerPro>();
}
