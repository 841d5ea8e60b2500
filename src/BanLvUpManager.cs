/*
 * On start, binds the gray backdrop click to close this popup through the secondary popup closer,
 * shows the user's current banneret rank name and plays audio clip 1024.
 */
using UnityEngine;

public class BanLvUpManager : MonoBehaviour {
    public UILabel BanneretLv;
    public TweenScale lightTweenS;

    public GameObject grayBagd;

    void Start()
    {
        UIEventListener.Get(grayBagd).onClick = GetClose;
        Init();
    }

    private void Init()
    {
        BanneretLv.text = Singleton<UserDataManager>.Instance.mUserAttr.mBanneretPro.tName;

        AudioManager.Instance.PlayAudio(1024);
    }

    private void GetClose(GameObject sender)
    {
        PopViewManager.CloseSecondPopPanel(gameObject);
    }
}
