/*
 * Popup that shows silver and prestige reward amounts and hides itself when the confirm button or
 * the background is clicked.
 */
using UnityEngine;

public class ArenaGetReward : MonoBehaviour {

    public UILabel silverLabel;
    public UILabel prestigeLabel;

    public GameObject ensureBtn;
    public GameObject background;

    void Start()
    {
        UIEventListener.Get(ensureBtn).onClick = Close;
        UIEventListener.Get(background).onClick = Close;
    }

    /// <summary>
    /// Set values from outside; the popup is only deactivated, not destroyed, so it can be refilled
    /// and shown again.
    /// </summary>
    public void Init(int SilverNum,int prestigeNum)
    {
        silverLabel.text = SilverNum.ToString();
        prestigeLabel.text = prestigeNum.ToString();
    }

    private void Close(GameObject sender)
    {
        this.gameObject.SetActive(false);
    }

    void Update()
    {
    }
}
