using UnityEngine;

public class BinaryTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
}
