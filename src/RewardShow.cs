/*
 * Fills a reward panel for a gate, an elite stage or an arena fight. Attribute rewards write their
 * amount and icon into fixed label and sprite pairs. Every other reward is instantiated from the
 * prefab under Grid, then the grid is relaid and its parent scroll view reset. Arena rewards are
 * computed locally from the player's level, not read from a list.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardShow : MonoBehaviour
{
    public UILabel coinLabel;
    public UISprite coinSprite;
    public UILabel expLabel;
    public UISprite expSprite;
    public UILabel exploltLabel;
    public UISprite exploltSprite;
    public GameObject prefab;
    //上级panel
    public GameObject Grid;
    //动态表
    public ElitePro elitePro;
    //动态表
    public GatePro gatePro;

    void Awake()
    {
       
    }



    public void Init(GatePro gatePro)
    {
        this.gatePro = gatePro;
        // The first-clear list is used only when this gate is the one recorded in gate data and
        // that record shows no win. Otherwise the normal list is used.
        if (gatePro.tId == UserDataManager.Instance.mGateDataManager.mGateData.tGateId &&
            UserDataManager.Instance.mGateDataManager.mGateData.tIsWin == 0)
        {
            Init(gatePro.mFirstRewardGoodList);
        }
        else
        {
            Init(gatePro.mRewardGoodList);
        }
    }

    public void Init(List<RewardGoodPro> rewardGoodProList)
    {
        //暂时显示0
        coinLabel.text = "0";
        exploltLabel.text = "0";
        expLabel.text = "0";
        foreach (RewardGoodPro rewardGoodPro in rewardGoodProList)
        {
            //如果不是属性物品
            if (rewardGoodPro.mCard.GetTableType() != TableType.TABLE_TYPE_ATTR)
            {
                GameObject go = NGUITools.AddChild(Grid, prefab);
                GoodPrefab init = go.GetComponent<GoodPrefab>();
                init.Init(rewardGoodPro.mCard);
            }
            //如果是属性类型物品
            else
            {
                // An attribute card's id is cast directly to AttrType to pick the slot. Attribute
                // ids not listed in the switch are neither shown nor added to the grid.
                switch ((AttrType)rewardGoodPro.mCard.GetId())
                {
                    case AttrType.ATTR_EXP:
                        expLabel.text = rewardGoodPro.mRewardNum.ToString();
                        expSprite.spriteName = rewardGoodPro.mCard.GetImg();
                        break;
                    case AttrType.ATTR_EXPLOLT:
                        exploltLabel.text = rewardGoodPro.mRewardNum.ToString();
                        exploltSprite.spriteName = rewardGoodPro.mCard.GetImg();
                        break;
                    case AttrType.ATTR_SILVER:
                        coinLabel.text = rewardGoodPro.mRewardNum.ToString();
                        coinSprite.spriteName = rewardGoodPro.mCard.GetImg();
                        break;
                    // Prestige writes to the same label and sprite as ATTR_EXPLOLT, so if both are
                    // present, the later one in the list is what stays visible.
                    case AttrType.ATTR_PRESTIGE:
                        exploltLabel.text = rewardGoodPro.mRewardNum.ToString();
                        exploltSprite.spriteName = rewardGoodPro.mCard.GetImg();
                        break;
                }
            }
        }
        //重置Grid
        Grid.GetComponent<UIGrid>().repositionNow = true;
        //更改ScrollView为最开始的位置,用以纠正grid重置后的补偿位置
        Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
    public void InitArena()
    {
        int lv = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        // Each arena value is the player's level times a configured per-level amount. For example,
        // level 20 with a rate of 50 gives 1000.
        int sliver = lv * UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_PK_REWARD_SLIVER);
        int exp = lv * UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_PK_REWARD_EXP);
        int prestige = lv * UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_PK_REWARD_PRESTIGE);
        coinLabel.text = sliver.ToString();
        expLabel.text = exp.ToString();
        exploltLabel.text = prestige.ToString();
        // The third slot gets a fixed sprite name, and its scale is reset to one.
        exploltSprite.spriteName = "rongyu";
        exploltSprite.transform.localScale = Vector3.one;
    }

    public void Init(ElitePro elitePro)
    {
        this.elitePro = elitePro;
        Init(elitePro.mRewardGoodList);
    }
}
