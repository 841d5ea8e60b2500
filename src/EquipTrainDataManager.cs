/*
 * Equipment training helpers built from the tables: the materials an equipment's evolve (turn)
 * costs, each with how many of it the bag holds.
 */
using System.Collections.Generic;

public class EquipTurnShowData
{
	public OfferPro offerPro;
	public int tOwnNum;
}

public class EquipTrainDataManager
{
	/// <summary>
	/// 进阶所需材料及拥有数量；不能进阶时为空表
	/// </summary>
	public List<EquipTurnShowData> GetEquipTurnShowDataList(EquipData equipData)
	{
		List<EquipTurnShowData> list = new List<EquipTurnShowData>();
		if (equipData == null || equipData.mEquipPro == null || equipData.mEquipPro.NextPro == null)
		{
			return list;
		}

		KitBagDataManager kitBag = Singleton<UserDataManager>.Instance.mKitBagDataManager;
		foreach (OfferPro offerPro in equipData.mEquipPro.mOfferProList)
		{
			EquipTurnShowData showData = new EquipTurnShowData();
			showData.offerPro = offerPro;
			switch (offerPro.tTableType)
			{
				case TableType.TABLE_TYPE_NORMA_ITEM:
					if (kitBag.mItemDataList.ContainsKey(offerPro.tGoodsId))
					{
						showData.tOwnNum = kitBag.mItemDataList[offerPro.tGoodsId].tNum;
					}
					break;
				case TableType.TABLE_TYPE_GEM:
					if (kitBag.mGemDataList.ContainsKey(offerPro.tGoodsId))
					{
						showData.tOwnNum = kitBag.mGemDataList[offerPro.tGoodsId].mNum;
					}
					break;
			}
			list.Add(showData);
		}
		return list;
	}
}
