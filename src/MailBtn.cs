/*
 * Drives one row of the mailbox list: an Init method fills the row's icon, background and labels
 * from a mail record, and clicking the row opens the detail panel and asks the server to mark the
 * mail opened. InitA takes a system mail that may carry a reward card image, while InitB takes a
 * plain mail record and uses the lobby envelope icons in both states. A successful open request
 * greys the row and refreshes the mailbox and lobby mail counters.
 */
using UnityEngine;

public class MailBtn : MonoBehaviour
{
	public UISprite backGround;
	public UISprite mailImg;
	public UILabel[] mailLab;
	public UISprite reward;
	public UILabel rewardLab;

	public SystemMail mSystemMail;
	public MailData mMailData;
	
	public UIAtlas mLobbyAtlas;
	public UIAtlas mKitBagAtlas;
	
	private MailBoxManager mMailBoxManager;
	private GameObject mMailInfo;
	
	public static string mailCloseSpritName = "youjian01";
	public static string mailOpenSpritName = "youjian02";
	
	void Start ()
	{
		UIEventListener.Get (gameObject).onClick = GetMailInfo;
	}	
	
	public void InitA (MailBoxManager mailBoxManager, SystemMail systemMail, GameObject mailInfo)
	{
		mMailBoxManager = mailBoxManager;
		mSystemMail = systemMail;
		mMailInfo = mailInfo;

		// A reward image replaces the envelope icon. Attribute cards use the lobby atlas, and
		// item, equipment and gem cards use the kit-bag atlas; any other type keeps the current
		// atlas but still gets the card's sprite name.
		if (systemMail.mSystemMailPro.mRewardImg != null) {
			switch (systemMail.mSystemMailPro.mRewardImg.mCard.GetTableType ()) {
			case TableType.TABLE_TYPE_ATTR:
				mailImg.atlas = mLobbyAtlas;
				break;
			case TableType.TABLE_TYPE_NORMA_ITEM:
			case TableType.TABLE_TYPE_EQUIP:
			case TableType.TABLE_TYPE_GEM:
				mailImg.atlas = mKitBagAtlas;
				break;
			}
			mailImg.spriteName = systemMail.mSystemMailPro.mRewardImg.mCard.GetImg ();
		}
		// A value of 1 means the mail was opened, and every other value counts as unopened; only
		// opened rows get the grey background.
		if (systemMail.tIsOpen == 1) {
			if (systemMail.mSystemMailPro.mRewardImg == null) {
				mailImg.atlas = mLobbyAtlas;
				mailImg.spriteName = mailOpenSpritName;
			}
			backGround.color = Color.gray;
		} else {
			if (systemMail.mSystemMailPro.mRewardImg == null) {
				mailImg.atlas = mLobbyAtlas;
				mailImg.spriteName = mailCloseSpritName;
			}
		}
		mailImg.MakePixelPerfect ();
		mailLab [0].text = systemMail.mSystemMailPro.tTitle;
		mailLab [1].text = systemMail.mSystemMailPro.tSendName;
		mailLab [2].text = systemMail.mSystemMailPro.tTimeStr;
	}
	
	public void InitB (MailBoxManager mailBoxManager, MailData mailData , GameObject mailInfo)
	{
		mMailBoxManager = mailBoxManager;
		mMailData = mailData;
		mMailInfo = mailInfo;
		if (mailData.tIsOpen == 1) {
			mailImg.atlas = mLobbyAtlas;
			mailImg.spriteName = mailOpenSpritName;
			backGround.color = Color.gray;
		} else {
			mailImg.atlas = mLobbyAtlas;
			mailImg.spriteName = mailCloseSpritName;
		}

		mailLab [0].text = mMailData.GetMsg ();
		mailLab [2].text = mMailData.GetTimeStr ();
	}
	
	public void GetMailInfo (GameObject sender)
	{
		mMailInfo.GetComponent<MailInfo> ().Init (mSystemMail);
		// The row changes only when the send call reports success; on failure the detail panel is
		// still shown and the row stays unopened.
		bool success = Singleton<SendPacket>.Instance.SYSTEM_MAIL_OPEN (mSystemMail.tSystemMailProId);
		if (success) {
			if (mSystemMail.mSystemMailPro.mRewardImg == null) {
				mailImg.atlas = mLobbyAtlas;
				mailImg.spriteName = mailOpenSpritName;
			}
			backGround.color = Color.gray;
						
			mMailBoxManager.RefreshNum ();
			LobbyManager.Instance.RefreshMailNum ();
		}
	}

}
