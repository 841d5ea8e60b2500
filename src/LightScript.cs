using UnityEngine;

public class LightScript : MonoBehaviour {
	public float speed = -400;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update (){
		gameObject.transform.Rotate (0,0,speed * Time.deltaTime);
	}
}
