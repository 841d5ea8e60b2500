/*
 * One chip entry in the star-up grid. A click adds up to ten of its item to
 * ChipUpManager.instance's pending chips, and a click on the NotUse overlay takes one back. num
 * counts this item's pending units, and the label shows it against the bag count. Every change
 * triggers UpdateProgress.
 */
using UnityEngine;

public class ChipUpPrefab : MonoBehaviour {

    public UISprite chipPic;
    public UISprite NotUse;
    public UILabel ChipName;
    private ItemData data;
    public UILabel Number;
    private int num;

    private int ItemNum
    {
        get
        {
            // Reads the live bag count by item id on every access.
            return Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList[data.GetId()].GetNum();
        }
    }

    void Start() 
    {
        // Nearly transparent while nothing of this item is pending; it turns opaque once num is
        // above 0.
        NotUse.alpha = 0.01f;
        UIEventListener.Get(NotUse.gameObject).onClick = Remove;
    }

    /// <summary>
    /// Removes one unit per click and does nothing at zero.
    /// </summary>
    private void Remove(GameObject go)
    {
        if (num == 0)
        {
            return;
        }
        num--;
        if (num == 0)
        {
            NotUse.alpha = 0.01f;
        }
        Number.text = num + "/" + ItemNum;
        ChipUpManager.instance.RemoveReward(data);
        ChipUpManager.instance.UpdateProgress();
    }

    public void Init(ItemData data)
    {
        this.data = data;
        chipPic.spriteName = data.GetImg();
        ChipName.text = data.mItemPro.mHeroPro.GetName();
        Number.text = "0/" + ItemNum;
    }

    /// <summary>
    /// Needs a selected hero and bag stock left. limit starts at 10 and is cut to the remaining
    /// stock, then to the manager's i - j. For example, with 25 in the bag and 20 pending, limit is
    /// 5; if i - j is 3, it becomes 3. When limit is 0, nothing is added and only the label
    /// refreshes.
    /// </summary>
    private void OnClick()
    {
        if (ChipUpManager.instance.data == null || num >= ItemNum)
        {
            return;
        }

        int tempNum = num;
        int limit = 10;
        if (num + 10 > ItemNum)
        {
            limit = ItemNum - tempNum;
        }

        if (limit > ChipUpManager.instance.i - ChipUpManager.instance.j )
        {
            limit = ChipUpManager.instance.i - ChipUpManager.instance.j;
        }

        if (ChipUpManager.instance.isFull)
        {
            GlobalModule.Instance.ShowTextTips("武将星级已满");
        }


        if (limit != 0)
        {
            ChipUpManager.instance.AddReward(data, limit);
            ChipUpManager.instance.UpdateProgress();
            ChipUpManager.instance.InitTween(gameObject);
        }

        num = tempNum + limit;

        if (num > 0)
        {
            NotUse.alpha = 1;
        }
        else
        {
            NotUse.alpha = 0.01f;
        }
        
        Number.text = num + "/" + ItemNum;
    }

}
