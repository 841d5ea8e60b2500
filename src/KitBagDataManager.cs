/*
 * Holds the player's bag plus an enemy's gems and equipment, filled from server messages read with
 * BinaryReader. Each category follows one pattern: an Init method clears its dictionary and hands
 * off to a Change method. That method reads a count followed by that many records and merges them
 * by key, while Delete methods remove ids. Items and gems are keyed by table id, equipment by
 * unique piece id. Gem and equipment objects are updated in place, so references held elsewhere,
 * such as troop seats, see the new values. The manager also carries the chip-use, gem-compose and
 * equipment-evolve messages and answers capacity, count and filtered-list queries.
 */
using System.IO;
using System.Collections.Generic;

//<summery> 储存背包数据管理类 </summery>
public class KitBagDataManager
{
	public KitBagChipUseMsg mKitBagChipUseMsg = new KitBagChipUseMsg();

	/// <summary>
	/// InitBeforeEquipTurnSuccessMsg must run before InitAfterEquipTurnSuccessMsg, because the
	/// after step compares against the row saved here.
	/// </summary>
	public EquipTurnSuccessMsg mEquipTurnSuccessMsg = new EquipTurnSuccessMsg();

	public KitBagGemComposeMsg mKitBagGemComposeMsg = new KitBagGemComposeMsg();

	public Dictionary<int, ItemData> mItemDataList =  new Dictionary<int, ItemData>();

	public Dictionary<int, GemData> mGemDataList = new Dictionary<int, GemData>();

	/// <summary>
	/// Enemy gems and equipment are kept apart, and the count and list queries read only the
	/// player's own dictionaries.
	/// </summary>
	public Dictionary<int, GemData> mEnemyGemDataList = new Dictionary<int, GemData>();

	public Dictionary<int, EquipData> mEquipDataList = new Dictionary<int, EquipData>();

	public Dictionary<int, EquipData> mEnemyEquipDataList = new Dictionary<int, EquipData>();


	public KitBagDataManager()
	{
	}

	public void InitBeforeEquipTurnSuccessMsg(EquipData equipData)
	{
		mEquipTurnSuccessMsg.mBeforeEquipPro = equipData.mEquipPro;
	}

