/*
 * Skill row holding effect ids that InitSkillEffectPro resolves into effect rows; skillEffectList
 * stays null until that call.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillPro {
	public int tId;
	public System.Collections.Generic.List<int> effectProIdList;
	public System.Collections.Generic.List<SkillEffectPro> skillEffectList;
	public int tCostEnergy;
	public string tSkillName;
	public int tUseCd;
	public string tImg;
	public string tAudioStr;
	public string tDesc;
	public List<SkillTimePro> skillTimeProList;

	public SkillPro()
	{
		effectProIdList = new List<int>();
		skillTimeProList = new List<SkillTimePro>();
	}

	/// <summary>
	/// Rebuilds the list on every call, skipping id 0 and logging duplicates; an id missing from
	/// the dictionary throws KeyNotFoundException.
	/// </summary>
	public void InitSkillEffectPro(Dictionary<int, SkillEffectPro> skillEffectPro)
	{
		skillEffectList = new List<SkillEffectPro>();
		foreach(var id in effectProIdList)
		{
			if(id != 0)
			{
				if(!skillEffectList.Contains(skillEffectPro[id]))
				{
					skillEffectList.Add(skillEffectPro[id]);
				}
				else
				{
					Debuger.LogError("skillEffectList already Exits thisSkillEffectPro id:" + id);
				}
			}
		}
	}
}
