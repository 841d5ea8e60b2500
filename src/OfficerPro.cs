/*
 * Officer row: a name plus attack, hp and defense increase rates.
 */
using UnityEngine;

public class OfficerPro
{
	public int tId;
	public string tName;
	public int tAtkIncRate;
	public int tHpIncRate;
	public int tDefendIncRate;
}
