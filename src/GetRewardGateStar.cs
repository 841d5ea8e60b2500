/*
 * Shows a popup of reward cards and sizes its background to fit. Confirming hides the popup and
 * destroys the cards.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class GetRewardGateStar : MonoBehaviour {

	public GameObject []gblist;
    public GameObject prefab;
    public UIGrid grid;
    public GameObject confirmBtn;

    public UISprite Back;

    public UILabel title;
    public void Init(List<RewardGoodPro> rewardGoodProList)
    {
        foreach(RewardGoodPro rewardGoodPro in rewardGoodProList)
        {
            GameObject Card = NGUITools.AddChild(grid.gameObject, prefab);
            Card.GetComponent<GoodsScript>().Init(rewardGoodPro);
        }
        title.text = "获得奖励";
        grid.repositionNow = true ;
        StartCoroutine(Sort());
       
    }

    IEnumerator Sort()
    {
        // Waits one frame so the grid has repositioned before its bounds are measured.
        yield return null;
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(grid.transform);
        // Height is top border plus content plus bottom border, capped at 459: borders 20 and 20
        // with content 300 give 340.
        Back.height = Mathf.RoundToInt(Back.border.y + bounds.size.y + Back.border.w);
        if (Back.height > 459)
        {
            Back.height = 459;
        }
    }

	// Use this for initialization
	void Start () {
        // Assignment replaces any other click handlers on confirmBtn.
        UIEventListener.Get(confirmBtn).onClick = Click; 
	}
    void Click(GameObject go)
    {
        gameObject.SetActive(false);
        Clean();
    }

    void Clean()
    {
        foreach (Transform tr in grid.transform)
        {
            Destroy(tr.gameObject);
        }
    }
}
