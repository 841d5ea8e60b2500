/*
 * Displays one sign-in day. Init stores the entry and the shared tips object and sets the amount
 * and name. Change then picks the icon's atlas by table type and shows the done mark or the
 * spinning highlight by sign-in status. A click sends the claim request only while the highlight
 * is active. It also records this instance in the static rewardBtnScript, so the panel's packet
 * handler can call Change and ShowTips on the claimed day.
 */
using UnityEngine;
using Debug = Debuger;

public class RewardBtnScript : MonoBehaviour
{
    public GameObject RotationSprite;
    public UISprite GoodsSprite;
    public UILabel NumLab;
    public UILabel VipLabel;
    public GameObject DoneSprite;
    public GameObject vip;
    public UIAtlas common;
    GameObject mTips;
    string mGoodsName;
    /// <summary>
    /// Shared by all instances: the last clicked claimable button, which RegisterManager reads when
    /// the claim reply arrives.
    /// </summary>
    public static RewardBtnScript rewardBtnScript;
    SignInShowData mSignInShowData;

    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = ClickBtn;
    }

    void Update()
    {
        // Turns the highlight 20 degrees per second around z; Time.deltaTime keeps the speed
        // independent of frame rate.
        RotationSprite.transform.Rotate( 0f, 0f, -20 * Time.deltaTime);
    }

    public void Init(SignInShowData signInShowData, GameObject tips)
    {
        mSignInShowData = signInShowData;
        mTips = tips;
        NumLab.text = "x" + mSignInShowData.mSignInPro.mRewardGoodPro.mRewardNum;
        mGoodsName = mSignInShowData.mSignInPro.mRewardGoodPro.mCard.GetName();
        Change();
    }
    /// <summary>
    /// Called again after a claim so the status switch reflects the new state; table types outside
    /// the listed cases keep the current sprite.
    /// </summary>
    public void Change()
    {
        TableType type = mSignInShowData.mSignInPro.mRewardGoodPro.mCard.GetTableType();
        switch (type)
        {
            case TableType.TABLE_TYPE_ATTR:
                GoodsSprite.atlas = common;
                GoodsSprite.spriteName = mSignInShowData.mSignInPro.mRewardGoodPro.mCard.GetImg();
                break;
            case TableType.TABLE_TYPE_NORMA_ITEM:
            case TableType.TABLE_TYPE_EQUIP:
            case TableType.TABLE_TYPE_GEM:
                KitBagAtlasManager.Instance.SetSprite(GoodsSprite, mSignInShowData.mSignInPro.mRewardGoodPro.mCard.GetImg());
                break;
        }
        // Resizes the sprite to its source pixel size after the sprite may have changed.
        GoodsSprite.MakePixelPerfect();
        SignInStatusEnum status = mSignInShowData.GetSignInStatusEnum();
        switch (status)
        {
            case SignInStatusEnum.SIGN_IN_STATUS_CAN_NOT_GET:
                DoneSprite.SetActive(false);
                RotationSprite.SetActive(false);
                break;
            case SignInStatusEnum.SIGN_IN_STATUS_HAS_GET:
                DoneSprite.SetActive(true);
                RotationSprite.SetActive(false);
                break;
            case SignInStatusEnum.SIGN_IN_STATUS_NOW:
                DoneSprite.SetActive(false);
                RotationSprite.SetActive(true);
                break;
        }
      
    }
    public void ShowTips()
    {
        mTips.SetActive(true);
        mTips.GetComponent<TipsScript>().Init(GoodsSprite, NumLab.text, mGoodsName);
    }
    void ClickBtn(GameObject sender)
    {
        // Whether the highlight is active also marks whether the day can be claimed; Change turns
        // it on only for the current-day status.
        if (NGUITools.GetActive(RotationSprite))
        {
            Singleton<SendPacket>.Instance.SIGN_IN_GET_REWARD();
            rewardBtnScript = this;
        }
    }
}
