/*
 * Shows the claim panel for one treasure row. InitTreasure adds a RewardItem per reward to the
 * grid and lays it out, then a coroutine resizes the background and shifts the panel to match.
 * Confirm sends TREASURE_GET_REWARD for the row's tTreasureProId, and cancel hides the panel and
 * destroys the grid's children.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 寻宝领奖  
/// </summary>
public class GetReward : MonoBehaviour
{
    public GameObject[] gblist;
    public GameObject prefab; //奖励
    public GameObject confirmBtn; // 确定按钮
    public GameObject cancelBtn; //取消按钮
    public UIGrid grid;
    public UISprite Back; //背景
    public UILabel title;
    public UILabel moneyLabel;
    public UISprite moneyPos;
    private ActivityTresaureData activityTreasureData;


    //初始化寻宝的所有奖励
    public void InitTreasure(ActivityTresaureData activityTreasureData)
    {
        // New items are added on each call; the grid is emptied only through Clean, which Cancel
        // runs.
        this.activityTreasureData = activityTreasureData;
        List<RewardGoodPro> rewardList = activityTreasureData.GetActivityTreasureReward().mRewardGoodProList;
        moneyLabel.text = activityTreasureData.tSliver.ToString();
        title.text = "领取奖励";
        for (int i = 0; i < rewardList.Count; i++)
        {
            RewardItem mReward = NGUITools.AddChild(grid.gameObject, prefab).GetComponent<RewardItem>();
            mReward.Init(rewardList[i]);
            mReward.transform.localScale = Vector3.one * 0.8f;
        }
        grid.enabled = true;
        grid.Reposition();
        StartCoroutine(Sort());
    }

    public void Init()
    {
        // Re-lays out the current grid items and resizes the background without changing the
        // items.
        grid.repositionNow = true;
        StartCoroutine(Sort());
    }

    /// <summary>
    /// Waits one frame so the grid layout is final. It then sets the background height to top
    /// border plus grid height plus bottom border plus moneyPos height, and shifts the panel by
    /// half the change; old height 300 and new 400 give y = 200 - 150 = 50.
    /// </summary>
    IEnumerator Sort()
    {
        yield return null;

        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(grid.transform);

        int tmp = Back.height;
        Back.height = Mathf.RoundToInt(Back.border.y + bounds.size.y + Back.border.w + moneyPos.height);
        int gridWith = Mathf.RoundToInt(Back.border.x + bounds.size.x + Back.border.z);

        Bounds totalBounds = NGUIMath.CalculateRelativeWidgetBounds(this.transform);
        transform.localPosition = new Vector3(0, Back.height / 2 - tmp / 2, 0);

    }

    void Start()
    {
        UIEventListener.Get(confirmBtn).onClick = Ensure;
        UIEventListener.Get(cancelBtn).onClick = Cancel;
    }

    void Clean()
    {
        foreach (Transform child in grid.transform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// If the storage check returns false, the request is sent at once and the panel stays open.
    /// Otherwise sending happens only when the passed callback runs, which also closes the panel.
    /// </summary>
    void Ensure(GameObject sender)
    {
        if (!GlobalModule.Instance.IsRewardMoreThanStorage(AttrType.ATTR_SILVER, activityTreasureData.tSliver, () =>
        {
            Singleton<SendPacket>.Instance.TREASURE_GET_REWARD(activityTreasureData.tTreasureProId);
            Cancel(this.gameObject);
        }
        ))
        {
            Singleton<SendPacket>.Instance.TREASURE_GET_REWARD(activityTreasureData.tTreasureProId);
        }
    }

    void Cancel(GameObject sender)
    {
        gameObject.SetActive(false);
        Clean();
    }
}
