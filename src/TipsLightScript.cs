using UnityEngine;

public class TipsLightScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        gameObject.transform.Rotate(0f, 0f, -20f * Time.deltaTime);
	}
}
