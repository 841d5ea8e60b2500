/*
 * Popup for a finished synthesis: Init shows the resulting gem's image, name and description, and
 * the back button closes it.
 */
using UnityEngine;

public class GemComposeSuccess : MonoBehaviour {
	public UISprite GemPic;

	public UILabel GemName;

	public UILabel GemDes;

	public GameObject back;

	void Start()
	{
		UIEventListener.Get(back).onClick = Close;
	}

	void Close(GameObject go)
	{
		PopViewManager.ClosePopPanel(gameObject);
	}

	public void Init(GemPro data)
	{
		GemPic.spriteName = data.GetImg();
		GemName.text = data.GetName();
		GemDes.text = data.GetDesc();
	}
}