	/// <returns>背包最大数量</returns>
	public int GetMaxKitBagNum()
	{
		int maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.KIT_BAG_MAX);
		return maxNum;
	}
	
	/// <returns>背包当前数量</returns>
	public int GetNowKitBagNum()
	{
		// Gems count once per kind because they are keyed by table id; worn pieces stay in
		// mEquipDataList, so each filled troop slot is subtracted: 10 items, 3 gem kinds and 5
		// pieces with 2 worn give 16.
		int nowNum = 0;
		//本身物品
		nowNum += mItemDataList.Count;
		//宝石
		nowNum += mGemDataList.Count;
		//装备
		nowNum += mEquipDataList.Count;

		//减去上阵装备
		foreach(TroopSeatData troopSeatData in Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList.Values)
		{
			foreach(TroopEquipData troopEquipData in troopSeatData.mTroopEquipData.Values)
			{
				if(troopEquipData.mEquipData == null)
					continue;

				//可以过滤空
				nowNum--;
			}
		}

		return nowNum;
	}
	
	/// <summary>
	/// 物品最大使用数量
	/// </summary>
	/// <returns>The goods use max.</returns>
	public int GetGoodsUseMax(ICard card)
	{
		// Equipment, gems and any other non-item card can be used only once at a time.
		if(card.GetTableType() != TableType.TABLE_TYPE_NORMA_ITEM)
		{
			return 1;
		}
		
		ItemData itemData = card as ItemData;
		
		if(itemData == null)
		{
			Debuger.LogError("GoodsUseMax card as itemData err");
			return 1;
		}

		int goodsUseMax = 1;
		
		//先判断一下，金币或粮草仓库满容
		for(int i = 0, length = itemData.mItemPro.mRewardGoodProList.Count; i < length; i++)
		{
			// Only the first reward that is silver or exploit is checked, against the gold or
			// forage storehouse volume respectively.
			ICard iCard = itemData.mItemPro.mRewardGoodProList[i].mCard;
		
			if(iCard.GetTableType() == TableType.TABLE_TYPE_ATTR)
			{
				if(iCard.GetId() == (int)AttrType.ATTR_SILVER)
				{
					int maxStoreNum = BuildingInfoPop.GetGoldHouseVolume();
					goodsUseMax = GetGoodsUseMax(maxStoreNum, (AttrType)iCard.GetId(), itemData, i);
					break;
				}
				else if(iCard.GetId() == (int)AttrType.ATTR_EXPLOIT)
				{
					int maxStoreNum = BuildingInfoPop.GetForageHouseVolume();
					goodsUseMax = GetGoodsUseMax(maxStoreNum, (AttrType)iCard.GetId(), itemData, i);
					break;
				}
			}
		}

		// A many-to-one item with no storage limit found is allowed 99 uses before the stack
		// clamp.
		if((itemData.mItemPro.tRuleType == RuleTypeEnum.RULE_MULI_TO_ONE)
			&& (goodsUseMax == 1)
			)
		{
			goodsUseMax = 99;
		}
		
		// The result is clamped to the stack size and then to 999: 12 allowed uses with 5 owned
		// gives 5, and an empty stack gives 0.
		if(goodsUseMax > itemData.tNum)
			goodsUseMax = itemData.tNum;
		
		if(goodsUseMax > 999)
			goodsUseMax = 999;
		
		return goodsUseMax;
	}
	
	private int GetGoodsUseMax(int maxStoreNumm, AttrType attrType, ItemData itemData, int i)
	{
		//粮草最大容量
		int goodsUseMax = 1;
		
		//剩余空间
		int leftNum = maxStoreNumm - Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(attrType);
		
		// Free storage decides the count: capacity 10000 with 4000 held leaves 6000, and 500 per
		// use allows 12 uses.
		if(leftNum > 0)
		{
			int num = itemData.mItemPro.mRewardGoodProList[i].mRewardNum;
			
			goodsUseMax = leftNum / num;
		}
		
		// A full store, or a reward larger than the free space, still returns 1.
		if(goodsUseMax <= 0)
			goodsUseMax = 1;
		
		return goodsUseMax;
	}
	
	public void InitAfterEquipTurnSuccessMsg(EquipData equipData)
	{
		mEquipTurnSuccessMsg.SetIsOpenNumSlot(equipData);
	}
	
	#region 物品数据
	public void ItemInit(BinaryReader br)
	{
		// Init replaces the whole item set, while ItemChange alone only adds or overwrites
		// entries.
		mItemDataList.Clear();
		
		ItemChange(br);
	}

	public void ItemChange(BinaryReader br)
	{
		Dictionary<int, ItemPro> itemProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mItemProList;
		
		// Each record is three Int32 values: item table id, count and temporary flag.
		int itemSize = br.ReadInt32();
		
		for(int i = 0; i < itemSize; i++)
		{
			ItemData itemData = new ItemData();
			itemData.tItemProId = br.ReadInt32();
			itemData.tNum = br.ReadInt32();
			itemData.tIsTemp = br.ReadInt32();
			
			if(itemProList.ContainsKey(itemData.tItemProId))
			{
				itemData.mItemPro = itemProList[itemData.tItemProId];
				
				// A fresh object replaces any existing entry for the id; unknown ids are logged
				// and dropped.
				mItemDataList[itemData.tItemProId] = itemData;
			}
			else
			{
				Debuger.LogError("ItemChange itemPro not fount itemProid = " + itemData.tItemProId);
			}
		}
	}

	public int GetGoodsNum(TableType tableType, int goodsId)
	{
		int num = 0;
		
		switch(tableType)
		{
		case TableType.TABLE_TYPE_NORMA_ITEM:
		{
			// A temporary stack reports 0.
			foreach(ItemData itemData in mItemDataList.Values)
			{
				if(itemData.mItemPro.tId == goodsId)
				{
					if(itemData.tIsTemp == 0)
						num = itemData.tNum;

					break;
				}
			}
		}
			break;
			
		case TableType.TABLE_TYPE_EQUIP:
		{
			foreach(EquipData equipData in mEquipDataList.Values)
			{
				// Equipment is counted piece by piece, since each piece is its own entry.
				if((equipData.mEquipPro.tId == goodsId) && (equipData.tIsTemp == 0))
					num++;
			}
		}
			break;
			
		case TableType.TABLE_TYPE_GEM:
		{
			foreach(GemData gemData in mGemDataList.Values)
			{
				// Gem stacks are matched by table id; a temporary stack leaves the count at 0.
				if((gemData.tIsTemp == 0) && (gemData.tGemProId == goodsId))
				{
					num = gemData.mNum;
				}
			}
		}
			break;
			
		default:
			Debuger.LogError("GetGoodsNum not this tableType, tableType = " + tableType);
			break;
		}
		
		return num;
	}

	public ICard GetICard(TableType tableType, int goodId)
	{
		switch(tableType)
		{
		// Items and gems are looked up by table id and equipment by piece id; a missing key
		// returns null.
		case TableType.TABLE_TYPE_NORMA_ITEM:
		{
			if(mItemDataList.ContainsKey(goodId))
			{
				return mItemDataList[goodId];
			}
		}
			break;
		case TableType.TABLE_TYPE_EQUIP:
		{
			if(mEquipDataList.ContainsKey(goodId))
			{
				return mEquipDataList[goodId];
			}
		}
			break;
		case TableType.TABLE_TYPE_GEM:
		{
			if(mGemDataList.ContainsKey(goodId))
			{
				return mGemDataList[goodId];
			}
		}
			break;

		default:
			Debuger.LogError("GetICard tableType err, tableType = " + tableType);
			break;
		}

		return null;
	}
	#endregion

	#region 宝石数据
	public void GemInit(BinaryReader br)
	{
		mGemDataList.Clear();
		// The flag selects the player's dictionary; GemEnemyInit passes false for the enemy one.
		GemChange(br, true);
	}

	public void GemEnemyInit(BinaryReader br)
	{
		mEnemyGemDataList.Clear();
		GemChange(br, false);
	}

	public void GemChange(BinaryReader br, bool isSelf)
	{
		Dictionary<int, GemData> gemDataListBag = null;
		if(isSelf)
		{
			gemDataListBag = mGemDataList;
		}
		else
		{
			gemDataListBag = mEnemyGemDataList;
		}
		Dictionary<int, GemPro> gemProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList;
		
		int gemSize = br.ReadInt32();
		
		for(int i = 0; i < gemSize; i++)
		{
			// Each record is three Int32 values: gem table id, temporary flag and count.
			int gemProId = br.ReadInt32();
			GemData gemData = null;
			// An existing object is reused so references held elsewhere, such as the gem compose
			// message, see the new count.
			if(gemDataListBag.ContainsKey(gemProId))
			{
				gemData = gemDataListBag[gemProId];
			}
			else
			{
				gemData = new GemData();
			}
			gemData.tGemProId = gemProId;
			gemData.tIsTemp = br.ReadInt32();
			gemData.mNum = br.ReadInt32();
			
			if(gemProList.ContainsKey(gemData.tGemProId))
			{
				gemData.mGemPro = gemProList[gemData.tGemProId];
				
				gemDataListBag[gemData.tGemProId] = gemData;
			}
			else
			{
				Debuger.LogError("GemChange gemPro not found gemProId = " + gemData.tGemProId);
			}
		}
	}
	#endregion

	#region 物品数据增量
	public void ItemDelete(BinaryReader br)
	{
		// The stream holds a count followed by item table ids; unknown ids are logged and skipped.
		int itemSize = br.ReadInt32();
		for(int i = 0; i < itemSize; i++)
		{
			int itemProid = br.ReadInt32();
			if(mItemDataList.ContainsKey(itemProid))
			{
				mItemDataList.Remove(itemProid);
			}
			else
			{
				Debuger.LogError("ItemDelete itemProid not found, itemProId = " + itemProid);
			}
		}
	}
	#endregion

	#region 宝石数据增量
	/// <summary>
	/// Only the player's gems are affected; enemy gems are rebuilt through GemEnemyInit.
	/// </summary>
	public void GemDelete(BinaryReader br)
	{
		int gemSize = br.ReadInt32();
		for(int i = 0; i < gemSize; i++)
		{
			int gemId = br.ReadInt32();
			if(mGemDataList.ContainsKey(gemId))
			{
				mGemDataList.Remove(gemId);
			}
			else
			{
				Debuger.LogError("GemDelete gemId not found, gemId = " + gemId);
			}
		}
	}
	#endregion
	
	#region 装备数据增量
	/// <summary>
	/// Removes by piece id from the player's equipment only.
	/// </summary>
	public void EquipDelete(BinaryReader br)
	{
		int equipSize = br.ReadInt32();
		for(int i = 0; i < equipSize; i++)
		{
			int equipId = br.ReadInt32();
			if(mEquipDataList.ContainsKey(equipId))
			{
				mEquipDataList.Remove(equipId);
			}
			else
			{
				Debuger.LogError("EquipDelete equipId not found, equipId = " + equipId);
			}
		}
	}
	#endregion

	#region 装备数据
	public void EquipInit(BinaryReader br)
	{
		mEquipDataList.Clear();
		EquipChange(br, true);
	}

	public void EquipEnemyInit(BinaryReader br)
	{
		mEnemyEquipDataList.Clear();
		EquipChange(br, false);
	}

	public void EquipChange(BinaryReader br, bool selfOrEnumy)
	{
		Dictionary<int, EquipData> equipDataListBag = null;
		Dictionary<int, GemData> gemDataListBag = null;
		if(selfOrEnumy)
		{
			equipDataListBag = mEquipDataList;
			gemDataListBag = mGemDataList;
		}
		else
		{
			equipDataListBag = mEnemyEquipDataList;
			gemDataListBag = mEnemyGemDataList;
		}
		Dictionary<int, EquipPro> equipProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mEquipProList;
		
		// Each record is equip table id, piece id, level, temporary flag, then four gem table ids,
		// all Int32.
		int equipSize = br.ReadInt32();
		
		for(int i = 0; i < equipSize; i++)
		{
			int equipProId = br.ReadInt32();
			int equipId = br.ReadInt32();
			EquipData equipData = null;
			// Existing pieces are updated in place, so troop seats holding the same object stay
			// current.
			if (equipDataListBag.ContainsKey(equipId))
			{
				equipData = equipDataListBag[equipId];
			}
			else
			{
				equipData = new EquipData();
			}
			equipData.tEquipProId = equipProId;
			equipData.tEquipId = equipId;
			equipData.tLv = br.ReadInt32();
			equipData.tIsTemp = br.ReadInt32();
			
			//装备上的宝石信息
			for(int j = 0; j < 4; j++)
			{
				// All four gem ids are always read, even for an unknown table row, which keeps the
				// stream aligned for the next record.
				int gemProId = br.ReadInt32();

				EquipSlotData equipSlotData = equipData.mEquipSlotDataList[j];
				equipSlotData.mSeatId = j + 1;
				// Slots start closed on every read; only the first tMaxGemNum are reopened below
				// once the table row is found.
				equipSlotData.mIsOpen = false;
				// A gem id of 0 empties the slot; socketed gems are separate objects with a count
				// of 1, not gem bag entries.
				if(gemProId != 0)
				{
					if(equipSlotData.mGemData == null)
					{
						equipSlotData.mGemData = new GemData();
						equipSlotData.mGemData.tGemProId = gemProId;
						equipSlotData.mGemData.tIsTemp = 0;
						if(Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.ContainsKey(gemProId))
						{
							equipSlotData.mGemData.mGemPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList[gemProId];
						}
						else
						{
							Debuger.LogError("EquipChange gemPro not found, gemProId = " + gemProId);
						}
						equipSlotData.mGemData.mNum = 1;
					}
					else
					{
						equipSlotData.mGemData.tGemProId = gemProId;
						
						if(Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.ContainsKey(gemProId))
						{
							equipSlotData.mGemData.mGemPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList[gemProId];
						}
						else
						{
							Debuger.LogError("EquipChange gemPro not found, gemProId = " + gemProId);
						}
						
						equipSlotData.mGemData.mNum = 1;
					}
				}
				else
				{
					equipSlotData.mGemData = null;
				}

				equipSlotData.mEquipData = equipData;
			}

			// Only pieces with a known table row are stored and get open slots; an unknown row is
			// logged, and a piece not already in the bag stays out.
			if(equipProList.ContainsKey(equipData.tEquipProId))
			{
				equipData.mEquipPro = equipProList[equipData.tEquipProId];
				
				equipDataListBag[equipData.tEquipId] = equipData;

				//设置装备上的宝石信息
				for(int k = 0; k < equipData.mEquipPro.tMaxGemNum; k++)
				{
					equipData.mEquipSlotDataList[k].mIsOpen = true;
				}
			}
			else
			{
				Debuger.LogError("EquipChange equipPro not found equipProId = " + equipData.tEquipProId);
			}
		}
	}
	#endregion

	#region 碎片使用数据
	public void InitKitBagChipUseMsg(BinaryReader br)
	{
		int heroProId = br.ReadInt32();

		// The stream holds one hero id; when it is not found the previous hero stays in the
		// message.
		if(Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.ContainsKey(heroProId))
		{
			mKitBagChipUseMsg.mHeroData = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[heroProId];
		}
		else
		{
			Debuger.LogError("InitKitBagChipUseMsg heroData not found, heroId = " + heroProId);
		}
	}
	#endregion

	#region 物品数据
	public List<ItemData> GetItemDataList()
	{
		List<ItemData> itemDataListTemp = new List<ItemData>();
		
		foreach(ItemData itemData in mItemDataList.Values)
		{
			if(itemData.mItemPro == null)
				continue;
				
			if(itemData.mItemPro.tType != ItemTypeEnum.ITEM_TYPE_NORMAL)
				continue;
			
			itemDataListTemp.Add(itemData);
		}

		return itemDataListTemp;
	}
	#endregion

	#region 碎片数据
	public List<ItemData> GetChipDataList()
	{
		List<ItemData> itemDataListTemp = new List<ItemData>();
		
		foreach(ItemData itemData in mItemDataList.Values)
		{
			if(itemData.mItemPro == null)
				continue;
				
			if(itemData.mItemPro.tType != ItemTypeEnum.ITEM_TYPE_CHIP)
				continue;
			
			itemDataListTemp.Add(itemData);
		}
		
		return itemDataListTemp;
	}
	#endregion

	#region 材料数据
	public List<ItemData> GetMeterialDataList()
	{
		List<ItemData> itemDataListTemp = new List<ItemData>();
		
		foreach(ItemData itemData in mItemDataList.Values)
		{
			if(itemData.mItemPro == null)
				continue;
				
			// Materials are everything that is neither a normal item nor a chip.
			if((itemData.mItemPro.tType == ItemTypeEnum.ITEM_TYPE_NORMAL) || (itemData.mItemPro.tType == ItemTypeEnum.ITEM_TYPE_CHIP))
				continue;
			
			itemDataListTemp.Add(itemData);
		}
		
		return itemDataListTemp;
	}
	#endregion

	#region 宝石数据
	public List<GemData> GetGem()
	{
		List<GemData> gemDataList = new List<GemData>();
		
		foreach(GemData gemData in mGemDataList.Values)
		{
			// Entries without a table row are skipped here but returned by GetGemDataList.
			if(gemData.mGemPro == null)
				continue;
			
			gemDataList.Add(gemData);
		}
		
		return gemDataList;
	}

	public List<GemData> GetGemDataList()
	{
		List<GemData> gemDataList = new List<GemData>();
		
		foreach(GemData gemData in mGemDataList.Values)
		{
			gemDataList.Add(gemData);
		}

		return gemDataList;
	}
	#endregion

	#region 装备数据
	public List<EquipData> GetEquipDataList()
	{
		TroopBattleManager troopBattleManager = Singleton<UserDataManager>.Instance.troopDataManager;
		
		List<EquipData> equipDataListTemp = new List<EquipData>();
		
		foreach(EquipData equipData in mEquipDataList.Values)
		{
			if(equipData.mEquipPro == null)
				continue;
			
			// Pieces worn in a troop are left out, matching GetNowKitBagNum.
			if(troopBattleManager.IsEquipInTroop(equipData.tEquipId))
				continue;
			
			equipDataListTemp.Add(equipData);
		}

		return equipDataListTemp;
	}
	#endregion

	#region 宝石合成
	public void InitKitBagGemComposeMsg(BinaryReader br)
	{
		int gemId = br.ReadInt32();
		
		// The gem is looked up by table id; when it is absent the previous message is kept.
		if(mGemDataList.ContainsKey(gemId))
		{
			mKitBagGemComposeMsg.mGemData = mGemDataList[gemId];
		}
		else
		{
			Debuger.LogError("InitKitBagGemComposeMsg gemData not found, gemProId = " + gemId);
		}
	}
	#endregion

}
