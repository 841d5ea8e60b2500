/*
 * Flips mHideObj every hideGap seconds. Because showOrHide starts false, the first flip hides it:
 * hidden at 0.5 s, shown at 1 s, and so on.
 */
using UnityEngine;

public class HideControl : MonoBehaviour {

	public GameObject mHideObj;
	public float hideGap = 0.5f;
	int i;
	float timeDelay;
	bool showOrHide;

	void Start () {
		
	}

	void Update () {
		timeDelay += Time.deltaTime;

		if (timeDelay > hideGap) {
            if (showOrHide)
            {
                mHideObj.SetActive(true);
            }
            else
            {
                mHideObj.SetActive(false);
            }
			showOrHide = !showOrHide;
			timeDelay = 0;
		}
	}
}
