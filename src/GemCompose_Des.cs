/*
 * Cost panel for synthesis. It shows the target gem, then the source gem and the extra item it
 * needs, each as an owned count against a required count. Init takes the target and derives the
 * source as the same type one level lower; GemInit takes the source and derives the target one
 * level higher. When the UICenterOnChild list finishes centering, Finish reads the centered
 * GemSelect, redraws the panel and moves the highlight.
 */
using UnityEngine;
using System.Collections.Generic;

public class GemCompose_Des : MonoBehaviour {
	
	public UISprite GemAfter;
	public UILabel GemAfterLv;
	public UILabel GemAfterName;
	public UILabel GemAfterDes;
	/// <summary>
	/// The last target drawn by Init; GemCompose passes it to the success popup.
	/// </summary>
	public GemPro GemAfterPro;

	public UISprite GemBefore;
	public UILabel GemBeforeNum;
	public UILabel GemBeforeLv;
	public UILabel GemBeforeName;

	public UISprite ReelBefore;
	public UILabel ReelBeforeNum;
	public UILabel ReelBeforeLv;
	public UILabel ReelBeforeName;

	public UICenterOnChild center;

	void Start(){
		center.onFinished += Finish;
	}

	public void Finish()
	{
		// Nothing is centered while the list is empty, so nothing is redrawn.
		if(center.centeredObject != null){
			Init(center.centeredObject.GetComponent<GemSelect>().pro);
			CenterLight();
		}
	}

	void CenterLight()
	{
		// Every child of the centered grid must carry a GemSelect. All highlights go off before
		// the centered one comes on.
		foreach (Transform item in center.transform) {
			item.GetComponent<GemSelect>().JinBian.gameObject.SetActive(false);
		}
		center.centeredObject.GetComponent<GemSelect>().JinBian.gameObject.SetActive(true);
	}

	public void Init(GemPro data)
	{
		if(data == null){return;}
		KitBagAtlasManager.Instance.SetSprite(GemAfter,data.GetImg());
		GemAfter.spriteName = data.GetImg();
		GemAfterLv.text = "LV."+data.tLevel;
		GemAfterName.text = data.GetName();
		GemAfterDes.text = data.GetDesc();
		GemAfterPro = data;
		List<GemPro> pro = new List<GemPro> (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.Values);
		List<GemData> Newdata = new List<GemData> (Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList.Values);
		// The source gem must exist, so the target must be level 2 or above; GemCompose never
		// lists level 1.
		GemPro beforeData = pro.Find(delegate(GemPro a) {
			return a.tGemTypeId == data.tGemTypeId && a.tLevel == data.tLevel -1;
		});

        KitBagAtlasManager.Instance.SetSprite(GemBefore, beforeData.GetImg());
		GemBefore.spriteName = beforeData.GetImg();
		GemData GemBeforeData = Newdata.Find(delegate(GemData a) {
			return a.mGemPro.GetId() == beforeData.GetId();
		});
		// A missing bag entry counts as 0. Example: 2 owned and 3 required shows 2/3, with the 2
		// in NGUI red.
		if((GemBeforeData != null ? GemBeforeData.mNum:0) >= beforeData.tTurnCostGemNum){ 
			GemBeforeNum.text = (GemBeforeData != null ? GemBeforeData.mNum:0)+ "/" +beforeData.tTurnCostGemNum;
		}
		else{
			GemBeforeNum.text = "[FF0000]"+(GemBeforeData != null ? GemBeforeData.mNum:0)+ "[-]/" +beforeData.tTurnCostGemNum;
		}
		GemBeforeLv.text = "LV."+beforeData.tLevel;
		GemBeforeName.text = beforeData.GetName();

        KitBagAtlasManager.Instance.SetSprite(ReelBefore, beforeData.tTurnCostItem.GetImg());
		ReelBefore.spriteName = beforeData.tTurnCostItem.GetImg();
		List<ItemData> ItemData = new List<ItemData> (Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList.Values);
		ItemData ReelData = ItemData.Find(delegate(ItemData a) {
			return a.mItemPro.GetId() == beforeData.tTurnCostItem.GetId();
		});
		
		// The same check for the extra cost item, with the owned count against tTurnCostNum.
		if((ReelData != null ? ReelData.tNum : 0) >= beforeData.tTurnCostNum){
			ReelBeforeNum.text = (ReelData != null ? ReelData.tNum : 0)+ "/" +beforeData.tTurnCostNum;
		}
		else{
			ReelBeforeNum.text = "[FF0000]"+(ReelData != null ? ReelData.tNum : 0)+ "[-]/" +beforeData.tTurnCostNum;
		}
		// Shows the target's level, one above the source.
		ReelBeforeLv.text = "LV."+(beforeData.tLevel+1);
		ReelBeforeName.text = beforeData.tTurnCostItem.GetName();
	}

	/// <summary>
	/// Unlike Init, this takes the source gem, looks up counts by dictionary key, treats missing
	/// keys as 0 and adds no red markup.
	/// </summary>
	public void GemInit(GemPro data)
	{
		if(data == null){return;}
		List<GemPro> pro = new List<GemPro> (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.Values);
		List<GemData> Newdata = new List<GemData> (Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList.Values);
		GemPro afterData = pro.Find(delegate(GemPro a) {
			return a.tGemTypeId == data.tGemTypeId && a.tLevel == data.tLevel + 1;
		});

        KitBagAtlasManager.Instance.SetSprite(GemAfter, afterData.GetImg());
		GemAfter.spriteName = afterData.GetImg();
		GemAfterLv.text = "LV."+afterData.tLevel;
		GemAfterName.text = afterData.GetName();
		GemAfterDes.text = afterData.GetDesc();


        KitBagAtlasManager.Instance.SetSprite(GemBefore, data.GetImg());
		GemBefore.spriteName = data.GetImg();
		int num = Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList.ContainsKey(data.GetId())? Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList[data.GetId()].GetNum():0;
		GemBeforeNum.text = num + "/" +data.tTurnCostGemNum;
		GemBeforeLv.text = "LV."+data.tLevel;
		GemBeforeName.text = data.GetName();

        KitBagAtlasManager.Instance.SetSprite(ReelBefore, data.tTurnCostItem.GetImg());
		ReelBefore.spriteName = data.tTurnCostItem.GetImg();
		num = Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList.ContainsKey(data.tTurnCostItem.GetId())? Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList[data.tTurnCostItem.GetId()].GetNum():0;
		ReelBeforeNum.text = num + "/" +data.tTurnCostNum;
		ReelBeforeLv.text = "LV."+(data.tLevel+1);
		ReelBeforeName.text = data.tTurnCostItem.GetName();
	}
}
