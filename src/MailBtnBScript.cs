/*
 * Renders one arena-defence mail row backed by MailData. Init stores the references and sets the
 * read state through Change. It then picks a win or loss badge from the mail type and shows the
 * rank change. Clicking opens the detail panel in its InitB layout and refreshes the lobby tips
 * count.
 */
using UnityEngine;

public class MailBtnBScript : MonoBehaviour
{
	public UISprite backGround;
	public UISprite mailImg;
	public UILabel[] mailLab;
	public UISprite reward;
	public UILabel rewardLab;

	public UILabel isOpenLab;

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
		
		Change ();

		// Mail types other than these two results leave the badge sprite as it was.
		switch (mMailData.mMailPro.tType) {
		case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_WIN:
			reward.spriteName = "shengli";
			break;
		case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_LOSE:
			reward.spriteName = "shibai";
			break;
		}
		reward.MakePixelPerfect ();

		int change = mMailData.GetArenaRankerChangeNum ();
		// A zero rank change leaves the label empty instead of showing 0.
		if (change == 0) {
			rewardLab.text = string.Empty;
		} else {
			rewardLab.text = change.ToString ();
		}
		
		mailLab [0].text = mMailData.GetMsg ();
		mailLab [1].text = mMailData.GetTimeStr ();
	}
	
	/// <summary>
	/// Unopened rows take the envelope from the common atlas, and opened rows take it from the
	/// lobby atlas.
	/// </summary>
	public void Change ()
	{
		if (mMailData.tIsOpen == 1) {
			mailImg.atlas = mLobbyAtlas;
			mailImg.spriteName = mailOpenSpritName;
			isOpenLab.text = "[CCCCCC]已阅";
			backGround.color = Color.gray;
		} else {
			mailImg.atlas = mCommonAtlas;
			mailImg.spriteName = mailCloseSpritName;
			isOpenLab.text = "[00FF00]未阅";
		}
	}
	
	void GetMailInfo (GameObject sender)
	{
		mMailInfo.GetComponent<MailInfo> ().InitB (mMailData);
		LobbyManager.Instance.RefreshTipsNum ();

	}
}
