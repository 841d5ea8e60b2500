/*
 * Shows one equipment slot of a given type on the hero panel: icon, level, evolve and level-up
 * badges, and a count of gems that could be fitted or upgraded. An empty slot lights up when the
 * bag holds equipment of its type, and tapping it opens the bag filtered to that type. Tapping an
 * equipped slot opens the equipment level-up popup. ChangeEquip and RemoveEquip send the change to
 * the server and refresh the slot, the hero detail and the select screen only on a zero result.
 * The owning HeroShowManger must be set in equipManagement before these calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class MySlotEquip : DragPanel 
{

	public EquipType type;
	public UISprite Icon;
	public UILabel Laber;
	public bool isNotEquip = false;
	public HeroShowManger equipManagement;
	public EquipData equipData;
	public UISprite levelBack;
	public UILabel levelText;
	public GameObject light;
	public GameObject CanFillSprite;
	public UILabel CanFillNumber;
	public bool isArenaShow = false;



	public GameObject IsCanLp;
	public GameObject IsCanEvo;

	/// <summary>
	/// The null branch looks for any bag equipment of this slot's type and stops at the first
	/// match. The light is not switched off here when no match is found.
	/// </summary>
	public void InitEq(EquipData data)
	{
		if(data != null)
		{
			KitBagAtlasManager.Instance.SetSprite(Icon,data.mEquipPro.tImg);
			Icon.spriteName = data.mEquipPro.tImg;
			levelBack.spriteName = "heise";
			levelText.text = "LV"+data.tLv;
			light.gameObject.SetActive(false);

		
			if(data.IsCanEvolve)
			{
				IsCanEvo.SetActive(true);
			}
			else
			{
				IsCanEvo.SetActive(false);
			}

			if(data.IsCanLevelUp)
			{
				IsCanLp.SetActive(true);
			}
			else
			{
				IsCanLp.SetActive(false);
			}
		}
		else
		{			
			Icon.spriteName = string.Empty;
			levelBack.spriteName = string.Empty;
			levelText.text = string.Empty;		
			
			List<EquipData>equipDataList = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetEquipDataList();
			foreach (EquipData Equip in equipDataList) 
			{
				if(Equip.mEquipPro.tType == type)
				{
					light.gameObject.SetActive(true);
					break;
				}
			}

		}
		IsCanFillGem();
	}
	
	/// <summary>
	/// 初始化显示在竞技场中
	/// </summary>
	/// <param name="isArenaShow">If set to <c>true</c> is arena show.</param>
	public void Init(TroopEquipData troopEquipData,bool isArenaShow)
	{
		// Arena mode runs the normal fill and then hides every badge, highlight and gem count, so
		// the slot is display-only.
		Init(troopEquipData);
		this.isArenaShow = isArenaShow;
		IsCanLp.SetActive(false);
		IsCanEvo.SetActive(false);
		light.gameObject.SetActive(false);
		CanFillSprite.gameObject.SetActive(false);
	}

	public void Init(TroopEquipData troopEquipData)
	{
		if (troopEquipData == null) 
		{
			equipData = null;
			KitBagAtlasManager.Instance.SetSprite(Icon,"hongse");
			levelBack.spriteName = string.Empty;
			levelText.text = string.Empty;	
			IsCanLp.SetActive(false);
			IsCanEvo.SetActive(false);
			CanFillSprite.SetActive(false);
		}
		else
		{
			equipData = troopEquipData.mEquipData;
			InitEq(equipData);
		}
	}               
	
	/// <summary>
	/// 更换装备
	/// </summary>
	public bool ChangeEquip(EquipData data)
	{
		if (isNotEquip)
			return false;
		if (data == null)
		{
			Debuger.Log ("装备为空");
			return false;
		}
		if (data.mEquipPro.tType != type) 
		{
			Debuger.Log("不符合");
			return false;
		}
		// The troop change takes the seat id from the owning panel, so equipManagement.seatData
		// must be set.
		int rst = Singleton<SendPacket>.Instance.TROOP_CHANGE_EQUIP(equipManagement.seatData.tSeatId,type,data.tEquipId);		
		if(rst != 0)
		{
			Singleton<PacketManager>.Instance.ShowErrCode(rst);
			return false;
		}
		equipData = data;
		InitEq(equipData);
		SelectHeroManager.instance.Init();
		equipManagement.InitHeroDetail();
		AudioManager.Instance.PlayAudio(1010);
		light.gameObject.SetActive(false);
		IsCanFillGem();
		return true;
	}	
	
	private void OnClick()
	{
		if(isNotEquip)
			return;
		if( equipData != null )
		{
			GameObject BagLevelUp = PopViewManager.CreatePopPanel("Lobby/EquipLevelUp");
			EquipmentManager equip = BagLevelUp.GetComponent<EquipmentManager>();
			equip.mySlotEquip = this;
			if(isArenaShow)
			{
				equip.InitArenaShow(equipData);
			}
			else
			{
				equip.Init(equipData);
			}
		}
		else
		{
			// Arena slots do nothing when empty. Otherwise the bag is opened if it is hidden,
			// scrolled to the start and filtered to this slot's type.
			if(isArenaShow)
			{
				return;
			}
			BagTweenManager bagTween = equipManagement.gameObject.GetComponent<BagTweenManager>();
			if(bagTween.Package.activeSelf == false)
			{
				bagTween.BagClick(null);
			}
			HeroShowManger.instance.scrollView.ResetPosition();

			equipManagement.InitPackage(type);
		}
	}
	
	public void RemoveEquip()
	{
		// Sending equipment id 0 unequips this slot's type for the seat.
		int rst = Singleton<SendPacket>.Instance.TROOP_CHANGE_EQUIP(equipManagement.seatData.tSeatId,type,0);
		
		if (rst != 0)
		{
			Singleton<PacketManager>.Instance.ShowErrCode(rst);
			return;
		}
		
		Icon.spriteName = string.Empty;
		levelBack.spriteName = string.Empty;
		levelText.text = string.Empty;
		equipData = null;
		// After removal the full bag is rebuilt so that the removed item appears again, and the
		// slot is lit to show it can be filled.
		equipManagement.InitPackages();
		SelectHeroManager.instance.UpdateHeroPosition(equipManagement.seatData.mHeroData.tHeroId);
		equipManagement.InitHeroDetail();
		CanFillSprite.SetActive(false);
		light.gameObject.SetActive(true);
		IsCanEvo.SetActive(false);
		IsCanLp.SetActive(false);

	}

	/// <summary>
	/// Counts open gem sockets that could be improved from the bag. An empty socket counts when a
	/// level-1 gem of the type listed at the same index in tGemIdType is owned. A filled socket
	/// counts when a gem one level higher of the same type is owned. For example, with three open
	/// sockets, one empty with a level-1 gem available, one holding a level-2 gem with a level-3
	/// gem owned, and one with nothing matching, the count is 2.
	/// </summary>
	private void IsCanFillGem()
	{
		if(equipData == null)
		{
			CanFillSprite.SetActive(false);
			return;
		}
		List<GemPro> gemProList = new List<GemPro>(Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.Values);
		List<GemData> gemDataList = new List<GemData>(Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList.Values);
		int number = 0;
		for (int i = 0; i < equipData.mEquipSlotDataList.Length; i++)
		{
			if(!equipData.mEquipSlotDataList[i].mIsOpen)
				continue;
			if(equipData.mEquipSlotDataList[i].mGemData == null)
			{
				GemPro gem = gemProList.Find (a => (int)a.tGemTypeId == equipData.mEquipPro.tGemIdType[i] && a.tLevel == 1);
				GemData gemTemp = gem == null ? null : gemDataList.Find (a => a.mGemPro.GetId() == gem.GetId()); 
				if( gemTemp != null)
				{
					number++;
				}
			}
			else
			{
				GemPro gem = gemProList.Find (a => a.tGemTypeId == equipData.mEquipSlotDataList[i].mGemData.mGemPro.tGemTypeId && a.tLevel == equipData.mEquipSlotDataList[i].mGemData.mGemPro.tLevel + 1);
				GemData gemTemp = gem == null ? null : gemDataList.Find (a => a.mGemPro.GetId() == gem.GetId()); 
				if( gemTemp != null)
				{
					number++;
				}
			}
		}
		if(number == 0)
		{
			CanFillSprite.SetActive(false);
			
		}
		else
		{
			CanFillSprite.SetActive(true);
			CanFillNumber.text = number.ToString();
		}
	}

	void OnEnable()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}
	
	void OnReceive(Opcodes opCode)
	{
		switch(opCode)
		{
		// Only the badges of an equipped slot are refreshed on HERO_ADD.
		case Opcodes.HERO_ADD:
			if(equipData == null)
			{
				return;
			}
			InitEq(equipData);
			break;
		}
		
	}
}
