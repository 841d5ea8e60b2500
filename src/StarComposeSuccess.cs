/*
 * Popup shown after a star soul is composed: Init fills the icon, the name and three effect
 * descriptions from a StarSoulPro, and clicking the back object closes it through PopViewManager.
 */
using UnityEngine;

public class StarComposeSuccess : MonoBehaviour {
	
	public UISprite Pic = null;
	
	public UILabel name  = null;
	
	public UILabel[] effect = new UILabel[3];
	
	public GameObject back = null;
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get (back).onClick = Close;
	}
	
	private void Close(GameObject go){
		PopViewManager.ClosePopPanel (gameObject);
	}
	
	internal void Init (StarSoulPro starSoulPro,int id){
		KitBagAtlasManager.Instance.SetSprite (Pic, starSoulPro.tImg);
		Pic.spriteName = starSoulPro.tImg;
		name.text = starSoulPro.tName;
		for(int i = 0;i < effect.Length;i ++){
			effect[i].text = starSoulPro.tEffectList[i].tDesc;
		}

	}
}
