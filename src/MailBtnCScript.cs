/*
 * Renders one plunder-defence mail row. Init writes the message and time, then Change sets the
 * read state and the prestige-change label. Clicking the row opens the detail panel in its InitC
 * layout.
 */
using UnityEngine;

public class MailBtnCScript : MonoBehaviour
{
	public UISprite backGround;
	public UISprite mailImg;
	public UILabel[] mailLab;
	public UISprite reward;
	public UILabel isOpenLab;
	public UILabel rewardLab;
	public SystemMail mSystemMail;
	public MailData mMailData;
	
	public UIAtlas mLobbyAtlas;
	public UIAtlas mKitBagAtlas;
	public UIAtlas mCommonAtlas;
	
	private MailBoxManager mMailBoxManager;
	private GameObject mMailInfo;
	
	public static string mailCloseSpritName = "youjian01";
	public static string mailOpenSpritName = "youjian02";
	
	void Start ()
	{
		UIEventListener.Get (gameObject).onClick = GetMailInfo;
	}	
	
	public void Init (MailBoxManager mailBoxManager, MailData mailData , GameObject mailInfo)
	{
		mMailBoxManager = mailBoxManager;
		mMailData = mailData;
		mMailInfo = mailInfo;
		mailLab [0].text = mMailData.GetMsg ();
		mailLab [1].text = mMailData.GetTimeStr ();
		Change ();
	}
	
	/// <summary>
	/// Reads only mMailData, so Init must have set it first; calling it again re-applies the read
	/// state and the prestige label.
	/// </summary>
	public void Change ()
	{
		if (mMailData.tIsOpen == 1) {
			mailImg.atlas = mLobbyAtlas;
			mailImg.spriteName = mailOpenSpritName;
			backGround.color = Color.gray;
			isOpenLab.text = "[CCCCCC]已阅";
		} else {
			mailImg.atlas = mCommonAtlas;
			mailImg.spriteName = mailCloseSpritName;
			isOpenLab.text = "[00FF00]未阅";
		}

		// A win shows the prestige change in green and a loss in red; other mail types leave the
		// label unchanged.
		switch (mMailData.mMailPro.tType) {
		case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_WIN:
			rewardLab.text = "[00FF00]" + mMailData.mChangePrestige.ToString ();
			break;
		case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_LOSE:
			rewardLab.text = "[FF0000]" + mMailData.mChangePrestige.ToString ();
			break;
		}
	}
	
	void GetMailInfo (GameObject sender)
	{
		mMailInfo.GetComponent<MailInfo> ().InitC (mMailData);
	}
}
