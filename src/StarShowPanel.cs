/*
 * Detail panel for a composed star soul. Init shows its image, its name and three effect
 * descriptions, and clears the selection on both StarSoulNeed slots; the back and compose buttons
 * both just hide the panel.
 */
using UnityEngine;

public class StarShowPanel : MonoBehaviour {
	
	public UISprite sprite = null;
	
	public UILabel SoulName = null;
	
	public UILabel[] EffectLabel = new UILabel[3];
	
	public StarSoulNeed[] SoulEffect = new StarSoulNeed[2];
	
	public GameObject ComposeBtn = null;
	
	public GameObject back = null;
	
	private int id = 0;
	// Use this for initialization
	void Start () {
		UIEventListener.Get (back).onClick = Close;
		UIEventListener.Get (ComposeBtn).onClick = Close;
	}
	
	private void Close(GameObject go){
		gameObject.SetActive (false);
	}
	
	internal void Init(StarSoulPro pro,int id){
		this.id = id;
		sprite.spriteName = pro.tImg;
		SoulName.text = pro.tName;
		for(int i=0;i<EffectLabel.Length;i++){
			EffectLabel[i].text = pro.tEffectList[i].tDesc;
		}
		for (int i=0;i<SoulEffect.Length;i++) {
			SoulEffect[i].Select(false);
		}
		
	}
}
