/*
 * One drop-source row showing a loot entry's title and detail text.
 */
using UnityEngine;

public class PropLootPosition : MonoBehaviour {
	
	public UILabel title;
	public UILabel Desc;
	
	internal void Init (PropsLootPro item)
	{
		title.text=item.title;
		Desc.text=item.Detail;
	}
}
