/*
 * Shows the action buttons for a selected lobby building. Init sets the title to the building name
 * and level and destroys the old buttons under grid. It then asks GetTipsList for the actions the
 * building currently offers and instantiates one tipsBtn per action, 130 units apart. Finally it
 * shifts the grid so the row is centered. GetTipsList reads the building stored by Init, so Init
 * must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class LobbyTipsManager : MonoBehaviour {

    public UILabel tipsName;
    public GameObject grid;
    public GameObject tipsBtn;

    private Building building;

    void Start () {   
        // The title stays hidden until Init selects a building.
        tipsName.gameObject.SetActive (false);
    }

    public void Init(Building building) {
        this.building = building;
        tipsName.gameObject.SetActive (true);
        tipsName.text = building.buildingPro.tName + " (等级" + building.floorData.tLv+")";
        List<BuildingTipsType> nameList = GetTipsList();
        // Destroy is deferred to the end of the frame, so the old children still sit under grid
        // while the new ones are added.
        foreach (Transform child in grid.transform) {
            Destroy(child.gameObject);
        }
        int index = 0;
        foreach (BuildingTipsType ret in nameList) {
            GameObject obj= Instantiate(tipsBtn) as GameObject;
            obj.transform.parent = grid.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            // Two-digit names such as 00 and 01 keep the buttons in creation order when sorted by
            // name.
            obj.name = index.ToString("00");
            BtnTips btnWorld = obj.GetComponent<BtnTips>();
			btnWorld.Init(ret, building);
            btnWorld.transform.localPosition = new Vector3(130 * index, 0f, 0f);
            index++;
        }
        
        float y = grid.transform.localPosition.y;
        // Shifts the row left by half its span. With 3 buttons at x 0, 130 and 260, the grid moves
        // to -130 so the middle one sits at 0. With no buttons, index is 0 and the grid moves to
        // 65.
        grid.transform.localPosition = new Vector3((-130) * (index-1) / 2, y, 0f);
    }

    /// <summary>
    /// For every listed building id, Info comes first. Upgrade follows when the building has no
    /// running floor CD, or SpeedUp when it has one. Enter, Store and Collect are added per type,
    /// and Collect only when IsCanHarvest is true. An id not in the switch gives an empty list.
    /// </summary>
    public List<BuildingTipsType> GetTipsList() {
        int maxLv = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserMaxLv;
        List<BuildingTipsType> nameList = new List<BuildingTipsType> ();
        switch (building.buildingPro.tId) {
        	case BuildProIdEnum.BUILD_PRO_MAIN_CITY://封地府
               				nameList.Add(BuildingTipsType.Info);
					        if (building.floorCd == null) {
					        	nameList.Add(BuildingTipsType.Upgrade);
					        }
					        else {
					        	nameList.Add(BuildingTipsType.SpeedUp);
					        }
					break;
			
			case BuildProIdEnum.BUILD_PRO_RANKER://校尉府
                			nameList.Add(BuildingTipsType.Info);
					        if (building.floorCd == null) {
					        	nameList.Add(BuildingTipsType.Upgrade);
					        }
					        else {
					        	nameList.Add(BuildingTipsType.SpeedUp);
					        }
                            nameList.Add(BuildingTipsType.Enter);
					        if (building.IsCanHarvest())
                            {
                                nameList.Add(BuildingTipsType.Collect);
                            }
					break;
			case BuildProIdEnum.BUILD_PRO_HERO_HOUSE://武将府
			case BuildProIdEnum.BUILD_PRO_TROOP_HOUSE://兵营
			case BuildProIdEnum.BUILD_PRO_KITBAG://武器坊
					        nameList.Add(BuildingTipsType.Info);
					        if (building.floorCd == null) {
					        	nameList.Add(BuildingTipsType.Upgrade);
					        }
					        else {
					        	nameList.Add(BuildingTipsType.SpeedUp);
					        }
                            nameList.Add(BuildingTipsType.Enter);
					break;
			case BuildProIdEnum.BUILD_PRO_WINE_BAR://酒楼
					        nameList.Add(BuildingTipsType.Info);
					        if (building.floorCd == null) {
					        	nameList.Add(BuildingTipsType.Upgrade);
					        }
					        else {
					        	nameList.Add(BuildingTipsType.SpeedUp);
					        }
					        nameList.Add(BuildingTipsType.Store);
                            nameList.Add(BuildingTipsType.Enter);
					        if (building.IsCanHarvest())
                            {
                                nameList.Add(BuildingTipsType.Collect);
                            }
					break;
			
			case BuildProIdEnum.BUILD_PRO_GOLD_HOUSE://铜钱铺
			case BuildProIdEnum.BUILD_PRO_FORAGE_HOUSE://粮仓
					        nameList.Add(BuildingTipsType.Info);
					        if (building.floorCd == null) {
					        	nameList.Add(BuildingTipsType.Upgrade);
					        }
					        else {
					        	nameList.Add(BuildingTipsType.SpeedUp);
					        }
					break;
			case BuildProIdEnum.BUILD_PRO_MINE_FIELD://铜矿
			case BuildProIdEnum.BUILD_PRO_RICE_FIELD://稻田
					        nameList.Add(BuildingTipsType.Info);
					        if (building.floorCd == null) {
					        	nameList.Add(BuildingTipsType.Upgrade);
					        }
					        else {
					        	nameList.Add(BuildingTipsType.SpeedUp);
					        }
					        if (building.IsCanHarvest())
                            {
                                nameList.Add(BuildingTipsType.Collect);
                            }
					break;
		}
        // When the building's level equals mUserMaxLv, Upgrade is dropped; SpeedUp, if present,
        // stays.
        if (building.floorData.tLv == maxLv) {
            nameList.Remove(BuildingTipsType.Upgrade);
        }

        return nameList;
    }
}
