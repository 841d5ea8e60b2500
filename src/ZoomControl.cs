/*
 * Pulses the uniform scale between minRatio and maxRatio forever. Each step makes one half-swing
 * take 2 × time seconds, so going from 0.9 to 1.1 at time 1 rises 0.1 per second.
 */
using UnityEngine;

public class ZoomControl : MonoBehaviour {

	float gap;
	public float time = 1f;
	public float minRatio = 0.9f;
	public float maxRatio = 1.1f;
	bool zoomInOrZoomOut = true;
	void Start () {
		transform.localScale = new Vector3 (minRatio, minRatio, minRatio);
		zoomInOrZoomOut = true;
	}

	void Update () {
		float stepScale = Time.deltaTime / (time*2) * (maxRatio - minRatio);
		if (zoomInOrZoomOut) {
			transform.localScale = new Vector3 (transform.localScale.x + stepScale, transform.localScale.y + stepScale, transform.localScale.z + stepScale);
			// Only x is checked, and the last step may overshoot the limit before the direction
			// reverses.
			if (transform.localScale.x >=  maxRatio) {
				zoomInOrZoomOut = false;
			}
		} else {
			stepScale = -stepScale;
			transform.localScale = new Vector3 (transform.localScale.x + stepScale, transform.localScale.y + stepScale, transform.localScale.z + stepScale);
			if (transform.localScale.x <= minRatio) {
				zoomInOrZoomOut = true;
			}
		}
	}
}
