/*
 * Player profile popup. Start wires the buttons, and then Init fills labels from user attributes
 * and downloaded tables: nickname, level, experience, account id, stamina and rank title. Init
 * also resolves the head hero. GetChange and ImgReturn hold the current head sprite name, which
 * head-picture cells trade with. GetChange also pushes that name to the lobby head picture. The
 * other buttons open child panels with SetActive or open popups by path, and the close button goes
 * through the popup manager.
 */
using UnityEngine;


public class SetupManager : MonoBehaviour {
	public UILabel nameLab;
	public UILabel lvLab;
	public UILabel expLab;
	public UILabel maxLvLab;
	public UILabel IDLab;
	public UILabel jueweiLab;
	public UILabel muscleLab;
	public UISprite heroCase;//背景.
	public UISprite heroImg;//头像.
	public GameObject closeBtn;
	public GameObject exchangeBtn;//兑换密令.
	public GameObject replaceBtn;//更换头像.
	public GameObject systemBtn;//系统设置.
    public GameObject friendBtn;//邀请好友
	public GameObject headPhotoPanel;
	public GameObject soundPanel;
	public GameObject ExchangePanel;
    public GameObject bugReportBtn;
    public GameObject bugReportPanel;

    public GameObject GonggaoBtn;
  


	/// <summary>
	/// The head hero found in Init. GetChange takes the frame colour from this record even when a
	/// different sprite name is passed.
	/// </summary>
	HeroPro heroPro;
	/// <summary>
	/// The last sprite name passed to GetChange, which ImgReturn hands back.
	/// </summary>
	string Img;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(exchangeBtn).onClick = GetClickExchangeBtn;
        UIEventListener.Get(friendBtn).onClick = GetClickFriendBtn;
        UIEventListener.Get(replaceBtn).onClick = GetClickReplaceBtn;
        UIEventListener.Get(systemBtn).onClick = GetClickSystemBtn;
        UIEventListener.Get(closeBtn).onClick = GetClose;
        UIEventListener.Get(bugReportBtn).onClick = ShowBugReport;
      	UIEventListener.Get(GonggaoBtn).onClick=ShowGonggao;
		Init();
	}//Start.
	void ShowGonggao(GameObject go)
	{
		PopViewManager.CreatePopPanel("Lobby/Announcement");
	}//ShowGonggao.
	void Init()
	{
		nameLab.text=Singleton<UserDataManager>.Instance.mUserAttr.tNickName;
		
	    int mLv=Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
	    lvLab.text="玩家等级："+mLv.ToString();
		int mLvMax = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_HERO_LV_MAX_LIMIT_BY_HOUCE);
        maxLvLab.text = "武将等级上限：" + mLv.ToString();
		IDLab.text="账号ID："+Singleton<UserDataManager>.Instance.mUserAttr.tUserId.ToString();
		
        // At or above the table's maximum level a fixed max text is shown, and the level table is
        // not indexed.
        if (mLv >= Singleton<UserDataManager>.Instance.downLoadDataManager.mUserMaxLv)
        {
            expLab.text = "玩家经验：Max/MAX";
        }
        else
        {
            // The level table is indexed by the current level, so at level 5 the tExp of element 5
            // is shown as the required experience.
            int mLvExp = Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[mLv].tExp;
            expLab.text = "玩家经验：" + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXP).ToString()+ "/" + mLvExp.ToString();
        }
		
		int mImgId=Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_HEAD_IMG_ID);
		heroPro = Singleton<UserDataManager>.Instance.downLoadDataManager.GetHeroProNotErr(mImgId);

        // When no hero matches the stored head id, a fixed hero id is used, so heroPro is set
        // before GetChange reads it.
        if (heroPro == null)
        {
            heroPro = Singleton<UserDataManager>.Instance.downLoadDataManager.GetHeroPro(1101);
        }

		int mMuscle=Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
        // Max stamina is the table's initial maximum minus 1 plus the level, so an initial 60 at
        // level 5 gives 64.
        int mMuscleMax = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) -1 +Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
		muscleLab.text=string.Format("体力：{0}/{1}",mMuscle,mMuscleMax);

		jueweiLab.text="爵位："+Singleton<UserDataManager>.Instance.mUserAttr.mBanneretPro.tName+"";
		// Because Init ends with GetChange, the lobby head picture is set whenever this panel
		// starts.
		GetChange(heroPro.tImgName);
		
	}//Init.
	public void GetChange(string heroimg)
	{
		Img=heroimg;
		heroImg.spriteName=Img;
		// The frame sprite comes from heroPro's colour type, not from the passed sprite name.
		heroCase.spriteName=heroPro.GetBackgroundSpriteName(heroPro.tColorType);
		//切换 登陆界面/主界面 头像  通知.
LobbyManager.Instance.headPic.spriteName=heroimg;
	}//GetChange.
	public string ImgReturn()
	{
		return Img;
	}//ImgReturn.
	void GetClickReplaceBtn(GameObject sender)
	{
		//切换界面.
		headPhotoPanel.SetActive(true);
	}//GetClickReplaceBtn.
	void GetClickSystemBtn(GameObject sender)
	{
		 soundPanel.SetActive(true);
	}//GetClickSystemBtn.
	void GetClickExchangeBtn(GameObject sender)
	{
        ExchangePanel.SetActive(true);
	}//GetClickExchangeBtn.
	void ShowBugReport(GameObject sender)
	{
        bugReportPanel.gameObject.SetActive(true);
	}
	void GetClose(GameObject sender)
	{
       // This closes through the popup manager, whereas the child panels opened above are only
       // toggled with SetActive.
       PopViewManager.ClosePopPanel(gameObject);
	}//GetClose.
    //  跳转好友界面
    void GetClickFriendBtn(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Lobby/InvitePanel");
    }
	
}
