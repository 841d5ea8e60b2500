/*
 * A popup listing a star or battle reward. Experience, explolt and silver amounts go into labels,
 * and every other reward becomes a pooled RewardItem arranged around itemRoot's centre. The tweens
 * on this object play forward to show it and in reverse to hide it. The background width follows
 * the wider of the attribute and item bounds, plus a 20-unit margin, recomputed after layout and
 * again when a tween finishes.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class StarRewardShow : MonoBehaviour
{
    public UILabel expLabel;
    public UILabel explotLabel;
    public UILabel silverLabel;

    public Transform attrRoot;

    public Transform itemRoot;
    public GameObject rewardItemPrfab;

    public UISprite backgroundSprite;

    List<RewardItem> rewardItems;

    UITweener[] tweener;

    GateChapterStarRewardPro gateChapterStarRewardPro;

    public GameObject ensureBtn;

    void Awake()
    {
        // All tweeners on this object are collected once. Init, InitGetReward and Hide drive them
        // together.
        tweener = GetComponents<UITweener>();
    }

    void Start()
    {
        if (ensureBtn != null)
            UIEventListener.Get(ensureBtn).onClick += Close;
    }

    public void Init(GateChapterStarRewardPro gateChapterStarRewardPro, GameObject sender)
    {
        //重置位置
        foreach (UITweener tween in tweener)
        {
            TweenPosition tp = tween as TweenPosition;
            if (tp != null)
            {
                // The position tween starts at the pressed button's local position and rises 100
                // units, so the preview appears above that button.
                tp.from = sender.transform.localPosition;
                tp.to = new Vector3(tp.from.x, tp.from.y + 100, 0);
            }
            tween.PlayForward();
            // ResizeBound runs when a tween finishes, so the width is recomputed once the widgets
            // are in their final layout.
            tween.onFinished.Add(new EventDelegate(ResizeBound));
        }

        if (this.gateChapterStarRewardPro == gateChapterStarRewardPro) return;

        Init(gateChapterStarRewardPro.mRuleRewardPro.mRewardGoodProList);

        //调整大小
        Bounds attrBound = NGUIMath.CalculateRelativeWidgetBounds(attrRoot);
        Bounds itemBound = NGUIMath.CalculateRelativeWidgetBounds(itemRoot);

        // The width is the larger of the two bound widths plus 20. For example, 180 and 240 give
        // 260.
        int w = (int)Mathf.Max(attrBound.size.x, itemBound.size.x);

        backgroundSprite.width = w + 20;
    }

    public void Init(List<RewardGoodPro> rewardGoodProList)
    {
        expLabel.text = "0";
        explotLabel.text = "0";
        silverLabel.text = "0";
        // Non-attribute rewards are collected for InitList. Attribute ids other than the three
        // handled here are ignored.
        List<RewardGoodPro> itemShowRewardGoodPros = new List<RewardGoodPro>();
        foreach (RewardGoodPro rewardGoodPro in rewardGoodProList)
        {
            if (rewardGoodPro.mCard.GetTableType() == TableType.TABLE_TYPE_ATTR)
            {
                switch ((AttrType)rewardGoodPro.mCard.GetId())
                {
                    case AttrType.ATTR_EXP:
                        expLabel.text = rewardGoodPro.mRewardNum.ToString();
                        break;
                    case AttrType.ATTR_EXPLOLT:
                        explotLabel.text = rewardGoodPro.mRewardNum.ToString();
                        break;
                    case AttrType.ATTR_SILVER:
                        silverLabel.text = rewardGoodPro.mRewardNum.ToString();
                        break;
                }
            }
            else
            {
                itemShowRewardGoodPros.Add(rewardGoodPro);
            }
        }

        InitList(itemShowRewardGoodPros);
    }

    void ResizeBound()
    {
        //调整大小
        Bounds attrBound = NGUIMath.CalculateRelativeWidgetBounds(attrRoot);
        Bounds itemBound = NGUIMath.CalculateRelativeWidgetBounds(itemRoot);

        int w = (int)Mathf.Max(attrBound.size.x, itemBound.size.x);

        backgroundSprite.width = w + 20;

    }

    void InitList(List<RewardGoodPro> rewardGoodProList)
    {

        if (rewardItems == null)
        {
            rewardItems = new List<RewardItem>();
        }
        int num = rewardGoodProList.Count;
        for (int i = 0; i < num; i++)
        {
            RewardItem rewardItem = null;
            // Existing items are reused and re-activated. New items are instantiated at 0.6 scale
            // and kept for later calls.
            if (i < rewardItems.Count)
            {
                rewardItem = rewardItems[i];
                rewardItem.gameObject.SetActive(true);
            }
            else
            {
                GameObject go = NGUITools.AddChild(itemRoot.gameObject, rewardItemPrfab);
                rewardItem = go.GetComponent<RewardItem>();
                rewardItem.transform.localScale = Vector3.one * 0.6f;
                rewardItems.Add(rewardItem);
            }

            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(rewardItem.transform);
            float width = bounds.size.x;
            // Items alternate right and left of the centre, using integer division. With 4 items
            // of width 100 the x positions are 50, -50, 150, -150. With 5 items they are 0, -100,
            // 100, -200, 200.
            if (num % 2 == 0)
            {
                if (i % 2 == 0)
                {
                    rewardItem.transform.localPosition = new Vector3(width * (i / 2 + 0.5f), 0, 0);
                }
                else
                {
                    rewardItem.transform.localPosition = new Vector3(-width * (i / 2 + 0.5f), 0, 0);
                }
            }
            else
            {
                if (i % 2 == 0)
                {
                    rewardItem.transform.localPosition = new Vector3(width * (i / 2), 0, 0);
                }
                else
                {
                    rewardItem.transform.localPosition = new Vector3(-width * (i / 2 + 1), 0, 0);
                }
            }

            rewardItems[i].Init(rewardGoodProList[i]);
        }
        // Pooled items beyond the current count are hidden, not destroyed, so a later call can
        // reuse them.
        for (int i = num; i < rewardItems.Count; i++)
        {
            rewardItems[i].gameObject.SetActive(false);
        }
    }

    void Close(GameObject sender)
    {
        // The ensure button only shows a success tip and hides the popup; it sends nothing itself.
        GlobalModule.Instance.ShowTextTips("领取成功！");
        Hide();
    }

    public void Hide()
    {
        foreach (UITweener tween in tweener)
        {
            tween.PlayReverse();
        }
    }

	/// <summary>
	/// Shows the battle-over reward list from the reward data manager. Unlike Init with a star
	/// reward, it always rebuilds the list.
	/// </summary>
	internal void InitGetReward()
	{
		foreach (UITweener tween in tweener)
		{
			tween.PlayForward();
			tween.onFinished.Add(new EventDelegate(ResizeBound));
		}
		Init(UserDataManager.Instance.mRewardDataManager.mBattleOverRewardList);

		//调整大小
        Bounds attrBound = NGUIMath.CalculateRelativeWidgetBounds(attrRoot);
        Bounds itemBound = NGUIMath.CalculateRelativeWidgetBounds(itemRoot);

        int w = (int)Mathf.Max(attrBound.size.x, itemBound.size.x);

        backgroundSprite.width = w + 20;
	}
}
