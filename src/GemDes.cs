/*
 * Shows one gem's image, name and description, and clears all three when Init gets null.
 */
using UnityEngine;

public class GemDes : MonoBehaviour {
	
	public UISprite GemPic;

	public UILabel GemName;

	public UILabel GemDesciption;

	public void Init(GemData data)
	{
		if(data != null){
            KitBagAtlasManager.Instance.SetSprite(GemPic, data.mGemPro.GetImg());
			GemPic.spriteName = data.mGemPro.GetImg();
			GemName.text = data.mGemPro.GetName();
			GemDesciption.text = data.mGemPro.GetDesc();
		}else{
			GemPic.spriteName = string.Empty;
			GemName.text = string.Empty;
			GemDesciption.text = string.Empty;
		}
	}
}
