/*
 * Fills a grid with one clickable head-picture cell per hero record from the settings data. Each
 * cell gets the setup manager object and this panel, so a pick can update the setup screen and
 * hide this list. The grey backdrop hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroPhotoManager : MonoBehaviour {
	public GameObject grayBagd;//阴影按钮.
	public GameObject heroObj;
    public UIGrid grid;
	public GameObject managerObj;

	// Use this for initialization
	void Start () {
		UIEventListener.Get(grayBagd).onClick=GetClose;
		Init();
	}//Start.
	void Init()
	{
	   // This runs from Start, so the cells are built only the first time the panel becomes
	   // active.
	   List<HeroPro>  mHeroPros=Singleton<UserDataManager>.Instance.mSetDataManager.GetHeadImg();
	   foreach(HeroPro heroPro in mHeroPros)
		{
		    GameObject heroObject=Instantiate(heroObj) as GameObject;
			heroObject.GetComponent<HeroPhotoScript>().Init(heroPro,managerObj, gameObject);
			heroObject.transform.parent=grid.transform;
			heroObject.transform.localPosition=Vector3.zero;
			// Setting transform.parent keeps the world scale, so the template's scale is copied
			// back onto the clone.
			heroObject.transform.localScale=heroObj.transform.localScale;
		}
	}//Init.

	void GetClose(GameObject sender)
	{
		gameObject.SetActive(false);
	}//GetClose.

}
