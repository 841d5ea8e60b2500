/*
 * Models one skill slot of a hero and the chain-trigger rate between slots. Each slot's rate comes
 * from HeroSkillDataManager.GetSkillRate, which pairs the slot's skill with the skill in the slot
 * before it; slot 1 is paired with the hero's own skill. ChangeSkill links a slot to its hero and
 * manager, and GetRate and IsCanChange read those links. SkillOfferShowData builds preview rows in
 * which one slot holds a candidate skill.
 */
using System.Collections.Generic;

public class HeroSkillData : System.ICloneable
{
	/// <summary>
	/// Set only by ChangeSkill; GetRate and IsCanChange read it for slots above 1.
	/// </summary>
	private HeroSkillDataManager mHeroSkillDataManager;

	public HeroData mHeroData;
	public int mSlotSeatId; // 战法
	
	public SkillPro mSkillPro;

	/// <summary>
	/// Returned as-is by GetRate for gate heroes.
	/// </summary>
	public int mRate; // 用于赤壁界面预览

	public string mSkillRate
	{
		get
		{
			if(mSkillPro == null)
			{
				return null;
			}

			if(mSlotSeatId == 1)
			{
				// The rate is divided by 10 with integer division before "%" is added, so 155
				// becomes "15%".
				return HeroSkillDataManager.GetSkillRate(mHeroData.GetSkillPro(), mSkillPro)/10 + "%";
			}
			
			return  HeroSkillDataManager.GetSkillRate(mHeroData.mHeroSkillDataManager.mHeroSkillDataList[mSlotSeatId - 1].mSkillPro, mSkillPro)/10 + "%";
		}
	}

	#region Clone
	public object Clone()
	{
		return (HeroSkillData)this.MemberwiseClone();
	}

	public int GetRate()
	{
		if(mSkillPro == null)
		{
			return 0;
		}

		if(mHeroData.mHeroDataType == HeroDataType.HERO_DATA_TYPE_GATE)
		{
			return mRate;
		}

		SkillPro srcSkill;
		// Slot 1 chains from the hero's own skill, which is read by direct indexing of the skill
		// table. Slot n chains from slot n-1.
		if(mSlotSeatId == 1)
		{
			int heroSkillId = mHeroData.tSkillId;
			srcSkill = Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList[heroSkillId];
		}
		else
		{
			srcSkill = mHeroSkillDataManager.mHeroSkillDataList[mSlotSeatId - 1].mSkillPro;
		}

		if(srcSkill != null)
		{
			return HeroSkillDataManager.GetSkillRate(mSkillPro, srcSkill);
		}

		return 0;
	}

	public bool IsOpen()
	{
		HeroPro heroPro = mHeroData.heroPro;
		HeroColorPro colorPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroColorProList[heroPro.tColorType];
		int openSkillNum = colorPro.tOpenSkillNum;
		// Slots up to the colour row's open count are open; for example, a count of 2 opens slots
		// 1 and 2.
		if(mSlotSeatId <= openSkillNum)
		{
			return true;
		}

		return false;
	}

	public bool IsCanChange()
	{
		if(!IsOpen())
		{
			return false;
		}

		// Slot 1 can always change once open; later slots need the previous slot to hold a skill.
		if(mSlotSeatId <= 1)
		{
			return true;
		}

		if(mHeroSkillDataManager.mHeroSkillDataList[mSlotSeatId - 1].mSkillPro == null)
		{
			return false;
		}

		return true;
	}

	public string GetRateStr()
	{
		int rate = GetRate();

		if(rate == 0)
		{
			return string.Empty;
		}

		// The rate is in thousandths, so 250 becomes 25 for the percentage text.
		float rateF = rate / 1000f * 100f;

		return "有" + rateF.ToString() + "%概率触发连锁";
	}

	public string GetOpenConditionStr()
	{
		if(IsOpen())
		{
			return string.Empty;
		}

		// Text shown for a slot that is still closed, chosen by slot id.
		switch(mSlotSeatId)
		{
		case 1:
			return "蓝色品质开启";
		case 2:
			return "金色品质开启";
		case 3:
			return "暂未开发";
		default:
			return string.Empty;
		}
	}


	public void ChangeSkill(int skillId,HeroData heroData, HeroSkillDataManager manager)
	{
		mHeroData = heroData;
		mHeroSkillDataManager = manager;
		// A skill id of 0 empties the slot; an unknown id is logged and also leaves the slot
		// empty.
		if(skillId != 0)
		{
			if(Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList.ContainsKey(skillId))
			{
				mSkillPro = Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList[skillId];
			}
			else
			{
				Debuger.LogError("ChangeSkill skillPro not found, skillProId = " + skillId);
				mSkillPro = null;
			}
		}
		else
		{
			mSkillPro = null;
		}
	}

	#endregion
}

public class SkillChangeMsg
{
	public SkillPro mSkillPro;
}

public class SkillOfferSlotShowData
{
	public SkillPro mSkillPro;
	public int mSlotSeatId;
	public string mRateStr;
}

public class SkillOfferShowData
{
	// 添加的数据
	public int mSlotSeatId;
	public HeroData mHeroData;
	public SkillPro mSkillPro;
	public int mHeroNum;

	public List<SkillOfferSlotShowData> mSkillOfferSlotShowData = new List<SkillOfferSlotShowData>();

	/// <summary>
	/// Builds preview rows, appending them to any rows already in the list. Row one is the hero's
	/// own skill with slot 0 and no rate. Slots are then copied in manager order with the target
	/// slot replaced by the candidate skill, stopping at the first empty slot that is not the
	/// target. Each row's rate pairs its skill with the preceding copied slot, and slot 1 is paired
	/// with the hero's skill.
	/// </summary>
	public void SetSkillOfferSlotShowData()
	{
		SkillOfferSlotShowData showDataForSlot = new SkillOfferSlotShowData();
		showDataForSlot.mSkillPro = mHeroData.GetSkillPro();
		showDataForSlot.mSlotSeatId = 0;
		showDataForSlot.mRateStr = string.Empty;

		mSkillOfferSlotShowData.Add(showDataForSlot);

		Dictionary<int, HeroSkillData> tempDic = new Dictionary<int, HeroSkillData>();

		foreach(HeroSkillData data in mHeroData.mHeroSkillDataManager.mHeroSkillDataList.Values)
		{
			if(data.mSkillPro == null && data.mSlotSeatId != mSlotSeatId)
			{
				break;
			}

			if(data.mSlotSeatId == mSlotSeatId)
			{
				HeroSkillData p = new HeroSkillData();
				p.mHeroData = mHeroData;
				p.mSlotSeatId = mSlotSeatId;
				p.mSkillPro = mSkillPro;
				tempDic[p.mSlotSeatId] = p;
			}
			else
			{
				tempDic[data.mSlotSeatId] = data;
			}
		}

		foreach(HeroSkillData data in tempDic.Values)
		{		
			SkillOfferSlotShowData item = new SkillOfferSlotShowData();

			SkillPro srcP;
			if(data.mSlotSeatId == 1)
			{
				srcP = showDataForSlot.mSkillPro;
			}
			else
			{
				srcP = tempDic[data.mSlotSeatId - 1].mSkillPro;
			}

			int rate = HeroSkillDataManager.GetSkillRate(data.mSkillPro, srcP);

			item.mSkillPro = data.mSkillPro;
			item.mSlotSeatId = data.mSlotSeatId;
			// The rate is in thousandths shown as a percentage, so 300 becomes "30%".
			item.mRateStr = (rate / 1000f * 100f).ToString() + "%";

			mSkillOfferSlotShowData.Add(item);
		}
	}


}
