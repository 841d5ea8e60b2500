/*
 * One required-material slot in the star soul tip. Init compares the owned count with the needed
 * count, shows it in red when short, and works out how many sweeps to suggest. Clicking shows how
 * to get a scroll, or opens the sweep chooser with that count, and then selects this slot and
 * deselects its siblings. The light marks a slot that is short and has a sweepable source gate.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarSoulNeed : MonoBehaviour {
	
	public UISprite needSprite = null;
	
	public UILabel needLabel = null;
	
	private ItemPro itemPro = null;
	
	public bool isReel = false;
	
	public GameObject light = null;

    public GameObject green;
	
	private bool isFull = false;
	
	private int times = 0;
	
    internal void Init (ItemPro itemPro,int p)
	{
		this.itemPro = itemPro;

        Dictionary<int, ItemData> mItemDataDictionary = UserDataManager.Instance.mKitBagDataManager.mItemDataList;

        List<ItemData> mItemDataList = new List<ItemData>(mItemDataDictionary.Values);

        // The kit bag is a dictionary keyed by int, so its values are copied to a list and
        // searched by item id; no match counts as zero owned.
        ItemData temp = mItemDataList.Find(a => a.mItemPro.GetId() == itemPro.GetId());

        KitBagAtlasManager.Instance.SetSprite(needSprite, itemPro.GetImg());
        needSprite.spriteName = itemPro.GetImg();

        if ((temp != null ? temp.tNum : 0) >= p)
        {
            needLabel.text = itemPro.GetName() + "\n" + (temp != null ? temp.tNum : 0) + "/" + p;

            isFull = true;
        }
        else
        {
            needLabel.text = itemPro.GetName() + "\n[FF0000]" + (temp != null ? temp.tNum : 0) + "[-]/" + p;

            isFull = false;
        }

        // The sweep count is the shortfall clamped to 1..10, then capped by how many sweeps
        // current stamina pays for at the first source gate's cost. Needing 15 with 2 owned gives
        // 13, which is clamped to 10, and 40 stamina at 6 per sweep caps it at 6.
        times = p - (temp != null ? temp.tNum : 0);

        if (times <= 0)
        {
            times = 1;
        }

        if (times > 10)
        {
            times = 10;
        }
        if (itemPro.mGetGateProList.Count != 0)
        {
            int canTimes = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE) / itemPro.mGetGateProList[0].tCostMuscle;

            if (times >= canTimes)
            {
                times = canTimes;
            }
        }
	}

    void OnClick()
    {
        if (itemPro.tType == ItemTypeEnum.ITEM_TYPE_STAR_SOUL_SCROLL)
        {
            GlobalModule.Instance.ShowTextTips(itemPro.tGetPath);
        }
        else
        {
            StarSoulManager.instace.tip.ShowChoose(itemPro, times);
        }

        Select();
    }

    private void Select()
    {
        // Every sibling under the parent is expected to carry a StarSoulNeed; all of them, this
        // one included, are deselected before this one is selected.
        foreach (Transform child in transform.parent)
        {
            child.GetComponent<StarSoulNeed>().Select(false);
        }

        Select(true);
    }

    public void Select(bool judge)
    {
        if (judge)
        {
            green.SetActive(true);
            light.SetActive(false);
        }
        else
        {
            green.SetActive(false);

            if (JudgeEnable() && !isFull)
            {
                light.SetActive(true);
            }
            else
            {
                light.SetActive(false);
            }
        }
    }

    private bool JudgeEnable()
    {
        bool judge = false;

        foreach (var item in itemPro.mGetGateProList)
        {
            if (UserDataManager.Instance.mGateDataManager.IsGateCanSweep(item.tId))
            {
                judge = true;
                break;
            }
        }

        if (judge == false)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
