/*
 * Fills one reward row. Attribute images keep the sprite's preset atlas, other cards go through
 * KitBagAtlasManager, and the count is shown with an X prefix.
 */
using UnityEngine;

public class MailReward : MonoBehaviour
{
	public UISprite rewardImg;
	public UILabel rewardNum;

	void Start ()
	{
	}
	
	public void Init (RewardGoodPro reward)
	{
		if (reward.mCard.GetTableType () == TableType.TABLE_TYPE_ATTR) {
			rewardImg.spriteName = reward.mCard.GetImg ();
		} else {
			KitBagAtlasManager.Instance.SetSprite (rewardImg, reward.mCard.GetImg ());
		}
		rewardImg.MakePixelPerfect ();
		rewardNum.text = "X" + reward.mRewardNum.ToString ();
	}

}
