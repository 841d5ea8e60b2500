/*
 * Lets the player choose a field or a mine for a given building slot. Init shows each type's cost
 * from the downloaded build table, and clicking either choice opens the upgrade-or-build
 * confirmation for that type, then closes this pop.
 */
using UnityEngine;

public class CreatePaddyOrMinePop : MonoBehaviour 
{
	public GameObject paddy;
	public GameObject goldMine;
	public GameObject closeBtn;
	public GameObject background;

	public UILabel goldMineCostLabel;
	public UILabel paddyCostLabel;

	Building building;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(paddy).onClick = CreateBuilding;
		UIEventListener.Get(goldMine).onClick = CreateBuilding;
		UIEventListener.Get(closeBtn).onClick = Close;
		UIEventListener.Get(background).onClick = Close;
	}

	public void Init(Building building)
	{
		this.building = building;
		BuildPro pro = Singleton<UserDataManager>.Instance.downLoadDataManager.mBuildProList[BuildProIdEnum.BUILD_PRO_RICE_FIELD];
		paddyCostLabel.text = pro.tLvUpArgs.ToString();

		BuildPro pro1 = Singleton<UserDataManager>.Instance.downLoadDataManager.mBuildProList[BuildProIdEnum.BUILD_PRO_MINE_FIELD];
		goldMineCostLabel.text = pro1.tLvUpArgs.ToString();
	}

	void CreateBuilding(GameObject sender)
	{
		// The type id is the first three characters of the clicked object's name, so both choice
		// objects need a numeric three-character prefix; int.Parse throws otherwise.
		int id = int.Parse(sender.name.Substring(0, 3));
		GameObject go = PopViewManager.CreatePopPanel("Lobby/EnsureUpgradePop");
		UpgradeOrBuildingPop upgrade = go.GetComponent<UpgradeOrBuildingPop>();
		upgrade.InitBuilding((BuildProIdEnum)id, building);
		Close(this.gameObject);
	}

	void Close(GameObject sender)
	{
		PopViewManager.ClosePopPanel(this.gameObject);
	}
}
