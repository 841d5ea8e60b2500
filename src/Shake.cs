/*
 * Jitters localPosition randomly around startLocalPosition for a while, then puts it back.
 * StartShake during a running shake only refills the timer, so only one coroutine runs at a time.
 */
using UnityEngine;
using System.Collections;

public class Shake : MonoBehaviour {

	public Vector3 startLocalPosition;
	private float shakeTimeControl;
	public float shakeTime = 1f;
	public float xOffset = 10f;
	public float yOffset = 10f;
	public float zOffset = 0f;
    public bool mIsNeedStartShake = false;
	void Start () {
        if (mIsNeedStartShake)
        {
            StartShake();
        }
	}

	public void StartShake() {
		if (shakeTimeControl > 0) {
			shakeTimeControl = shakeTime;
		} else {
			shakeTimeControl = shakeTime;
			StartCoroutine (StartShakeEnum());
		}
	}

	IEnumerator StartShakeEnum() {

		while (shakeTimeControl>0) {
			// The timer starts at shakeTime and drops by 1/shakeTime per second, so shakeTime 2
			// shakes for about 4 seconds.
			shakeTimeControl -= Time.deltaTime/shakeTime;
			float xx = Random.Range (-xOffset, xOffset);
			float yy = Random.Range (-yOffset, yOffset);
			float zz = Random.Range (-zOffset, zOffset);
			gameObject.transform.localPosition = startLocalPosition + new Vector3(xx, yy, zz);
			yield return null;
		}
		gameObject.transform.localPosition = startLocalPosition;

	}
}
