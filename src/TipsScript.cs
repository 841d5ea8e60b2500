/*
 * Popup that Init fills with an item's sprite and name-plus-count text and shows; clicking tipsBtn
 * hides it again.
 */
using UnityEngine;

public class TipsScript : MonoBehaviour {
	public GameObject grayBagd;
	public GameObject tipsBtn;
	public UISprite tipsSprite;
	public UILabel tipsLab;

	// Use this for initialization	
	void Start () {
		UIEventListener.Get (tipsBtn).onClick = CloseBtn;
	}

	public void Init(UISprite goodsSprite,string numLab,string mGoodsName){
		this.gameObject.SetActive (true);
		// The atlas is copied too, because a sprite name only resolves inside the atlas it came
		// from.
		tipsSprite.spriteName = goodsSprite.spriteName;
		tipsSprite.atlas = goodsSprite.atlas;
		tipsLab.text = mGoodsName + numLab;

	}

	void CloseBtn(GameObject sender){
		this.gameObject.SetActive (false);
	}
}
