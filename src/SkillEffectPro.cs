/*
 * Parses one tab-separated skill effect row into typed fields: target rules, three flags, effect
 * type, round and attack counts, and five generic values.
 */
using UnityEngine;

public class SkillEffectPro 
{
	public int tId;
	public string tDesc;
	public SkillTargetTypeEnum tTargetType;
	public int tTargetNum;
	public bool tIsIf;
	public bool tIsNeedJudge;
	public bool tIsSelf;
	public SkillEffectTypeEnum tEffectType;
	public int tRoundNum;
	public int tAtkNum;
	public int tValue1;
	public int tValue2;
	public int tValue3;
	public int tValue4;
	public int tValue5;

	public SkillEffectPro(string tableStr)
	{
		// Rows with fewer than 15 columns are logged and keep default field values; extra columns
		// are ignored.
		int columnNum = 15;
		string[] tableAry = tableStr.Split(new char[]{'\t'});
		if(tableAry.Length < columnNum)
		{
			Debuger.LogError("LoadHeroColorPro columnNumErr expect columnNum = "+columnNum+" reality columnNum = "+tableAry.Length+" "+tableAry);
			return;
		}
		// n walks the columns in order, so inserting a column here shifts every later field.
		int n = 0;
		tId = int.Parse(tableAry[n++].Trim());
		tDesc = tableAry[n++].Trim();
		// Numbers are cast to enums without range checks, and a non-numeric cell makes int.Parse
		// throw.
		tTargetType = (SkillTargetTypeEnum)(int.Parse(tableAry[n++]));
		tTargetNum = int.Parse(tableAry[n++]);
		// A flag is true only when its trimmed cell is exactly 1; any other text, even 2, gives
		// false.
		tIsIf = tableAry[n++].Trim() == "1";
		tIsNeedJudge = tableAry[n++].Trim() == "1";
		tIsSelf = tableAry[n++].Trim() == "1";
		tEffectType = (SkillEffectTypeEnum)(int.Parse(tableAry[n++]));
		tRoundNum = int.Parse(tableAry[n++]);
		tAtkNum = int.Parse(tableAry[n++]);
		tValue1 = int.Parse(tableAry[n++]);
		tValue2 = int.Parse(tableAry[n++]);
		tValue3 = int.Parse(tableAry[n++]);
		tValue4 = int.Parse(tableAry[n++]);
		tValue5 = int.Parse(tableAry[n++]);
	}
}
