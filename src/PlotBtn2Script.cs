/*
 * One entry in the advance activity list. Init copies the elite's name, recommendation, reward
 * text, remaining clears over the maximum (for example 2/5) and portrait sprite into the labels.
 * The enter button opens the fight confirmation popup.
 */
using UnityEngine;

public class PlotBtn2Script : MonoBehaviour
{
    public GameObject enterBtn;
    public UILabel nameLab;
    public UILabel LvLab;
    public UILabel bewriteLab;
    public UILabel timeLab;
    public UISprite heroPortraitSprite;
    public ActivityAdvanceEliteShowData mActivityAdvanceEliteShowData;

    void Start()
    {     
        UIEventListener.Get(enterBtn).onClick = GetOnclick;
    }

    public void Init(ActivityAdvanceEliteShowData activityAdvanceEliteShowData)
    {
        mActivityAdvanceEliteShowData = activityAdvanceEliteShowData;
        nameLab.text = mActivityAdvanceEliteShowData.mActivityAdvanceElitePro.mElitePro.tName;
        LvLab.text = mActivityAdvanceEliteShowData.mActivityAdvanceElitePro.tRecommentStr;
        bewriteLab.text = mActivityAdvanceEliteShowData.mActivityAdvanceElitePro.tRewardStr;
        timeLab.text = "剩余通关次数：" + mActivityAdvanceEliteShowData.GetRemainCrossNum() + "/" + mActivityAdvanceEliteShowData.mActivityAdvanceElitePro.tCrossMaxNum;
        KitBagAtlasManager.Instance.SetSprite(heroPortraitSprite, activityAdvanceEliteShowData.mActivityAdvanceElitePro.mElitePro.GetMainHeroPro().tImgName); 
    }

    void GetOnclick(GameObject sender)
    {
        // Uses the show data stored by Init, passing the elite plus the activity, advance and
        // entry ids, so Init must run before a click.
        EnsurePopManager mEnsurePop = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
        mEnsurePop.InitAdvance(mActivityAdvanceEliteShowData.mActivityAdvanceElitePro.mElitePro, mActivityAdvanceEliteShowData.tActivityId, mActivityAdvanceEliteShowData.tAdvanceId, mActivityAdvanceEliteShowData.mActivityAdvanceElitePro.tId);

    }
}
