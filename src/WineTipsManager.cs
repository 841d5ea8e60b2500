/*
 * Hero picture popup: Init sets the texture and replays the fade and scale tweens from their
 * start, and the close button only hides the popup so it can be shown again.
 */
using UnityEngine;

public class WineTipsManager : MonoBehaviour {

    public UITexture tipsTexture = null;

    public TweenAlpha tipsAlpha = null;

    public TweenScale tipsScale = null;

    public GameObject closeBtn = null;
	
	// Use this for initialization
	void Start () {

        UIEventListener.Get(closeBtn).onClick = GetClose;
	}

    public void Init(Texture heroTexture)
    {
        tipsTexture.mainTexture = heroTexture;
        TipsShow();
    }

    void TipsShow()
    {
        tipsAlpha.ResetToBeginning();
        tipsScale.ResetToBeginning();

        tipsAlpha.PlayForward();
        tipsScale.PlayForward();
    }

    private void GetClose(GameObject sender)
    {
        gameObject.SetActive(false);
    }
}
