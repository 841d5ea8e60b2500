/*
 * Displays one reward entry: it sets the icon through the bag atlas, writes the reward count into
 * the child label, then passes the card to the base class.
 */
using UnityEngine;

public class RewardItem : ItemBase
{
    UISprite sprite;
    UILabel countLabel;

    void Awake()
    {
        if (sprite == null) sprite = GetComponent<UISprite>();
        if (countLabel == null) countLabel = GetComponentInChildren<UILabel>();
    }
    public void Init(RewardGoodPro rewardGoodPro)
    {
        KitBagAtlasManager.Instance.SetSprite(sprite, rewardGoodPro.mCard.GetImg());
        countLabel.text = rewardGoodPro.mRewardNum.ToString();
        InitBase(rewardGoodPro.mCard);

    }
}
