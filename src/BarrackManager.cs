/*
 * Shows each deployed hero's troop fill and the total troops and forage still needed. Init fills
 * up to five HeroBarrack slots from the troop seats. When a ranker-related packet arrives,
 * UpdateProcessBars animates the bars one hero at a time, adding one soldier per step and
 * recomputing the totals. It moves to the next slot once the current bar is full and stops after
 * the fifth.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BarrackManager: MonoBehaviour
{
	public UILabel lackNum;
	public UILabel foodNum;
	public GameObject manualBtn;
	public GameObject aotoBtn;
	public GameObject closeBtn;
	public GameObject hook;
	public HeroBarrack[] heroBarrackList;
	public TroopBattleManager troopBattleManager;
	/// <summary>
	/// Index of the slot the refill animation is working on; it is reset to 0 by each triggering
	/// packet.
	/// </summary>
	int currentHero;
	// Use this for initialization
	void Start()
	{
		UIEventListener.Get ( manualBtn ).onClick = GetManual;
		UIEventListener.Get ( aotoBtn ).onClick += GetAoto;
		UIEventListener.Get ( closeBtn ).onClick = GetClose;
		Init();
	}

	/// <summary>
	/// Each pass waits 0.01 s and then starts a new copy of itself instead of looping. A slot at 7
	/// of 10 therefore takes three passes to fill before the next slot begins.
	/// </summary>
	IEnumerator UpdateProcessBars()
	{
		yield return new WaitForSeconds ( 0.01f );
		if ( heroBarrackList[currentHero].proBar.value < 1f ) {
			heroBarrackList[currentHero].UpdateSoldierNum();
			StartCoroutine ( UpdateProcessBars() );
			int requestRanker = 0;
			int requestForage = 0;
			// Slots without a seat are skipped, so hidden barracks add nothing to the totals.
			foreach ( HeroBarrack heroRarrack in heroBarrackList ) {
				if ( heroRarrack.mTroopSeat == null ) continue;
				requestForage += heroRarrack.GetRequestForage();
				requestRanker += heroRarrack.GetRequestRanker();
			}
			lackNum.text = requestRanker.ToString();
			foodNum.text = requestForage.ToString();
		} else {
			if ( ++currentHero < 5 ) {
				StartCoroutine ( UpdateProcessBars() );
			} else {
				StopCoroutine ( "UpdateProcessBars" );
			}
		}
	}

	private void Init ()
	{
		troopBattleManager = Singleton<UserDataManager>.Instance.troopDataManager;
		foodNum.text = troopBattleManager.RequireTotalForage.ToString();
		lackNum.text = troopBattleManager.RequireTotalRanker.ToString();
		int index = 0;
		Dictionary<int, TroopSeatData> troopSeatDataList = troopBattleManager.mTroopSeatDataList;
		// Seats with hero id 0 are skipped, so heroes fill the slots from the first one without
		// gaps, and the unused slots up to the fifth are hidden.
		foreach ( TroopSeatData troopSeatData in troopSeatDataList.Values ) {
			if ( troopSeatData.tHeroId != 0 ) {
				heroBarrackList[index].Init ( troopSeatData );
				index++;
			} 
		}
		for ( int i = index; i < 5; i++ ) {
			heroBarrackList[i].gameObject.SetActive ( false );
		}
		InitAutoBtnShow ();
	}
	
	void OnEnable()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	
	void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}
	
	void OnReceive ( Opcodes opCode )
	{
		switch ( opCode ) {
		case Opcodes.RANKER_INIT:
		case Opcodes.RANKER_INC_HAND:
		case Opcodes.RANKER_CHANGE_AUTO_INC:
			// Stops any running pass before restarting from the first slot, so only one chain
			// animates at a time.
			StopAllCoroutines();
			currentHero = 0;
			StartCoroutine ( UpdateProcessBars() );
			break;
		}
	}

	private void GetManual ( GameObject sender )
	{
		Singleton<SendPacket>.Instance.RANKER_INC_HAND();
	}

	private void InitAutoBtnShow ()
	{
		if ( Singleton<UserDataManager>.Instance.mUserAttr.GetAttr ( AttrType.ARRT_IS_AUTO_ADD_RANKER ) == 1 ) {
			hook.SetActive ( true );
		} else {
			hook.SetActive ( false );
		}
	}
	
	private void GetAoto ( GameObject sender )
	{
		Singleton<SendPacket>.Instance.RANKER_CHANGE_AUTO_INC();
		InitAutoBtnShow();
	}

	private void GetClose ( GameObject sender )
	{
		PopViewManager.ClosePopPanel ( gameObject );
	}
}
