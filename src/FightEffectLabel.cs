/*
 * Shows the total battle effect from troopDataManager.GetSumBattleEffect(true). It is set once in
 * Start and recomputed when any of four troop or hero change messages arrives while the object is
 * enabled.
 */
using UnityEngine;

public class FightEffectLabel : MonoBehaviour {

    public UILabel text;

    // Use this for initialization
	void Start () {
		text.text = UserDataManager.Instance.troopDataManager.GetSumBattleEffect(true).ToString();
	}
	
	void OnEnable ()
	{
		// Subscribing here and unsubscribing in OnDisable means a disabled label gets no updates.
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	void OnDisable ()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}

	void OnReceive (Opcodes protocolID)
	{
		switch (protocolID)
		{
            case Opcodes.TROOP_SEAT_CHANGE:			//上阵、撤阵武将
            case Opcodes.TROOP_HERO_CHANGE:			//把阵上武将替换为背包武将
            case Opcodes.HERO_ADD:					//获得新武将时
            case Opcodes.STAR_SOUL_COMPOSE:			//武将星魂合成
				Debuger.Log(UserDataManager.Instance.troopDataManager.GetSumBattleEffect(true).ToString());
				text.text = UserDataManager.Instance.troopDataManager.GetSumBattleEffect(true).ToString();
			break;
		}
	}
}
