/*
 * Renders one system-mail row in the mailbox, with an extra label that shows the read state in
 * coloured NGUI markup. Init fills the icon, labels and read state from a system mail. Clicking
 * the row opens the detail panel and sends the open request. On success it greys the row, sets the
 * read label and refreshes the mailbox, lobby mail and lobby tips counters.
 */
using UnityEngine;

public class MailBtnAScript : MonoBehaviour
{
	public UISprite backGround;
	public UISprite mailImg;
	public UILabel[] mailLab;
	public UILabel isOpenLab;

	public SystemMail mSystemMail;
	public MailData mMailData;
	
	public UIAtlas mLobbyAtlas;
	public UIAtlas mCommonAtlas;
	
	private MailBoxManager mMailBoxManager;
	private GameObject mMailInfo;
	
	public static string mailCloseSpritName = "youjian01";
	public static string mailOpenSpritName = "youjian02";
		
	
	void Start ()
	{
		UIEventListener.Get (gameObject).onClick = GetMailInfo;
		
	}	
	
	public void Init (MailBoxManager mailBoxManager, SystemMail systemMail, GameObject mailInfo)
	{
		mMailBoxManager = mailBoxManager;
		mSystemMail = systemMail;
		mMailInfo = mailInfo;
		
		
		
		
		
		// Item, equipment and gem images go through KitBagAtlasManager with the sprite name, and
		// attribute images are set straight from the lobby atlas. Other table types leave the icon
		// untouched, so the icon keeps whatever sprite it had before.
		if (systemMail.mSystemMailPro.mRewardImg != null) {
			switch (systemMail.mSystemMailPro.mRewardImg.mCard.GetTableType ()) {
			case TableType.TABLE_TYPE_ATTR:
				mailImg.atlas = mLobbyAtlas;
				mailImg.spriteName = systemMail.mSystemMailPro.mRewardImg.mCard.GetImg ();
				break;
			case TableType.TABLE_TYPE_NORMA_ITEM:
			case TableType.TABLE_TYPE_EQUIP:
			case TableType.TABLE_TYPE_GEM:
				KitBagAtlasManager.Instance.SetSprite (mailImg, systemMail.mSystemMailPro.mRewardImg.mCard.GetImg ());
				break;
			}
		}
		if (systemMail.tIsOpen == 1) {
			if (systemMail.mSystemMailPro.mRewardImg == null) {
				mailImg.atlas = mLobbyAtlas;
				mailImg.spriteName = mailOpenSpritName;
			}
			// Read rows show grey markup and unread rows green; GetMailInfo writes the same grey
			// text after a successful open, so both paths stay consistent.
			isOpenLab.text = "[CCCCCC]已阅";
			backGround.color = Color.gray;
		} else {
			if (systemMail.mSystemMailPro.mRewardImg == null) {
				mailImg.atlas = mLobbyAtlas;
				mailImg.spriteName = mailCloseSpritName;
			}
			isOpenLab.text = "[00FF00]未阅";
		}
		mailImg.MakePixelPerfect ();
		mailLab [0].text = systemMail.mSystemMailPro.tTitle;
		mailLab [1].text = systemMail.mSystemMailPro.tSendName;
		mailLab [2].text = systemMail.mSystemMailPro.tTimeStr;
	}
	
	public void GetMailInfo (GameObject sender)
	{
		mMailInfo.GetComponent<MailInfo> ().Init (mSystemMail);
		// The icon, background and counters change only when this request reports success.
		bool success = Singleton<SendPacket>.Instance.SYSTEM_MAIL_OPEN (mSystemMail.tSystemMailProId);
		if (success) {
			if (mSystemMail.mSystemMailPro.mRewardImg == null) {
				mailImg.atlas = mLobbyAtlas;
				mailImg.spriteName = mailOpenSpritName;
			}
			backGround.color = Color.gray;
			isOpenLab.text = "[CCCCCC]已阅";
			
			mMailBoxManager.RefreshNum ();
			LobbyManager.Instance.RefreshMailNum ();
			LobbyManager.Instance.RefreshTipsNum ();

		}
	}
}
