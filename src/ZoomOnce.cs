/*
 * Plays one pulse on demand. StartZoom snaps the scale to minRatio, and Update grows it to
 * maxRatio and shrinks it back at the same rate as ZoomControl, about 4 × time seconds in all,
 * then stops.
 */
using UnityEngine;

public class ZoomOnce : MonoBehaviour {

	float gap;
	public float time = 1f;
	public float minRatio = 0.9f;
	public float maxRatio = 1.1f;
	bool zoomInOrZoomOut = true;
	bool isNeedUpdate;
	void Start () {

	}

	void Update () {
		if (isNeedUpdate) {
			float stepScale = Time.deltaTime / (time*2) * (maxRatio - minRatio);
			if (zoomInOrZoomOut) {
				transform.localScale = new Vector3 (transform.localScale.x + stepScale, transform.localScale.y + stepScale, transform.localScale.z + stepScale);
				if (transform.localScale.x >=  maxRatio) {
					zoomInOrZoomOut = false;
				}
			} else {
				stepScale = -stepScale;
				transform.localScale = new Vector3 (transform.localScale.x + stepScale, transform.localScale.y + stepScale, transform.localScale.z + stepScale);
				if (transform.localScale.x <= minRatio) {
					zoomInOrZoomOut = true;
					// Direction is already reset to growing, so the next StartZoom replays the
					// full pulse.
					isNeedUpdate = false;
				}
			}
		}
	}

	public void StartZoom() {
		isNeedUpdate = true;
		transform.localScale = new Vector3 (minRatio, minRatio, minRatio);
	}
}
