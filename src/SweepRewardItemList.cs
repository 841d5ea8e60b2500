/*
 * Drop grid in the sweep summary. Init sizes the background to rows of four items at 120 units per
 * row. It then either shows the empty text or starts a coroutine that adds one reward item per
 * entry, each with a pop-in scale tween, 0.3 seconds apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SweepRewardItemList : MonoBehaviour {

    public Transform parent;
    public UISprite backgroundSprite;
    public GameObject prefab;
    public UILabel textLabel;
    float width = 120;

	void Start ()
    {
        
	}

    public void Init(List<RewardGoodPro> list)
    {
        int num = 1;
        if (list.Count > 4)
        {
            // The row count is (count - 1) / 4 + 1, so 5 items give 2 rows and 9 give 3. Up to 4
            // items, including an empty list, use one row.
            num = ((list.Count - 1) / 4) + 1;
        }
        backgroundSprite.height = (int)width * num;

        if (list.Count > 0)
        {
            textLabel.gameObject.SetActive(false);
            StartCoroutine(CreateItem(list));
        }
        else
        {
            textLabel.gameObject.SetActive(true);
        }
        
    }

    IEnumerator CreateItem(List<RewardGoodPro> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(parent.gameObject, prefab);
            RewardItem rewardItem = obj.GetComponent<RewardItem>();
            rewardItem.Init(list[i]);
            // Item i goes in column i % 4 and row i / 4, scaled by width, so i = 5 lands at (120,
            // 120).
            obj.transform.localPosition = new Vector3(i % 4, i / 4) * width;

            TweenScale ts = NGUITools.AddMissingComponent<TweenScale>(obj);
            // Each item shrinks from 10 times its size to normal in 0.3 seconds, the same as the
            // wait, so each pop finishes before the next item starts.
            ts.from = Vector3.one * 10;
            ts.to = Vector3.one;
            ts.duration = 0.3f;
            ts.PlayForward();
            yield return new WaitForSeconds(0.3f);
        }
    }
}
