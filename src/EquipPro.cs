/*
 * Describes one equipment table row and exposes it through the ICard interface. Upgrades are
 * followed through tNextId into the equipment table held by the user data manager's download data,
 * and gem effect descriptions are joined into one display string.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipPro : ICard {
	public int tId;
	public string tName;
	public string tDesc;
	public string tImg;
	public EquipType tType;
	public int tInitValueRate;
	public int tLvGrowUpRate;
	public int tMaxLv;
	public int tLvUpArgs;
	public int tNextId;
	public PriceType tTurnPriceType;
	public int tTurnCostPrice;
	public int tMaxGemNum;
	public int tSendPriceArgs;
	public List<OfferPro> mOfferProList = new List<OfferPro>();
	public CommonColorTypePro mCommonColorTypePro;
	public int tGemId1Type1;
	public int tGemId1Type2;
	public int tGemId1Type3;
	public int[] tGemIdType = new int[3];
	public List<GemEffectPro> mGemEffectProList = new List<GemEffectPro>();

	/// <summary>
	/// Joins every gem effect description with a newline between entries and none after the last;
	/// an empty list gives an empty string.
	/// </summary>
	public string mEffectStr
	{
		get{
			string result  = string.Empty;
			for(int i=0; i<mGemEffectProList.Count; i++)
			{
				result += mGemEffectProList[i].tDesc;
				if(i < mGemEffectProList.Count - 1)
				{
					result += "\n";
				}
			}
			return result;
		}
	}

	public TableType GetTableType()
	{
		return TableType.TABLE_TYPE_GEM;
	}
	
	public int GetId()
	{
		return tId;
	}
	
	public string GetName()
	{
		return tName;
	}
	
	public string GetImg()
	{
		return tImg;
	}
	
	public string GetDesc()
	{
		return tDesc;
	}
	
	/// <summary>
	/// Each equipment card counts as a single item.
	/// </summary>
	public int GetNum()
	{
		return 1;
	}

	
	/// <summary>
	/// A tNextId of 0 marks the end of the upgrade chain and yields an empty image name.
	/// </summary>
	public string GetNextPic(){
		if(tNextId != 0){
			return Singleton<UserDataManager>.Instance.downLoadDataManager.mEquipProList[tNextId].GetImg();
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Uses the same 0 sentinel as GetNextPic, but returns the next row itself or null.
	/// </summary>
	public EquipPro NextPro
	{
		get{
			if(tNextId != 0){
				return Singleton<UserDataManager>.Instance.downLoadDataManager.mEquipProList[tNextId];
			}
			else
			{
				return null;
			}
		}
	}

	public string GetColorRGB() {
		return mCommonColorTypePro.tRGBColor;
	}

	public CommonColorTypePro GetCommonColor() {
		return mCommonColorTypePro;
	}
}
