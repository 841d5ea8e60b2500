/*
 * Backs the treasure box screens. ItemBoxDataManager keeps, per box table id, a text log of
 * rewards already drawn. Reset seeds an empty log for every box and must run before
 * SetItemBoxOpenMsg. That method reads the opened box and reward index from the server, formats
 * the reward line and appends it, keeping only the most recent older lines. ItemBoxShowData wraps
 * one box row and formats its rule text, the drawn-reward log and the number of usable keys in the
 * bag.
 */
using System.Collections.Generic;

public class ItemBoxShowData
{
    public ItemBoxPro mItemBoxPro;

    public string GetHasGetItemStr()
    {
        string str = string.Empty;
        ItemBoxDataManager itemBoxDataManager = Singleton<UserDataManager>.Instance.mItemBoxDataManager;

        // A box without a log entry shows an empty string.
        if(itemBoxDataManager.mHasGetRewardList.ContainsKey(mItemBoxPro.tId) )
        {
            str = itemBoxDataManager.mHasGetRewardList[mItemBoxPro.tId];
        }

        return str;
    }



    public string GetRule()
    {
        string str = "使用一把{0:S}随机抽取宝箱内的一件宝物";
        //宝箱所需道具

        string ruleStr = string.Format(str, mItemBoxPro.mNeedKitPro.tName);
        return ruleStr;
    }

    public string GetRemainKeyStr()
    {
        ItemData itemData = null;
        if(Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList.ContainsKey(mItemBoxPro.mNeedKitPro.tId) )
        {
            itemData = Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList[mItemBoxPro.mNeedKitPro.tId];
        }

        int remainKeyNum = 0;

        // Only a non-temporary stack with a nonzero count is counted; otherwise 0 keys are shown.
        if(itemData != null && itemData.tNum != 0 && itemData.tIsTemp == 0)
        {
            remainKeyNum = itemData.tNum;
        }

        string str = "剩余{0:S}：{1:D}";
        string remainKeyNumStr = string.Format(str, mItemBoxPro.mNeedKitPro.tName, remainKeyNum);
        return remainKeyNumStr;
    }
}

public class ItemBoxOpenMsg
{
    //类表id
    public int mItemBoxId;
    /// <summary>
    /// mBoxIndex is one-based; the reward row read is mBoxIndex - 1.
    /// </summary>
    public int mBoxIndex;
}

public class ItemBoxDataManager
{
    //保存已经获得道具的string
    public Dictionary<int, string> mHasGetRewardList = new Dictionary<int, string>();
    public ItemBoxOpenMsg mItemBoxOpenMsg = new ItemBoxOpenMsg();

    public string GetHasGetRewardStr(int itemBoxProId)
    {
        // Throws if the id has no log entry; Reset creates one for every box table id.
        return mHasGetRewardList[itemBoxProId];
    }

    public void SetItemBoxOpenMsg(System.IO.BinaryReader br)
    {
        mItemBoxOpenMsg.mItemBoxId = br.ReadInt32();
        mItemBoxOpenMsg.mBoxIndex = br.ReadInt32();

        Dictionary<int, ItemBoxPro> itemBoxProListTemp =
            Singleton<UserDataManager>.Instance.downLoadDataManager.mItemBoxProList;
        ItemBoxPro itemBoxPro = itemBoxProListTemp[mItemBoxOpenMsg.mItemBoxId];

        string itemStr = "{0:S}{1:S}X{2:D}\n";
        string itemRGBStr = itemBoxPro.mItemBoxRewardPro[mItemBoxOpenMsg.mBoxIndex - 1].mColorPro.GetRGBLabel();
        string itemName = itemBoxPro.mItemBoxRewardPro[mItemBoxOpenMsg.mBoxIndex - 1].mRewardGoodPro.mCard.GetName();
        int itemNum = itemBoxPro.mItemBoxRewardPro[mItemBoxOpenMsg.mBoxIndex - 1].mRewardGoodPro.mRewardNum;

        itemStr = string.Format(itemStr, itemRGBStr, itemName, itemNum);

        // The log is rebuilt from its own lines, so the key must already exist.
        string[] strSplit = mHasGetRewardList[mItemBoxOpenMsg.mItemBoxId].Split('\n');

        mHasGetRewardList[mItemBoxOpenMsg.mItemBoxId] = string.Empty;
        int j = 0;
        int start = 0;
        // Walking back, the seventh non-empty line from the end becomes the start: with ten lines
        // a to j, start lands on d and d to j are kept; fewer than seven lines leaves start at 0
        // and keeps all.
        for (int i = strSplit.Length - 1; i >= 0; --i)
        {
            if (strSplit[i] != string.Empty)
            {
                ++j;
                if (j >= 7)
                {
                    start = i;
                    break;
                }
            }
        }
        for (int i = start; i < strSplit.Length; ++i)
        {
            if (strSplit[i] != string.Empty)
            {
                mHasGetRewardList[mItemBoxOpenMsg.mItemBoxId] += strSplit[i];
                mHasGetRewardList[mItemBoxOpenMsg.mItemBoxId] += '\n';
            }
        }

        // The new line goes last, so the log holds at most eight lines after each draw.
        mHasGetRewardList[mItemBoxOpenMsg.mItemBoxId] += itemStr;
    }

    public List<ItemBoxShowData> GetItemBoxShowDataList()
    {
        Dictionary<int, ItemBoxPro> itemBoxProList =
            Singleton<UserDataManager>.Instance.downLoadDataManager.mItemBoxProList;
        List<ItemBoxShowData> itemBoxShowDataList = new List<ItemBoxShowData>();
        foreach (ItemBoxPro itemBoxPro in itemBoxProList.Values )
        {
            ItemBoxShowData itemBoxShowData = new ItemBoxShowData();
            itemBoxShowData.mItemBoxPro = itemBoxPro;
            itemBoxShowDataList.Add(itemBoxShowData);
        }
        return itemBoxShowDataList;
    }

    public void Reset()
    {
        // Every box table id gets an empty log so later lookups by indexer find a key.
        mHasGetRewardList.Clear();
        Dictionary<int, ItemBoxPro> itemBoxProList =
            Singleton<UserDataManager>.Instance.downLoadDataManager.mItemBoxProList;
        foreach(var item in itemBoxProList.Values )
        {
            mHasGetRewardList[item.tId] = string.Empty;
        }
    }
}
