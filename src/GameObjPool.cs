/*
 * Routes pool requests by object type. Start indexes each GameObjConfig in gameObjConfigPool by
 * its gameObjType, and GetObjByType and RecyObjByType forward to that config's GetObj and RecyObj;
 * a later config with the same type replaces an earlier one.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjPool : MonoBehaviour {

	public GameObjConfig[] gameObjConfigPool;
	public int GameObjTypeNum = 1;
	public Dictionary<GameObjType, GameObjConfig> objPool = new Dictionary<GameObjType, GameObjConfig> () ;

	void Start () {
		foreach (GameObjConfig item in gameObjConfigPool) {
			objPool [item.gameObjType] = item;
		}
	}

	public GameObject GetObjByType(GameObjType gameObjType) {
		if (objPool.ContainsKey (gameObjType)) {
			return objPool [gameObjType].GetObj();
		}
		// An unregistered type is logged and yields null, so callers must check the result.
		Debuger.LogError ("GetObjByType is null, gameObjType = " + gameObjType);
		return null;
	}

	public void RecyObjByType(GameObjType gameObjType, GameObject obj) {
		
		if (objPool.ContainsKey (gameObjType)) {
			objPool [gameObjType].RecyObj (obj);
		} else {
			Debuger.LogError ("RemoveObjByType gameObjType type not fond gameObjType = " + gameObjType);
		}
	}
}
