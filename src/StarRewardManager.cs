/*
 * Sets up a chapter's star-reward row. It hides the shared preview by scaling it to zero,
 * initialises one button per star entry with that preview, and shows current stars over total
 * stars.
 */
using UnityEngine;

public class StarRewardManager : MonoBehaviour
{
    public UILabel countLabel;
    public StarRewardBtn[] rewardBtnList;
	public StarRewardShow starRewardShow;

    GateChapterReward gateChapterReward;

	// Use this for initialization
	void Start ()
    {
	
	}
	
    public void Init(GateChapterReward gateChapterReward)
    {
		starRewardShow.transform.localScale = Vector3.zero;
        this.gateChapterReward = gateChapterReward;
        // The loop runs over the star entries, so rewardBtnList must have at least as many buttons
        // as there are entries.
        for (int i = 0; i < gateChapterReward.mGateChapterStarInfoArrr.Length; i++)
        {
            rewardBtnList[i].Init(gateChapterReward.mGateChapterStarInfoArrr[i], starRewardShow);
        }

        countLabel.text = gateChapterReward.GetNowStar() + "/" + gateChapterReward.GetSumStar();

    }
}
