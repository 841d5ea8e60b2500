/*
 * Shows one devil boss activity and starts its battle. Init must run first, because it stores the
 * data that both the start button and the packet reply read. Pressing start checks that the troop
 * can pay the stamina cost, sends the battle request and records the elite data. The
 * DEVIL_START_BATTLE reply, handled only while the panel is enabled, builds the enemy troop, sets
 * the fight type and activity id, and opens the fight confirmation popup. A coroutine redraws the
 * activity countdown every second.
 */
using UnityEngine;
using System.Collections;
public class DemonManager : MonoBehaviour
{
	public UISprite backGround;
	public UITexture heroTextrue;
	public UILabel titleLab;
	
	public UILabel HPLab;
	
	public UILabel LVLab;
	
	public UILabel CaptionLab;
	
	public UILabel timeLab;
	
	public GameObject startGame;
	
	public UIProgressBar proGress;
	
	public ActivityDevilShowData mActivityDevilShowData;
	
	void Start ()
	{
		
		// This is started only in Start, so deactivating the object stops the countdown and
		// re-enabling it does not restart it.
		StartCoroutine (ShowCountDown ());
		
		UIEventListener.Get (startGame).onClick =  GameStart ;
		
	}
	
	void OnEnable ()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	void OnDisable ()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
	
	void OnReceive (Opcodes opCode)
	{
		switch (opCode)
		{
		case Opcodes.DEVIL_START_BATTLE:
			{
				
				GlobalModule.Instance.CloseLoading ();
				Singleton<UserDataManager>.Instance.troopDataManager.InitEnemyTroopByDevilData (mActivityDevilShowData);
                GlobalModule.Instance.playerFightingWith = FightingWith.Actity;
				Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterActivityId = mActivityDevilShowData.mActivityPro.tId;
				
				GameObject go = PopViewManager.CreatePopPanel ("Lobby/EnsureFightingPop");
				EnsurePopManager ep = go.GetComponent<EnsurePopManager>();
				ep.InitDemonFighting (mActivityDevilShowData);
				
				break;
			}
			
		}
		
	}
	
	public void Init (ActivityDevilShowData activityDevilShowData, string nameLab)
	{
		mActivityDevilShowData = activityDevilShowData;
		heroTextrue.mainTexture = Resources.Load ("HeroTex/" + activityDevilShowData.mActivityDevilPro.mHeroPro.tImgName) as Texture;
		HPLab.text = "剩余血量：" + activityDevilShowData.GetRemainHp () + "/" + activityDevilShowData.GetSumHp ();
		LVLab.text = "LV:" + activityDevilShowData.mActivityDevilPro.tLv;
		CaptionLab.text = activityDevilShowData.mActivityDevilPro.tRewardStr;
		// Multiplying by 1f makes the division fractional, so 250 of 1000 HP gives 0.25 rather
		// than 0.
		proGress.value = activityDevilShowData.GetRemainHp () * 1f / activityDevilShowData.GetSumHp ();
		PlotManager.Instance.titleLabel.text = nameLab;
		
		
	}
	
	IEnumerator ShowCountDown ()
	{
		while (true)
		{
			
			
			timeLab.text = Singleton<UserDataManager>.Instance.mActivityDataManager.GetActivityOverCountDown ();
			
			yield return new WaitForSeconds (1f);
			
			
		}
		
	}
	
	void GameStart (GameObject sender)
	{
		if (Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(mActivityDevilShowData.mActivityDevilPro.mElitePro.tCostMuscle))
        {
            Singleton<SendPacket>.Instance.DEVIL_START_BATTLE(mActivityDevilShowData.mActivityDevilData.tDevilId);
            Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro =  mActivityDevilShowData.mActivityDevilPro.mElitePro;
        }
		
	}

	private void HideSelf ()
	{
		this.gameObject.SetActive (false);
	}
}
