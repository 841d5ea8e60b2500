/*
 * Lists the drop sources for one item card. Each Init clears the grid, keeps every LootList entry
 * whose ProId equals the card id, adds one row per match and asks the UIGrid to reposition; one
 * overload takes a hero offer, the other an equip turn's offer.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropLootManager : MonoBehaviour {

	public GameObject grid;
	public GameObject prefab;
	
	void Delete(){
		foreach (Transform item in grid.transform) {
			Destroy (item.gameObject);
		}
	}
	
	internal void Init (HeroOfferShowData data)
	{		
		Delete();

		List<PropsLootPro> list=Singleton<UserDataManager>.Instance.downLoadDataManager.LootList;		
		// No matching entries leaves the grid empty.
		List<PropsLootPro> filterList=list.FindAll((a)=>{return a.ProId==data.mCard.GetId();});

		foreach(PropsLootPro item in filterList){
			GameObject go=NGUITools.AddChild(grid,prefab);
			PropLootPosition p=go.GetComponent<PropLootPosition>();
			p.Init(item);
		}
		grid.GetComponent<UIGrid>().repositionNow=true;
	}
		
	internal void Init (EquipTurnShowData equipTurnShowData)
	{		
		Delete();
		
		List<PropsLootPro> list=Singleton<UserDataManager>.Instance.downLoadDataManager.LootList;		
		List<PropsLootPro> filterList=list.FindAll((a)=>{return a.ProId==equipTurnShowData.offerPro.mCard.GetId();});
		
		foreach(PropsLootPro item in filterList){
			GameObject go=NGUITools.AddChild(grid,prefab);
			PropLootPosition p=go.GetComponent<PropLootPosition>();
			p.Init(item);
		}
		grid.GetComponent<UIGrid>().repositionNow=true;
	}
	
}
