/*
 * Drives the context menu shown on a building. GetTipsList picks the actions from the building's
 * type, cooldown and level, and Init hands them to the button group that holds that many buttons.
 * Show attaches the menu to the building and plays a scale-in tween, and clicking the same
 * building again hides it. Refresh rebuilds the buttons only for the building the menu is
 * currently on. mBuilding is the shared state that links these calls.
 */
using UnityEngine;
using System.Collections.Generic;
public class Menu : MonoBehaviour
{
    public GameObject oneBtn;
    public GameObject twoBtn;
    public GameObject threeBtn;

    BtnTips[] OneTipsList;
    BtnTips[] TwoTipsList;
    BtnTips[] ThreeTipsList;

    public TweenScale scale;
    //当前Menu显示在建筑上
    Building mBuilding;
    void Awake()
    {
        // Each group's BtnTips are cached once, in child order, so index i of the action list maps
        // to the i-th button of the group.
        OneTipsList = oneBtn.GetComponentsInChildren<BtnTips>();
        TwoTipsList = twoBtn.GetComponentsInChildren<BtnTips>();
        ThreeTipsList = threeBtn.GetComponentsInChildren<BtnTips>();
    }

    public void Show(Building building)
    {
        //如果是当前建筑则关闭菜单
        if (building == mBuilding)
        {
            Hide();
            return;
        }

        Init(building);
        // Parenting the menu to the building at zero position makes it follow the building. The
        // scale starts at zero on x and y so the tween grows it in.
        transform.parent = building.transform;
        transform.localPosition = Vector3.zero;
        transform.localScale = new Vector3(0, 0, 1);
        // If the tween last ran forward, it is reset so that it replays from the start.
        if (scale.direction == AnimationOrTween.Direction.Forward)
        {
            scale.ResetToBeginning();
        }
        scale.PlayForward();
    }
    public void Refresh(Building building)
    {
        if (mBuilding != building)
        {
            return;
        }
        Init(building);
    }
    private void Init(Building building)
    {
        List<BuildingTipsType> showList = GetTipsList(building);
        BtnTips[] tipsList = SelectBtnTipsList(showList.Count);
        // mBuilding is set even when no button group matches, so Refresh and Show still treat this
        // building as current.
        mBuilding = building;
        if (tipsList == null) return;

        for (int i = 0; i < showList.Count; i++)
        {
            tipsList[i].Init(showList[i], building);
        }
    }
    
    public void Hide()
    {
        scale.PlayReverse();
        mBuilding = null;
    }

	// Use this for initialization
	void Start () {
	
	}
    private BtnTips[] SelectBtnTipsList(int count)
    {
        oneBtn.gameObject.SetActive(false);
        twoBtn.gameObject.SetActive(false);
        threeBtn.gameObject.SetActive(false);
        // All groups are hidden first, so at most one is active. A count of zero or above three
        // leaves none shown and returns null.
        switch (count)
        {
            case 1:
                oneBtn.gameObject.SetActive(true);
                return OneTipsList;
            case 2:
                twoBtn.gameObject.SetActive(true);
                return TwoTipsList;
            case 3:
                threeBtn.gameObject.SetActive(true);
                return ThreeTipsList;
            default:
                return null;
        }

    }
    /// <summary>
    /// 根据建筑类型显示菜单
    /// </summary>
    public List<BuildingTipsType> GetTipsList(Building building)
    {
        //用户当前等级
        int userLv = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserMaxLv;
        List<BuildingTipsType> showList = new List<BuildingTipsType>();
        switch (building.buildingPro.tId)
        {
            case BuildProIdEnum.BUILD_PRO_MAIN_CITY:
                showList.Add(BuildingTipsType.Info);
                // A null floorCd gives Upgrade and any other value gives SpeedUp, in the same
                // second slot for every building type below.
                if (building.floorCd == null)
                {
                    showList.Add(BuildingTipsType.Upgrade);
                }
                else
                {
                    showList.Add(BuildingTipsType.SpeedUp);
                }
                showList.Add(BuildingTipsType.Store);
                break;
            case BuildProIdEnum.BUILD_PRO_RANKER:
                showList.Add(BuildingTipsType.Info);
                showList.Add(BuildingTipsType.Enter);
                break;
            case BuildProIdEnum.BUILD_PRO_HERO_HOUSE:
            case BuildProIdEnum.BUILD_PRO_TROOP_HOUSE:
            case BuildProIdEnum.BUILD_PRO_KITBAG:
                showList.Add(BuildingTipsType.Info);
                if (building.floorCd == null)
                {
                    showList.Add(BuildingTipsType.Upgrade);
                }
                else
                {
                    showList.Add(BuildingTipsType.SpeedUp);
                }
                showList.Add(BuildingTipsType.Enter);
                break;
            case BuildProIdEnum.BUILD_PRO_WINE_BAR:
                showList.Add(BuildingTipsType.Info);
                if (building.floorCd == null)
                {
                    showList.Add(BuildingTipsType.Upgrade);
                }
                else
                {
                    showList.Add(BuildingTipsType.SpeedUp);
                }
                showList.Add(BuildingTipsType.Enter);
                break;
            case BuildProIdEnum.BUILD_PRO_GOLD_HOUSE:
            case BuildProIdEnum.BUILD_PRO_FORAGE_HOUSE:
                showList.Add(BuildingTipsType.Info);
                if (building.floorCd == null)
                {
                    showList.Add(BuildingTipsType.Upgrade);
                }
                else
                {
                    showList.Add(BuildingTipsType.SpeedUp);
                }
                break;
            case BuildProIdEnum.BUILD_PRO_MINE_FIELD:
            case BuildProIdEnum.BUILD_PRO_RICE_FIELD:
                showList.Add(BuildingTipsType.Info);
                if (building.floorCd == null)
                {
                    showList.Add(BuildingTipsType.Upgrade);
                }
                else
                {
                    showList.Add(BuildingTipsType.SpeedUp);
                }
                // Collect is added only when IsCanHarvest is true, so these fields show two or
                // three buttons.
                if (building.IsCanHarvest())
                {
                    showList.Add(BuildingTipsType.Collect);
                }
                break;
        }


        // When the floor level equals userLv, Upgrade is removed but a SpeedUp already chosen
        // stays. For example, a main city at that level with a null floorCd shows Info and Store,
        // two buttons.
        if (building.floorData.tLv == userLv)
        {
            showList.Remove(BuildingTipsType.Upgrade);
        }


        return showList;
    }
}
