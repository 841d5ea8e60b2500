/*
 * Builds the grid of heroes that can be offered as evolve material, tracks which entries are
 * checked, and hands the checked hero ids to HeroEvolveManager.list. Init rebuilds the grid from a
 * HeroOfferShowData, Choose reports whether another entry may be checked, and GetSelectNum copies
 * the selection across.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroEvolveList : MonoBehaviour {

	public GameObject grid;
	public GameObject prefab;
	public List<EvolveListPosition> evolveList;

	public HeroEvolveManager heroEvolveManager;
    public HeroOfferShowData heroOfferShowData;
	public UIButton SelectBtn;

	void Start () {
		UIEventListener.Get(SelectBtn.gameObject).onClick=Select;
	}
	
	/// <summary>
	/// Returns the evolve panel to step one and then snapshots the checked ids, so the manager's
	/// list matches the selection when this view is left.
	/// </summary>
	void Select(GameObject go){
		heroEvolveManager.ShowStep1(go);
        GetSelectNum();
	}
	
	public void Init(HeroOfferShowData data){

		// Old entries are destroyed and the list replaced with an empty one, so a second Init
		// never keeps stale entries.
		foreach(EvolveListPosition go in evolveList){
			DestroyObject(go.gameObject);
		}
		
		evolveList=new List<EvolveListPosition>();
        heroOfferShowData = data;
        List<HeroData> heroList = data.mAllOfferList;
		int i=0;
		
		foreach(HeroData heroData in heroList){
			GameObject clone =NGUITools.AddChild(grid,prefab);
			clone.name=(i++).ToString();
			EvolveListPosition position=clone.GetComponent<EvolveListPosition>();
			position.heroEvolveList=this;
			evolveList.Add(position);
			if(data.mSelectHeroDataList.ContainsKey(heroData.tHeroId)){
				
				position.Init(heroData,true);
			}
			else{
				
				position.Init(heroData,false);
			}
			
		}
		grid.GetComponent<UIGrid>().repositionNow=true;
		
		// i counts created entries, so the tip label shows only when the offer list is empty.
		if(i==0){
			heroEvolveManager.Tip.gameObject.SetActive(true);
		}
		else { 
			heroEvolveManager.Tip.gameObject.SetActive(false);
		}
    }
	
	public bool Choose(){
        // When one hero is needed, every entry is unchecked and true returned, making the choice
        // single. Otherwise the result is true while fewer than mCostNum are checked: 2 of 3 gives
        // true, 3 of 3 gives false.
        if (heroOfferShowData.mCostNum == 1)
        {
            foreach (EvolveListPosition p in evolveList)
            {
                p.isChecked = false;
                p.Check.enabled = false;
			}
            return true;
        }
        int count = 0;
		foreach(EvolveListPosition p in evolveList){
			if(p.isChecked){
				count++;
			}
		}
        if (count < heroOfferShowData.mCostNum) {
			return true;		
		}
		return false;
	}

    public void GetSelectNum() {
        List<int> list = new List<int>();
        foreach (EvolveListPosition p in evolveList)
        {
            if (p.isChecked) {
                list.Add(p.heroData.tHeroId);    
            }
        }
        heroEvolveManager.list = list;
    }
}
