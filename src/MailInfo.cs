/*
 * Shows one mail in the detail panel. Init handles a system mail: it clears earlier reward rows
 * and writes the title, sender and body. It then stacks the labels and one instantiated reward row
 * per reward downward, and shows the claim button only when rewards exist. InitB and InitC show a
 * plain mail with the same label layout, no rewards and the claim button hidden. While the panel
 * is enabled, it plays a sound when a reward reply arrives.
 */
using UnityEngine;

public class MailInfo : MonoBehaviour
{
	public GameObject z0;
	public GameObject z1;
	public GameObject rewardA;
	public GameObject rewardB;
	public UILabel contentLab;
	public UILabel fromLab;
	public UILabel titleLab;
	public GameObject scrollView;
	public SystemMail mSystemMail;
	public GameObject closeSpriet;
	public GameObject receiveBtn;

	MailData mMailData;
	
	void Start ()
	{
		UIEventListener.Get (closeSpriet).onClick = GetClose;
		UIEventListener.Get (receiveBtn).onClick = GetReceive;
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means the sound plays only while the panel
	/// is active.
	/// </summary>
	void OnEnable () {
		PacketManager.OnReceiveEvent += OnReceive;
	}
	void OnDisable () {
		PacketManager.OnReceiveEvent -= OnReceive;
	}
	void OnReceive(Opcodes opCode){
		switch (opCode) {
		case Opcodes.SYSTEM_MAIL_GET_REWARD:
			{
				AudioManager.Instance.PlayAudio (1024);
			}
			break;
		}
	}
	
	public void Init (SystemMail systemMail)
	{
		mSystemMail = systemMail;
		gameObject.SetActive (true);
		MailReward[] mailRewards = scrollView.GetComponentsInChildren<MailReward> ();
		foreach (MailReward mailReward in mailRewards) {
			// Unity destroys objects at the end of the frame, so the old rows still exist during
			// the rest of this call.
			GameObject.Destroy (mailReward.gameObject);
		}
		scrollView.GetComponent<UIScrollView> ().ResetPosition ();
		float y = z0.transform.localPosition.y;
		contentLab.text = mSystemMail.mSystemMailPro.tDesc;
		fromLab.text = mSystemMail.mSystemMailPro.tSendName;
		titleLab.text = mSystemMail.mSystemMailPro.tTitle;
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds (contentLab.transform);
		contentLab.transform.localPosition = z0.transform.localPosition;
		// Layout runs top-down. y starts at the body's top and drops by the body height plus 20
		// for the sender line, then by the sender height plus 70 before the rewards. For example,
		// a 100-high body starting at 0 puts the sender at -120.
		y -= bounds.size.y + 20.0f;
		fromLab.transform.localPosition = new Vector3 (z1.transform.localPosition.x, y, 0.0f);
		bounds = NGUIMath.CalculateRelativeWidgetBounds (fromLab.transform);
		y -= bounds.size.y + 70.0f;
		foreach (RewardGoodPro rewardGoodPro in mSystemMail.mSystemMailPro.mRewardGoodProList) {
			GameObject go = rewardA;
			switch (rewardGoodPro.mCard.GetTableType ()) {
			case TableType.TABLE_TYPE_ATTR:
				go = rewardB;
				break;
			case TableType.TABLE_TYPE_NORMA_ITEM:
			case TableType.TABLE_TYPE_EQUIP:
			case TableType.TABLE_TYPE_GEM:
				go = rewardA;
				break;
			default:
				// Unknown card types are logged and skipped, so no row is created for them.
				Debuger.LogError ("Init tabletype err tableType = " + rewardGoodPro.mCard.GetTableType ());
				continue;
			}
			GameObject obj = Instantiate (go) as GameObject;
			MailReward mailReward = obj.GetComponent<MailReward> ();
			mailReward.Init (rewardGoodPro);
			obj.transform.parent = scrollView.transform;
			bounds = NGUIMath.CalculateRelativeWidgetBounds (obj.transform);
			// Each row is centred on y by stepping half its height before placing it and half
			// after. For example, a 40-high row entering at -200 sits at -220, and the next row
			// starts at -240.
			y -= bounds.size.y / 2.0f;
			obj.transform.localPosition = new Vector3 (18.0f, y, 0.0f);
			obj.transform.localScale = Vector3.one;
			y -= bounds.size.y / 2.0f;
		}
		// The claim button is shown only when the mail lists at least one reward.
		if (mSystemMail.mSystemMailPro.mRewardGoodProList.Count <= 0) {
			receiveBtn.SetActive(false);
		}else{
			receiveBtn.SetActive(true);
		}
	}
	
	public void InitB (MailData mailData)
	{
		mMailData = mailData;
		gameObject.SetActive (true);
		MailReward[] mailRewards = scrollView.GetComponentsInChildren<MailReward> ();
		foreach (MailReward mailReward in mailRewards) {
			GameObject.Destroy (mailReward.gameObject);
		}
		
		float y = z0.transform.localPosition.y;
		contentLab.text = mailData.GetMsg ();
		fromLab.text = mailData.mMailPro.tInscriber;
		titleLab.text = mailData.mMailPro.tTitle;
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds (contentLab.transform);
		contentLab.transform.localPosition = z0.transform.localPosition;
		
		y -= bounds.size.y + 20.0f;
		fromLab.transform.localPosition = new Vector3 (z1.transform.localPosition.x, y, 0.0f);
		bounds = NGUIMath.CalculateRelativeWidgetBounds (fromLab.transform);
		y -= bounds.size.y + 70.0f;
		receiveBtn.SetActive (false);
	}
	
	public void InitC (MailData mailData)
	{
		mMailData = mailData;
		gameObject.SetActive (true);
		MailReward[] mailRewards = scrollView.GetComponentsInChildren<MailReward> ();
		foreach (MailReward mailReward in mailRewards) {
			GameObject.Destroy (mailReward.gameObject);
		}
		
		float y = z0.transform.localPosition.y;
		contentLab.text = mailData.GetMsg ();
		fromLab.text = mailData.mMailPro.tInscriber;
		titleLab.text = mailData.mMailPro.tTitle;
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds (contentLab.transform);
		contentLab.transform.localPosition = z0.transform.localPosition;
		
		y -= bounds.size.y + 20.0f;
		fromLab.transform.localPosition = new Vector3 (z1.transform.localPosition.x, y, 0.0f);
		bounds = NGUIMath.CalculateRelativeWidgetBounds (fromLab.transform);
		y -= bounds.size.y + 70.0f;
		
		receiveBtn.SetActive (false);
	}
	
	void GetReceive (GameObject sender)
	{
		// Uses mSystemMail, which only Init sets.
		Singleton<SendPacket>.Instance.SYSTEM_MAIL_GET_REWARD (mSystemMail.tSystemMailProId);
		LobbyManager.Instance.RefreshTipsNum ();
	}
	
	void GetClose (GameObject sender)
	{
		gameObject.SetActive (false);

	}
}
