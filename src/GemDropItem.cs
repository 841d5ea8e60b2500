/*
 * Draggable bag gem. Released over an Equipment_Gem_GemPosition, it hides its icon and hands its
 * gem to that slot. The slot answers through GetResult: false shows the icon again and true
 * destroys this item.
 */
using UnityEngine; 

	public class GemDropItem : UIDragDropItem
	{
		GemData gemData;
		BagSlot bagSlot;

		protected override void OnDragDropRelease(GameObject surface)
		{
			if (surface != null)
			{
				Equipment_Gem_GemPosition slot = surface.GetComponent<Equipment_Gem_GemPosition>();
				if (slot != null)
				{
					ChangeEquip(slot);
				}
			}
			base.OnDragDropRelease(surface);			
		}
		void ChangeEquip(Equipment_Gem_GemPosition slot)
		{
			bagSlot = GetComponent<BagSlot>();
			bagSlot.icon.alpha = 0;
			slot.ChangeGem(bagSlot.iCard as GemData,this); 
		} 
		public void GetResult(bool judge)
		{
			bagSlot = GetComponent<BagSlot>();
			if(!judge){
				bagSlot.icon.alpha = 1;
				
			}else {
				Destroy(gameObject);
			}
		}
	}
