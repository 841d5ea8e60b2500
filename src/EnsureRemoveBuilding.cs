/*
 * Confirms demolishing a building. Init fills the sprite and the question text, and the remove
 * button sends a delete request by floor id, then closes the pop.
 */
using UnityEngine;

public class EnsureRemoveBuilding : MonoBehaviour 
{
	public UISprite buildingSprite;
	public GameObject removeBtn;
	public GameObject background;

	public UILabel descLabel;

	Building building;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(removeBtn).onClick = Remove;
		UIEventListener.Get(background).onClick = Close;
	}

	public void Init(Building building)
	{
		this.building = building;
		buildingSprite.spriteName = GameSceneManager.GetBuildingSpriteName((int)building.buildingPro.tId);
		descLabel.text = "您确定要销毁 " + "Lv:" + building.floorData.tLv + "级" + building.buildingPro.tName + "吗？";
		buildingSprite.MakePixelPerfect();
	}

	void Remove(GameObject sender)
	{
		// Only the request is sent here; no local building state changes.
		Singleton<SendPacket>.Instance.FLOOR_BUILD_DELETE(building.floorID);
		Close(sender);
	}

	void Close(GameObject sender)
	{
		PopViewManager.ClosePopPanel(this.gameObject);
	}
}
