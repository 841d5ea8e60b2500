/*
 * Inlay panel for one equipment gem slot. Init picks a target gem and shows its cost and how many
 * the bag holds, and the button sends EQUIP_ADD_GEM for it. A slot that holds a gem targets the
 * next level of that gem's type; an empty slot targets the level-1 gem whose type id equals
 * slotType. AddGem carries the bag entry that Init found over to Click. It stays null when the bag
 * has no entry or no higher level exists, and then the button does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gem_Position : MonoBehaviour 
{
	public UISprite Gem1;
	public UISprite Gem2;

	public UILabel GemDes;
	
	public UILabel NeedText;
	
	public UILabel CastText;

	public GameObject lvBtn;

	public UILabel Gem1Level;
	public UILabel Gem2Level;

	public UILabel gemNum;
	public EquipSlotData equipSlotData;
	public int slotType;
	GemData AddGem;

	int costMoney;
	AttrType attrType;
	void Start()
	{
		UIEventListener.Get(lvBtn).onClick = Click;
		UIEventListener.Get (Gem2.gameObject).onClick = ShowTip;
	}

	void ShowTip(GameObject go)
	{
		GlobalModule.Instance.ShowTips("获取途径:竞技场兑换,寻宝活动,幸运宝箱,宝石合成");
	}

	void Click(GameObject go)
	{
		if(AddGem == null){return;}
		if (GlobalModule.Instance.IsRequestEnough(attrType, costMoney)) Singleton<SendPacket>.Instance.EQUIP_ADD_GEM(equipSlotData.mEquipData.GetId(),AddGem.GetId(),equipSlotData.mSeatId);
	}


	public void Init()
	{
		Gem1.color = Color.white;
		Gem2.color = Color.white;
		GemPro gem = null;
		List<GemPro> pro = new List<GemPro> (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.Values);
		List<GemData> Newdata = new List<GemData> (Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList.Values);
	if(equipSlotData.mGemData != null){
			gem = pro.Find(delegate(GemPro a) {
				return a.tGemTypeId == equipSlotData.mGemData.mGemPro.tGemTypeId && a.tLevel == equipSlotData.mGemData.mGemPro.tLevel +1;
			});
			Gem1Level.text = "LV."+equipSlotData.mGemData.mGemPro.tLevel;
			// No higher level exists, so the labels are cleared, the pulse tween is removed and
			// AddGem is set to null.
			if (gem == null) {
				Gem2Level.text = GemDes.text = CastText.text = gemNum.text = string.Empty;
				foreach (TweenScale item in lvBtn.GetComponents<TweenScale>()) Destroy(item);
				AddGem = null; return;
			}
			Gem2Level.text = "LV."+(equipSlotData.mGemData.mGemPro.tLevel+1);

            KitBagAtlasManager.Instance.SetSprite(Gem1, gem.GetImg());

			Gem1.spriteName = gem.GetImg();
			NeedText.text = "镶嵌宝石:" + equipSlotData.mGemData.mGemPro.GetName();

		}else{
			gem = pro.Find(delegate(GemPro a) {
				return a.tLevel == 1 && (int)a.tGemTypeId == slotType;
			});
            KitBagAtlasManager.Instance.SetSprite(Gem1, gem.GetImg());
	
			Gem1.spriteName = gem.GetImg();
			Gem1.color = Color.gray;
			NeedText.text = "镶嵌宝石:" + gem.GetName();
		}
        KitBagAtlasManager.Instance.SetSprite(Gem2, gem.GetImg());

		Gem2.spriteName = gem.GetImg();
		GemDes.text = gem.GetDesc();

		string strcolor;
		// Price type 1 is paid in gold and any other value in silver; the amount turns red when
		// the player has less than it.
		if(gem.tInlayCostPriceType == 1){
			strcolor = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD) < gem.tInlayCostPriceNum ? "[FF0000]" : string.Empty ;
		}else {
			strcolor = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER) < gem.tInlayCostPriceNum ? "[FF0000]" : string.Empty ;
		}
		CastText.text = "镶嵌消耗:"+strcolor+gem.tInlayCostPriceNum+ (gem.tInlayCostPriceType == 1 ? "元宝" : "银两");
		costMoney = gem.tInlayCostPriceNum;
		attrType = gem.tInlayCostPriceType == 1 ? AttrType.ATTR_GOLD : AttrType.ATTR_SILVER;

		GemData gd = Newdata.Find(delegate(GemData a) {
			return a.mGemPro.GetId() == gem.GetId();
		});
		// One gem is needed. With at least one owned, the button gets a ping-pong scale tween up
		// to 1.2; otherwise every tween is removed and the count shows in red.
		if((gd != null ? gd.mNum : 0)  >= 1){
			gemNum.text = (gd != null ? gd.mNum : 0) +"/"+1;
			TweenScale add0 = lvBtn.GetComponent<TweenScale> ();
			if (add0 == null) add0 = lvBtn.AddComponent<TweenScale> ();
			add0.duration = 0.5f;
			add0.to = new Vector3 (1.2f, 1.2f, 1);
			add0.style = UITweener.Style.PingPong;
		}else {
			TweenScale[] ls = lvBtn.GetComponents<TweenScale>();
			foreach (TweenScale item in ls) {
				Destroy(item);
			}
			gemNum.text = "[FF0000]" + (gd != null ? gd.mNum : 0) +"[-]/"+1;
		}

		// Null when the bag holds none of the target gem.
		AddGem = gd;
	}
}
