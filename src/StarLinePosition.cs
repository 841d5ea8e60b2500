/*
 * One connecting line on the star soul map. Init shows or hides its sprite and labels it with the
 * first gem effect of the line record that matches both line and layer; Reset hides both.
 */
using UnityEngine;

public class StarLinePosition : MonoBehaviour {
	
	public UILabel PropertyLabel = null;
	
	public UISprite sprite = null;
	
	public void Init (int line,int lay,bool judge)
	{
		if (judge) {
			sprite.enabled = true;
		} else {
			sprite.enabled = false;
		}		
		PropertyLabel.enabled = true;
		var temp = UserDataManager.Instance.downLoadDataManager.mStarSoulLineProList;
		var list = temp.Find(a=>a.tName==line && a.tLay == lay);
		PropertyLabel.text = 	UserDataManager.Instance.downLoadDataManager.mGemEffectProList[list.tEffectId[0]].tDesc;
	}
	
	public void Reset(){
		sprite.enabled = false;
		PropertyLabel.enabled = false;
	}
}
