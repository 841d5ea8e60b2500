/*
 * While isNeedMove is set, moves the object right at maxX/time units per second and deactivates it
 * once it is more than maxX past startX; StartMove restarts it from startX.
 */
using UnityEngine;

public class MoveControl : MonoBehaviour {

	public bool isNeedMove;
	public float startX;
	public float maxX = 200f;
	public float time = 1f;
	float speed;
	void Start () {
		// Overwrites any startX set in the inspector with the spawn position.
		startX = gameObject.transform.position.x;
		speed = maxX/time;
	}

	void Update () {
		if (isNeedMove) {
			transform.position = new Vector3(transform.position.x + Time.deltaTime * speed, transform.position.y, transform.position.z);


			if (gameObject.transform.position.x - startX > maxX) {
				isNeedMove = false;
				gameObject.SetActive (false);
			}
		}
	}

	public void StartMove() {
		gameObject.SetActive (true);
		isNeedMove = true;
		transform.position = new Vector3 (startX, transform.position.y, transform.position.z);
	}
}
