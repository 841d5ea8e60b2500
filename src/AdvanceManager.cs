/*
 * Shows one activity's elite entries as buttons under grid. Pooled button objects are reused in
 * order, and copies of plotBtn2 are instantiated only when the pool runs short. Leftover buttons
 * are then hidden and the shared plot title is set.
 */
using UnityEngine;
using System.Collections.Generic;
public class AdvanceManager : MonoBehaviour
{
	public GameObject plotBtn2;
	public List<GameObject> mObjPool = new List<GameObject> ();
	
	public UISprite backGround;
	
	public UILabel TitleLab;
	
	public UIGrid grid;
	
	void Start ()
	{
		
	}
	
	public void Init (ActivityAdvanceShowData advanceShowData)
	{
		
		int index = 0;
		
		foreach (var item in advanceShowData.mActivityAdvanceEliteShowData.Values)
		{
			GameObject go = null;
			if (index >= mObjPool.Count)
			{
				go = Instantiate (plotBtn2)as GameObject;
				go.transform.parent = grid.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = plotBtn2.transform.localScale;
				mObjPool.Add (go);
			}
			else
			{
				go = mObjPool [index];
			}
			go.GetComponent<PlotBtn2Script>().Init (item);
			go.SetActive (true);
			++index;
		}
		
		// Pooled buttons beyond this call's entry count stay in mObjPool but are hidden, so a
		// later Init can reuse them.
		for (int i = index; i < mObjPool.Count; i++)
		{
			
			mObjPool [i].SetActive (false);
		}
		PlotManager.Instance.titleLabel.text = advanceShowData.mActivityPro.tName;
		grid.GetComponent<UIGrid>().repositionNow = true;
	}

	private void HideSelf ()
	{
		this.gameObject.SetActive (false);
	}
}
