/*
 * One head-picture cell. Init stores the hero id, the sprite names and the two owner objects. A
 * click sends a head change request, trades sprites with the setup screen and hides the list
 * panel.
 */
using UnityEngine;
/// <summary>
/// 头像样式根据武将id进行分类. 现暂时为两步 1 武将背景 2 武将头像.
/// </summary>
public class HeroPhotoScript : MonoBehaviour {
	public UISprite heroCase;//头像背景样式.
    public UISprite heroImg;//头像.
    int headID=0;
    HeroPro mHeroPro;
	GameObject mObj;
	GameObject sObj;
	string heroReImg;
	// Use this for initialization
	void Start () {
		UIEventListener.Get (gameObject).onClick=GetClick;
	}//Start.
	public void Init(HeroPro heroPro,GameObject managerObj ,GameObject scriptObj)
	{
		mObj=managerObj;
		sObj=scriptObj;
        mHeroPro = heroPro;
        headID = mHeroPro.GetId();
        heroCase.spriteName = mHeroPro.tColorTypeImg;
        heroReImg = mHeroPro.tImgName;
        heroImg.spriteName = heroReImg;
	}//Init.
    public void GetClick(GameObject sender)
	{

		//点击切换武将头像 登陆界面 主界面（到时预计与登陆界面头像相同即可）.
		int oldHeadID = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_HEAD_IMG_ID);
		Singleton<SendPacket>.Instance.SET_HEAD_IMG(headID);
		// After the request is sent, the cell keeps the previous head id, so this cell and the
		// setup screen trade places. For example, a cell holding A with the setup screen showing B
		// ends with the cell on B and the setup screen on A.
		headID = oldHeadID;
		// ImgReturn must be read before GetChange below overwrites the stored name, or the cell
		// would get its own sprite back.
		heroImg.spriteName = mObj.GetComponent<SetupManager>().ImgReturn();
		mObj.GetComponent<SetupManager>().GetChange (heroReImg);
		heroReImg=heroImg.spriteName;

	  	  sObj.SetActive(false);
		
	}
}
