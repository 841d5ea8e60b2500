/*
 * One gem slot on an equipment panel. Init draws the slot from its EquipSlotData, and a bag gem
 * dropped on it arrives through ChangeGem. Confirmation dialogs then lead on to isHaved and
 * GetChange, whose callbacks read the dragged gem and item from fields. GetChange records the gem
 * in the parent's gemDict, which is keyed by gem type, then sends the change and refreshes the
 * parent's counts.
 */
using UnityEngine; 
using System.Collections.Generic; 
 

	public class Equipment_Gem_GemPosition : MonoBehaviour {
		
		/// <summary>
		/// 图标
		/// </summary>
		public UISprite Icon;
		/// <summary>
		/// 父节点
		/// </summary>
		public Equipment_Gem equipment_Gem;
		/// <summary>
		/// 宝石数据
		/// </summary>
		public GemData gemData;
		/// <summary>
		/// 位置id
		/// </summary>
		public int positionId;
		
		///操作的目标物品
		GemDropItem gemDropItem;
		/// <summary>
		/// Cleared only for a locked seat of 2 or below; while false, every drop is refused at
		/// once.
		/// </summary>
		bool enable = true; 

		/// <summary>
		/// The dragged gem and its drag item, kept for the dialog callbacks that run after
		/// ChangeGem returns.
		/// </summary>
		GemData data;
		GemDropItem item;
		bool judge;


		public EquipSlotData equipSlotData;

		public void Init(EquipSlotData data)
		{
			equipSlotData = data;
			positionId = data.mSeatId;
			gemData = null;
			// Reset so that a reused slot forgets earlier state. Only a locked seat of 2 or below
			// turns it off again; locked seats above 2 get a blank sprite but still accept drops.
			enable = true;
			//如果存在已经打开
			if(data.mIsOpen)
			{
				//如果装备上有宝石
				if(data.mGemData != null){gemData = data.mGemData;Icon.spriteName = data.mGemData.mGemPro.tImg;}
				//否则显示空位
				else Icon.spriteName = "kong";
			}
			//如果没有解锁
			else {
				//如果位置小于等于2
				if(positionId <= 2)
				{
					//显示挂锁
					Icon.spriteName = "suo";enable = false;}
				//如果位置大于2
				else Icon.spriteName = string.Empty;  
			}
		}
		/// <summary>
		/// 交换宝石
		/// </summary>
		/// <param name="data">拖入的宝石</param>
		/// <param name="item">拖动的物品</param>
		public void ChangeGem(GemData data,GemDropItem item)
		{
			this.data = data; 
			this.item = item; 
			//如果位置不可用
			if (!enable) {
				// Tells the drag item the drop failed, so it shows its icon again.
				item.GetResult(false);return;
			}else {
				gemDropItem = item;				
				judge = false;
				//如果存在宝石
				if(gemData != null)
				{
					GlobalModule.Instance.ShowTips("确定覆盖宝石吗？",delegate(){
							
						isHaved();
					}, delegate() {
						
						item.GetResult(false); 
						judge = false;
					});				
				}
				else {					
					isHaved();
				}
			}				
		}
		/// 判断是否已经存在了这个宝石
		void isHaved()
		{
			//判断是否已经存在此种类的宝石了
			if (equipment_Gem.gemDict.ContainsKey(data.mGemPro.tGemTypeId)){
				//判断要交换的人是不是自己
				if (gemData != null && gemData.mGemPro.tGemTypeId == data.mGemPro.tGemTypeId) {
					//确定覆盖宝石
					GlobalModule.Instance.ShowTips("确定摧毁宝石吗？",delegate(){
						GetChange();
					},delegate(){
						item.GetResult(false); 
						judge = false;
					});
				}else {
					// A gem of this type sits in another seat, so the drop is refused.
					GlobalModule.Instance.ShowTips("别的位置已经有一个同样的宝石了,无法镶嵌");
					item.GetResult(false); 
				}
			}else {
				GetChange();
			}
		}
		/// 更换宝石
		void GetChange()
		{
			gemData = data;
			Icon.spriteName = data.mGemPro.tImg;
			if (equipment_Gem.gemDict.ContainsKey(gemData.mGemPro.tGemTypeId))
			{
				foreach (KeyValuePair<GemTypeEnum, GemData> item in equipment_Gem.gemDict)
				{
					if(item.Value == gemData)
					{
						equipment_Gem.gemDict[item.Key] = gemData;
					}
				}
			}
			else {
				equipment_Gem.gemDict.Add(data.mGemPro.tGemTypeId,gemData);
			}
			// The server gets the gem id and this seat; InitGemNum then refreshes the parent's
			// counts.
			equipment_Gem.SendPack(data.GetId(),positionId); 
			equipment_Gem.InitGemNum();
		}
		void OnClick()
		{
			if (this == null) {Debuger.Log("OnClick is Empty");}
			equipment_Gem.ShowGemDetail(gemData,this);
		}
		/// <summary>
		/// 移除宝石
		/// </summary>
		public void RemoveGem()
		{
			Icon.spriteName = "EmptyGem";
			gemData = null;
		}
	}
