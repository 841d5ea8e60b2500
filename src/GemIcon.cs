/*
 * Bag gem on the synthesis screen. Clicking it rebuilds the target list for its type, highlights
 * only this icon among its siblings and centers the list on the next level.
 */
using UnityEngine;
using System.Collections;

public class GemIcon : MonoBehaviour {

	public UISprite GemPic;

	public UILabel GemLv;

	public UILabel GemNum;

	public UISprite jinbian;

	GemData data;

	void OnClick()
	{
		GemCompose.instance.Init(data.mGemPro);
		StartCoroutine(Fresh());
		foreach (Transform item in transform.parent) {
			item.GetComponent<GemIcon>().jinbian.gameObject.SetActive(false);
		}
		jinbian.gameObject.SetActive(true);
	}

	IEnumerator Fresh()
	{
		// Waits one frame so the children destroyed in Init are gone. A level-3 gem then centers
		// child 2, which is the level-4 target.
		yield return null;
		GemCompose.instance.ComposeDes.center.Recenter();
		Transform ts = GemCompose.instance.ComposeDes.center.transform.GetChild(data.mGemPro.tLevel - 1);
		GemCompose.instance.ComposeDes.center.CenterOn(ts);
	}

	public void Init(GemData data)
	{
		this.data = data;
        KitBagAtlasManager.Instance.SetSprite(GemPic, data.mGemPro.GetImg());
		GemPic.spriteName = data.mGemPro.GetImg();
		GemLv.text = "LV." + data.mGemPro.tLevel;
		GemNum.text = data.mNum.ToString();
	}
}
