/*
 * Tracks how many times each secret-shop good has been bought and when the shop refreshes next,
 * from server packets. InitSecretShopDataList rebuilds the dictionary, ChangeSecretShopDataList
 * upserts it, and InitSecretShopBuyMsg bumps one count locally. Entries link to SecretShopPro
 * config rows looked up by id. GetRefreshMsg depends on InitSecretShopEnterMsg having set the next
 * refresh row first.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class SecretShopData
{
    public SecretShopPro mSecretShopPro;
    public int tBuyNum;
}

public class SecretShopBuyMsg
{
    public SecretShopData mSecretShopData;
}

public class SecretShopManager
{
    /// <summary>
    /// Keyed by the config id; tBuyNum is the player's purchase count for that good.
    /// </summary>
    public Dictionary<int, SecretShopData> mSecretShopDataList = new Dictionary<int, SecretShopData>();

    public SecretShopBuyMsg mSecretShopBuyMsg = new SecretShopBuyMsg();

    private SecretShopRefreshPro mNextSecretShopRefreshPro;
    /// <summary>
    /// Read as an Int32 from the server; 1 means the next refresh falls on the next day.
    /// </summary>
    private int mIstomorrow;

    public string GetRefreshMsg()
    {
        // Prefixes the word for "tomorrow" to the refresh time when the server flagged the next
        // day.
        if(1 == mIstomorrow)
        {
            return "明天" + mNextSecretShopRefreshPro.tRefreshTimeStr;
        }
        else
        {
            return mNextSecretShopRefreshPro.tRefreshTimeStr;
        }
    }

    public void InitSecretShopDataList(BinaryReader br)
    {
        mSecretShopDataList.Clear();
        ChangeSecretShopDataList(br);
    }

    /// <summary>
    /// Each record is two Int32s, an id and a buy count. Known ids are updated in place, and ids
    /// missing from the dictionary are created from config. Ids not in the packet keep their old
    /// counts.
    /// </summary>
    public void ChangeSecretShopDataList(BinaryReader br)
    {
        int len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            int tId = br.ReadInt32();
            SecretShopData mSecretShopData = null;
            if (mSecretShopDataList.ContainsKey(tId))
            {
                mSecretShopData = mSecretShopDataList[tId];
            }
            else
            {
                mSecretShopData = new SecretShopData();
                if (UserDataManager.Instance.downLoadDataManager.mSecretShopProList.ContainsKey(tId))
                {
                    mSecretShopData.mSecretShopPro = UserDataManager.Instance.downLoadDataManager.mSecretShopProList[tId];
                }
                else
                {
                    Debuger.LogError("ChangeSecretShopDataList SecretShopPro mot found, proId = " + tId);
                    // Consumes the buy count that belongs to the skipped id so the following
                    // records stay aligned.
                    br.ReadInt32();
                    continue;
                }

                mSecretShopDataList[mSecretShopData.mSecretShopPro.tId] = mSecretShopData;
            }

            mSecretShopData.tBuyNum = br.ReadInt32();
        }
    }

    public void InitSecretShopEnterMsg(BinaryReader br)
    {
        int tAutoId = br.ReadInt32();
        if(UserDataManager.Instance.downLoadDataManager.mSecretShopRefreshPro.ContainsKey(tAutoId))
        {
            mNextSecretShopRefreshPro = UserDataManager.Instance.downLoadDataManager.mSecretShopRefreshPro[tAutoId];
        }
        else
        {
            Debuger.LogError("InitSecretShopEnterMsg SecretShopRefreshPro not found, proId = " + tAutoId);
        }

        // Read even when the id was unknown, so the stream position stays correct; the previous
        // refresh row is then kept.
        mIstomorrow = br.ReadInt32();
    }

    /// <summary>
    /// Applies a confirmed purchase by adding one to the local count, and stores the entry so the
    /// purchase can be shown.
    /// </summary>
    public void InitSecretShopBuyMsg(BinaryReader br)
    {
        int tId = br.ReadInt32();
        if (!mSecretShopDataList.ContainsKey(tId))
        {
            Debuger.LogError("InitSecretShopBuyMsg ecretShopData not found, proId = " + tId);
            return;
        }
        mSecretShopDataList[tId].tBuyNum += 1;
        mSecretShopBuyMsg.mSecretShopData = mSecretShopDataList[tId];
    }
}
