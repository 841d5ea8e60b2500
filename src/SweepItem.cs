/*
 * One row of sweep results. The experience, explolt and silver labels are reset to 0, then filled
 * from matching attribute rewards. All other rewards are forwarded in their original order to the
 * SweepRewardItemList.
 */
using UnityEngine;

public class SweepItem : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel expLabel;
    public UILabel explotLabel;
    public UILabel coinLabel;
    public SweepRewardItemList list;

    void Start()
    {

    }

    public void Init(SweepRewardData sweepRewardData)
    {
        expLabel.text = "0";
        explotLabel.text = "0";
        coinLabel.text = "0";

        var prefabRewardGoodPros = new System.Collections.Generic.List<RewardGoodPro>();

        for (int i = 0; i < sweepRewardData.mRewardGoodProList.Count; i++)
        {
            // Only cards from the attribute table are shown as label amounts. Cards from any other
            // table go into the list passed to SweepRewardItemList.
            if (sweepRewardData.mRewardGoodProList[i].mCard.GetTableType() == TableType.TABLE_TYPE_ATTR)
            {
                switch ((AttrType)sweepRewardData.mRewardGoodProList[i].mCard.GetId())
                {
                    case AttrType.ATTR_SILVER:
                        coinLabel.text = sweepRewardData.mRewardGoodProList[i].mRewardNum.ToString();
                        break;
                    case AttrType.ATTR_EXPLOLT:
                        explotLabel.text = sweepRewardData.mRewardGoodProList[i].mRewardNum.ToString();
                        break;
                    case AttrType.ATTR_EXP:
                        expLabel.text = sweepRewardData.mRewardGoodProList[i].mRewardNum.ToString();
                        break;
                    // Attribute rewards with any other id are neither shown in a label nor
                    // forwarded to the list.
                    default:
                        break;
                }
            }
            else
            {
                prefabRewardGoodPros.Add(sweepRewardData.mRewardGoodProList[i]);
            }
        }

        list.Init(prefabRewardGoodPros);
    }
}
