/*
 * One soul node on the star soul map. Init looks up which soul sits at this position of the layer,
 * then shows it fully when composed (isOpen 1) and hides it otherwise. A hidden node is lit when
 * the kit bag holds every cost item. Clicking opens the detail panel for a composed soul, or the
 * compose tip for any other.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarSoulPosition : MonoBehaviour {
	
	public bool isOpen = false;
	
	public UISprite soulPosition = null;
	
	private StarSoulPro pro = null;
	
	public int id = 0;

    public GameObject light;
	
	// Use this for initialization
	public void Init(int Lay,int position,int isOpen){
		int temp = UserDataManager.Instance.downLoadDataManager.mStarSoulLayerProDic [Lay].tSoul [position];
		
		pro = UserDataManager.Instance.downLoadDataManager.mStarSoulProDic[temp];
		if (isOpen == 1) {
			this.isOpen = true;
			soulPosition.alpha = 1f;
            light.SetActive(false);
		}else{
			this.isOpen = false;
			soulPosition.alpha = 0f;
			if(!IsEnough(pro)){
                light.SetActive(false);
			}else{
                light.SetActive(true);
			}
		}
	}
	
	private bool IsEnough(StarSoulPro pro){
		foreach (var item in pro.CostItemDic) {

            Dictionary<int, ItemData> mItemDataDictionary = UserDataManager.Instance.mKitBagDataManager.mItemDataList;

            List<ItemData> mItemDataList = new List<ItemData>(mItemDataDictionary.Values);

            ItemData temp = mItemDataList.Find(a => a.mItemPro.GetId() == item.Key.GetId());

			// Any single cost item short of its amount fails the whole check; an item missing from
			// the bag counts as zero.
			if((temp != null ? temp.GetNum() : 0) < item.Value){
					return false;
			}
		}
		return true;
	}
	
	void OnClick()
    {
        if (isOpen)
        {
            StarSoulManager.instace.tip2.gameObject.SetActive(true);
            StarSoulManager.instace.tip2.Init(pro, id);
        }else
        {
            StarSoulManager.instace.tip.gameObject.SetActive(true);

            StarSoulManager.instace.tip.Init(pro, id);
        }
    }
}
