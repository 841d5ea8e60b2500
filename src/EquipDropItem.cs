/*
 * Lets a bag item be dropped onto an equipment slot, where the item is equipped and the slot's
 * previous equipment is shown in the item's bag cell instead.
 */
using UnityEngine;

public class EquipDropItem : UIDragDropItem 
{
	private EquipData changeSlot;
	protected override void OnDragDropRelease (GameObject surface)
	{
		if (surface != null)
		{				
			MySlotEquip slot = surface.GetComponent<MySlotEquip>();	
			if (slot != null)
			{
				ChangeEquip(slot);
			}
		}
		base.OnDragDropRelease (surface);
	}
	
	private void ChangeEquip(MySlotEquip slot)
	{
		// Taken before ChangeEquip runs, because a successful change overwrites slot.equipData
		// with the dragged item.
		changeSlot = slot.equipData;
		if (slot.ChangeEquip(this.GetComponent<BagSlot>().iCard as EquipData))
		{
			this.GetComponent<BagSlot>().Init(changeSlot);
		}
	}



}
