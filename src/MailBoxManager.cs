using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MailBoxManager : MonoBehaviour
{
	public GameObject leftObj;
	public GameObject RightObj;
	public GameObject centerObj;
	public UIButton zhanBtn;
	public UIButton jingBtn;
	public UIButton xiBtn;
	public UIGrid gGrid;
	public UIGrid sGrid;
	public UIGrid aGrid;
	public GameObject mailA;
	public GameObject mailB;
	public GameObject mailC;
	public GameObject mailInfo;
	public GameObject closeBtn;
	public GameObject generalNumSprite;
	public GameObject systemNumSprite;
	public GameObject athleticsNumSprite;
	public UILabel mSystemNumLab;
	public UILabel mGeneralNumLab;
	public UILabel mAthleticsNumLab;
	public GameObject athleticsView;
	public GameObject generalView;
	public GameObject systemView;
	public UILabel one;
	public UILabel two;
	public UILabel three;

	private Dictionary<int, MailBtnAScript> aMailBtnList = new Dictionary<int, MailBtnAScript> ();
	private Dictionary<int, MailBtnBScript> bMailBtnList = new Dictionary<int, MailBtnBScript> ();
	private Dictionary<int, MailBtnCScript> cMailBtnList = new Dictionary<int, MailBtnCScript> ();

	void Start ()
	{
		UIEventListener.Get (closeBtn).onClick = GetClose;
		UIEventListener.Get (jingBtn.gameObject).onClick = ClickAToggle;
		UIEventListener.Get (xiBtn.gameObject).onClick = ClickGToggle;
		UIEventListener.Get (zhanBtn.gameObject).onClick = ClickZToggle;
		Singleton<SendPacket>.Instance.MAIL_OPEN (MailShowTypeEnum.MAIL_SHOW_TYPE_BATTLE);
		LobbyManager.Instance.RefreshMailNum ();
		LobbyManager.Instance.RefreshTipsNum ();
		generalNumSprite.SetActive (false);
		mailInfo.SetActive (false);
		Init ();
	}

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
				GlobalModule.Instance.ShowTips("领取成功");
				int index = Singleton<UserDataManager>.Instance.mSystemMailManager.mSystemMailGetRewardMsg.mDeleteMailId;
				mailInfo.SetActive(false);
				aMailBtnList[index].gameObject.SetActive(false);
				sGrid.GetComponent<UIGrid>().repositionNow=true;
			}
				break;
		}
	}
	IEnumerator InitQuick(){
		RefreshNum ();	
		int newIndex=0;
		int newNum=3;
		List<SystemMail> systemMailList = Singleton<UserDataManager>.Instance.mSystemMailManager.GetSystemMailList ();
		foreach (SystemMail systemMail in systemMailList) {
			GameObject obj = Instantiate (mailA) as GameObject;
			MailBtnAScript mailBtnScript = obj.GetComponent<MailBtnAScript> ();
			mailBtnScript.Init (this, systemMail, mailInfo);
			obj.transform.parent = sGrid.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = mailA.transform.localScale;
			aMailBtnList [systemMail.tSystemMailProId] = mailBtnScript;
			sGrid.repositionNow = true;
			if(++newIndex%newNum==0){
				yield return null;
			}
		}

		List<MailData> athleticsMailList = Singleton<UserDataManager>.Instance.mMailDataManager.GetMailList (MailShowTypeEnum.MAIL_SHOW_TYPE_ARENA);
		foreach (MailData athleticsMail in athleticsMailList) {
			GameObject obj = Instantiate (mailB) as GameObject;
			MailBtnBScript mailBtnScript = obj.GetComponent<MailBtnBScript> ();
			mailBtnScript.Init (this, athleticsMail, mailInfo);
			obj.transform.parent = aGrid.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = mailB.transform.localScale;
			bMailBtnList [athleticsMail.tMailId] = mailBtnScript;
			aGrid.repositionNow = true;
			if(++newIndex%newNum==0){
				yield return null;
			}
		}

		List<MailData> generalMailList = Singleton<UserDataManager>.Instance.mMailDataManager.GetMailList (MailShowTypeEnum.MAIL_SHOW_TYPE_BATTLE);
		foreach (MailData generalMail in generalMailList) {
			GameObject obj = Instantiate (mailC) as GameObject;
			MailBtnCScript mailBtnScript = obj.GetComponent<MailBtnCScript> ();

			mailBtnScript.Init (this, generalMail, mailInfo);
			obj.transform.parent = gGrid.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = mailB.transform.localScale;
			cMailBtnList [generalMail.tMailId] = mailBtnScript;
			gGrid.repositionNow = true;
			if(++newIndex%newNum==0){
				yield return null;
			}
		}

	}
	void Init ()
	{
		aMailBtnList.Clear ();
		bMailBtnList.Clear ();
		cMailBtnList.Clear ();
		List<SystemMail> systemMailList = Singleton<UserDataManager>.Instance.mSystemMailManager.GetSystemMailList ();
		foreach (SystemMail systemMail in systemMailList) {
			GameObject obj = Instantiate (mailA) as GameObject;
			MailBtnAScript mailBtnScript = obj.GetComponent<MailBtnAScript> ();
			mailBtnScript.Init (this, systemMail, mailInfo);
			
			obj.transform.parent = sGrid.transform;
			obj.transform.localPosition = Vector3.zero;
			
			obj.transform.localScale = mailA.transform.localScale;
			aMailBtnList [systemMail.tSystemMailProId] = mailBtnScript;
		}
		
		
		List<MailData> athleticsMailList = Singleton<UserDataManager>.Instance.mMailDataManager.GetMailList (MailShowTypeEnum.MAIL_SHOW_TYPE_ARENA);
		foreach (MailData athleticsMail in athleticsMailList) {
			GameObject obj = Instantiate (mailB) as GameObject;
			MailBtnBScript mailBtnScript = obj.GetComponent<MailBtnBScript> ();
			mailBtnScript.Init (this, athleticsMail, mailInfo);
			
			obj.transform.parent = aGrid.transform;
			obj.transform.localPosition = Vector3.zero;
			
			obj.transform.localScale = mailB.transform.localScale;
			bMailBtnList [athleticsMail.tMailId] = mailBtnScript;
		}
		
		List<MailData> generalMailList = Singleton<UserDataManager>.Instance.mMailDataManager.GetMailList (MailShowTypeEnum.MAIL_SHOW_TYPE_BATTLE);
		foreach (MailData generalMail in generalMailList) {
			GameObject obj = Instantiate (mailC) as GameObject;
			MailBtnCScript mailBtnScript = obj.GetComponent<MailBtnCScript> ();
			
			mailBtnScript.Init (this, generalMail, mailInfo);
			obj.transform.parent = gGrid.transform;
			obj.transform.localPosition = Vector3.zero;
			
			obj.transform.localScale = mailB.transform.localScale;
			cMailBtnList [generalMail.tMailId] = mailBtnScript;
		}
		RefreshNum ();		
	}
	
	public void RefreshNum ()
	{
		mSystemNumLab.text = Singleton<UserDataManager>.Instance.mSystemMailManager.GetSystemMailUnOpenStr ();
		mGeneralNumLab.text = Singleton<UserDataManager>.Instance.mSystemMailManager.GetMainUnOpenStr (MailShowTypeEnum.MAIL_SHOW_TYPE_BATTLE);
		mAthleticsNumLab.text = Singleton<UserDataManager>.Instance.mSystemMailManager.GetMainUnOpenStr (MailShowTypeEnum.MAIL_SHOW_TYPE_ARENA);

		if (mSystemNumLab.text != string.Empty) {
			systemNumSprite.SetActive (true);
		} else {
			systemNumSprite.SetActive (false);
		}
		if (mGeneralNumLab.text != string.Empty) {
			generalNumSprite.SetActive (true);
		} else {
			generalNumSprite.SetActive (false);
		}

		if (mAthleticsNumLab.text != string.Empty) {
			athleticsNumSprite.SetActive (true);
		} else {
			athleticsNumSprite.SetActive (false);
		}
		FreshLabel ();
	}

	void FreshLabel ()
	{
		if (gGrid.transform.childCount == 0) {
			one.text = "已全部领取";
		} else {
			one.text = string.Empty;
		}
		if (sGrid.transform.childCount == 0) {
			two.text = "已全部领取";
		} else {
			two.text = string.Empty;
		}
		if (aGrid.transform.childCount == 0) {
			three.text = "已全部领取";
		} else {
			three.text = string.Empty;
		}

	}

	void ClickAToggle (GameObject sender)
	{
		int count = Singleton<SendPacket>.Instance.MAIL_OPEN (MailShowTypeEnum.MAIL_SHOW_TYPE_ARENA);
		if (count > 0) {
			foreach (MailBtnBScript mailBtnB in bMailBtnList.Values) {
				mailBtnB.Change ();
			}
		}
		LobbyManager.Instance.RefreshMailNum ();
		LobbyManager.Instance.RefreshTipsNum ();
		athleticsNumSprite.SetActive (false);
	}
	void ClickGToggle (GameObject sender)
	{
		Singleton<SendPacket>.Instance.MAIL_OPEN (MailShowTypeEnum.MAIL_SHOW_TYPE_BATTLE);
		LobbyManager.Instance.RefreshMailNum ();
		LobbyManager.Instance.RefreshTipsNum ();
		generalNumSprite.SetActive (false);
	}
	void ClickZToggle (GameObject sender)
	{
	}
	public void ShowGeneral ()
	{
		CleanBtnEnd ();
		zhanBtn.isEnabled = false;
		HideAll ();
		generalView.SetActive (true);
	}
	public void ShowSystem ()
	{
		CleanBtnEnd ();
		xiBtn.isEnabled = false;
		HideAll ();
		systemView.SetActive (true);
	}
	public void ShowAthletics ()
	{
		CleanBtnEnd ();
		jingBtn.isEnabled = false;
		HideAll ();
		athleticsView.SetActive (true);
	}
	void HideAll ()
	{
		generalView.SetActive (false);
		systemView.SetActive (false);
		athleticsView.SetActive (false);
	}
	void CleanBtnEnd ()
	{
		zhanBtn.isEnabled = true;
		jingBtn.isEnabled = true;
		xiBtn.isEnabled = true;
	}
	
	void GetClose (GameObject sender)
	{
		AudioManager.Instance.PlayAudio (1015);
		GetComponent<UIPlayTween> ().Play (false);
		LobbyManager.Instance.ShowMenuScrollView (0.3f);
		StartCoroutine (ClosePanels ());
	}
	IEnumerator ClosePanels ()
	{
		yield return new WaitForSeconds (0.5f);
		PopViewManager.ClosePopPanel (gameObject);
	}
	public void ClosePopPanel ()
	{
		LobbyManager.Instance.ShowMenuScrollView (0.0f);
		PopViewManager.ClosePopPanel (gameObject);
	}
}
