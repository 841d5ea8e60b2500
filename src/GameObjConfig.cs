/*
 * Keeps a list of inactive copies of one prefab. Start creates iniNum of them, GetObj activates
 * and hands out the first, and RecyObj deactivates an object and returns it to the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjConfig : MonoBehaviour {

	public GameObject objType;
	public GameObjType gameObjType;
	public int iniNum = 4;
	public int extendsNum = 1;

	List <GameObject> objPool = new List<GameObject> ();

	void Start () {
		for (int i = 0; i < iniNum; i++) {
			NewObj ();
		}
	}

	public GameObject GetObj() {
		// An empty list grows by extendsNum copies, so extendsNum must be at least one here or the
		// read of index 0 throws.
		if (objPool.Count == 0) {
			for (int i = 0; i < extendsNum; ++i) {
				NewObj ();
			}
		}

		GameObject obj = objPool [0];
		objPool.Remove (obj);
		obj.SetActive (true);
		return obj;
	}

	public void RecyObj(GameObject obj) {
		// Recycling the same object twice is logged and ignored, which keeps each list entry
		// unique.
		if (objPool.Contains (obj)) {
			Debuger.LogError ("RecyObj recy obj repeat obj = " + obj);
			return;
		}
		obj.SetActive (false);
		objPool.Add (obj);
	}

	void NewObj() {
		GameObject obj = (GameObject)GameObject.Instantiate (objType);
		objPool.Add (obj);
		obj.SetActive (false);
	}
}
