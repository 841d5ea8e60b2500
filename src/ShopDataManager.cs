/*
 * Builds the shop screen's entries and keeps the player's purchase counts. ShopDataManager stores
 * the counts per shop id. It walks every ShopPro config row, filters the rows by visibility and
 * show type, wraps each in a ShopShowData, and sorts them. ShopShowData looks the counts up again
 * through UserDataManager to work out the buy limits, the remaining count and the limit text. Shop
 * id 999 is a special build-slot entry whose price comes from the build-slot price table. A
 * tBuyLimit of 1000000 is treated as unlimited.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class ShopData
{
    public int tShopId;
    public int tNum;
}

public class ShopBuyMsg
{
    public int goodProId;
}

public class ShopQuickBuyMsg
{
    public QuickBuyPro mQuickBuyPro;
}

public class ShopShowData
{
    private ItemPro mItemPro;//道具
    private GemPro mGemPro;//宝石
    private EquipPro mEquipPro;//装备

    public ShopPro mShopPro;//商店配置
    public string mImg;//商品显示小图标
    public string mDesc;//商品详细描述
    public string mName;//商品名称

    /// <summary>
    /// Both are filled only by SetLimitNum, which every method that reads them calls first.
    /// </summary>
    private int nowBuyNum;
    private int limitNum;

    public ShopShowData(ShopPro shopPro)
    {
        mShopPro = shopPro;
    }

    /// <summary>
    /// Gives the build-slot entry a fixed icon, name and description. Its price comes from the slot
    /// count instead of the shop config.
    /// </summary>
    public void SetBuildCd()
    {
        mImg = "999_i";
        mName = "建造位";
        mDesc = "增加一个建造位，作用于同时升级多个建筑。";

        mShopPro.tPrice = GetBuildCdProce();
    }

    /// <summary>
    /// Prices the next build slot by the current slot count plus one. With 2 slots, it reads key 3
    /// and writes that row's tCostGold into mShopPro.tPrice. A missing key returns 0 and leaves the
    /// price unchanged, and callers treat 0 as no slot left to buy.
    /// </summary>
    public int GetBuildCdProce()
    {
        Dictionary<int, BuildCdPricePro> tBuildCdPriceProList = UserDataManager.Instance.downLoadDataManager.mBuildCdPriceProList;
        int tNextCdNum = UserDataManager.Instance.mFloorDataManager.mFloorCdDataList.Count + 1;
        if (tBuildCdPriceProList.ContainsKey(tNextCdNum))
        {
            mShopPro.tPrice = tBuildCdPriceProList[tNextCdNum].tCostGold;
            return mShopPro.tPrice;
        }
        return 0;
    }

    public void SetItemPro(ItemPro itemPro)
    {
        mItemPro = itemPro;
        SetShow(mItemPro.tImg,mItemPro.tDesc,mItemPro.tName);
    }

    /// <summary>
    /// Checks in order: build slot, unlimited goods, user level, VIP level, then the purchase count
    /// against the limit. The first check that fails hides the button.
    /// </summary>
    public bool IsNeedShowBuyBtn()
    {
        if (999 == mShopPro.tId)
        {
            if (GetBuildCdProce() > 0) 
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        if(1000000 == mShopPro.tBuyLimit)
        {
            return true;
        }

        UserAttr tUserAttr = UserDataManager.Instance.mUserAttr;
        int userLv = tUserAttr.GetAttr(AttrType.ATTR_LV);
        if (userLv < mShopPro.tUserLvLimit)
        {
            return false;
        }

        int vipLv = tUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
        if (vipLv < mShopPro.tVipLv)
        {
            return false;
        }

        SetLimitNum();
        if (nowBuyNum >= limitNum)
        {
            return false;
        }
        return true;
    }

    public void SetGemPro(GemPro gemPro)
    {
        mGemPro = gemPro;
        SetShow(mGemPro.tImg, mGemPro.tDesc, mGemPro.tName);
    }

    public void SetEquipPro(EquipPro equipPro)
    {
        mEquipPro = equipPro;
        SetShow(mEquipPro.tImg, mEquipPro.tDesc, mEquipPro.tName);
    }

    private void SetShow(string img,string desc,string name)
    {
        mImg = img;
        mDesc = desc;
        mName = name;
    }

    /// <summary>
    /// The limit starts at tBuyLimit. For VIP-controlled goods with VIP above 0, it is replaced by
    /// the VipShopPro row for this shop id and VIP level. For example, a base limit of 5 at VIP 3
    /// with a row value of 8 gives 8. A missing row logs an error and keeps the base limit.
    /// </summary>
    public void SetLimitNum()
    {
        //商品bool参数，开启了vip就按照vip的限制
        int vipLv = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
        limitNum = mShopPro.tBuyLimit;
        if(mShopPro.tIsControlByVip == 1 && vipLv > 0)
        {
            Dictionary<int, Dictionary<int, VipShopPro>> tMainVipList = UserDataManager.Instance.downLoadDataManager.mVipShopProList;
            if (tMainVipList.ContainsKey(mShopPro.tId) && tMainVipList[mShopPro.tId].ContainsKey(vipLv))
            {
                VipShopPro mVipShopPro = tMainVipList[mShopPro.tId][vipLv];
                limitNum = mVipShopPro.tCanBuyNum;//刷vip限制处理
            }
            else
            {
                Debuger.LogError("GetLimitStr vip lv err, shopId = " + mShopPro.tId + " " + vipLv);
            }
        }

        // Goods never bought have no ShopData entry, so the count is 0.
        nowBuyNum = 0;

        Dictionary<int, ShopData> tShopDataList = UserDataManager.Instance.mShopDataManager.mShopDataList;
        if (tShopDataList.ContainsKey(mShopPro.tId))
        {
            nowBuyNum = tShopDataList[mShopPro.tId].tNum;
        }
    }

    /// <summary>
    /// Returns empty text for the build slot and for unlimited goods. Failed level and VIP gates
    /// return a message with the [ff0000] color prefix.
    /// </summary>
    public string GetLimitStr()
    {
        if (999 == mShopPro.tId)
        {
            return string.Empty;
        }

        if(1000000 == mShopPro.tBuyLimit)//这里服务器说是大数，特殊处理一下
        {
            return string.Empty;
        }

        UserAttr tUserAttr = UserDataManager.Instance.mUserAttr;
        int userLv = tUserAttr.GetAttr(AttrType.ATTR_LV);
        if (userLv < mShopPro.tUserLvLimit)
        {
            return "[ff0000]等级达到" + mShopPro.tUserLvLimit.ToString() + "后可以购买";
        }

        int vipLv = tUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
        if (vipLv < mShopPro.tVipLv)
        {
            return "[ff0000]vip等级达到" + mShopPro.tVipLv.ToString() + "可以购买";
        }

        //刷	SetLimitNum
        SetLimitNum();

        if (nowBuyNum >= limitNum)
        {
            // Exhausted item-type goods show a VIP-level-too-low message instead of the count.
            // Other types show the count in the [ff0000] color.
            if (ShopShowType.SHOP_SHOW_TYPE_ITEM == mShopPro.tShowType)
            {
                string tStr = "[ff0000]VIP等级不足";
                return tStr;
            }
            else
            {
                string tStr = "[ff0000]购买次数:" + nowBuyNum.ToString() + "/" + limitNum.ToString();
                return tStr;
            }
        }
        else
        {
            string tStr = "购买次数:" + nowBuyNum.ToString() + "/" + limitNum.ToString();
            return tStr;
        }
    }

    /// <summary>
    /// Returns how many more can be bought: 1 for the build slot, 999 for unlimited goods,
    /// otherwise the limit minus the purchases. With a limit of 8 and 2 bought, it returns 6.
    /// </summary>
    public int GetLimitNum()
    {
        if (999 == mShopPro.tId)
        {
            return 1;
        }

        if (1000000 == mShopPro.tBuyLimit)//这里服务器说是大数，特殊处理一下
        {
            return 999;
        }

        SetLimitNum();
        return limitNum - nowBuyNum;
    }
}

public class ShopDataManager
{
    /// <summary>
    /// Per shop id purchase counts, read by ShopShowData.SetLimitNum through UserDataManager.
    /// </summary>
    public Dictionary<int, ShopData> mShopDataList = new Dictionary<int, ShopData>();

    public ShopBuyMsg mShoopBuyMsg = new ShopBuyMsg();
    public ShopQuickBuyMsg mShopQuickBuyMsg = new ShopQuickBuyMsg();

    /// <summary>
    /// Finds the quick-buy row with a linear search by id. When nothing matches, the field is set
    /// to null and the miss is logged.
    /// </summary>
    public void InitShopQuickBuyMsg(BinaryReader br)
    {
        int id = br.ReadInt32();
        mShopQuickBuyMsg.mQuickBuyPro = UserDataManager.Instance.downLoadDataManager.mQuickBuyProList.Find(delegate(QuickBuyPro o) { return o.tId == id; });
        if(null == mShopQuickBuyMsg.mQuickBuyPro)
        {
            Debuger.LogError("InitShopQuickBuyMsg QuickBuyPro not found, id = " + id);
        }
    }

    public void ShopDataInit(BinaryReader br)
    {
        mShopDataList.Clear();
        ShopDataChange(br);
    }

    public void ShopDataChange(BinaryReader br)
    {
        int len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            ShopDataAddOne(br);
        }
    }

    /// <summary>
    /// Each record is two Int32s, a shop id and a count; the count replaces any count stored
    /// earlier.
    /// </summary>
    private void ShopDataAddOne(BinaryReader br)
    {
        int tShopId = br.ReadInt32();
        int tNum = br.ReadInt32();
        if (mShopDataList.ContainsKey(tShopId))
        {
            mShopDataList[tShopId].tNum = tNum;
        }
        else
        { 
            ShopData mShopData = new ShopData();
            mShopData.tShopId = tShopId;
            mShopData.tNum = tNum;
            mShopDataList[mShopData.tShopId] = mShopData;
        }
    }

    /// <summary>
    /// Orders by tSort, highest first. Equal values return 0, and List.Sort is not stable, so their
    /// relative order is not fixed.
    /// </summary>
    private int SortByNeedTable(ShopShowData p1, ShopShowData p2)
    {
        if (p1.mShopPro.tSort > p2.mShopPro.tSort)
        {
            return -1;
        }
        if (p1.mShopPro.tSort < p2.mShopPro.tSort)
        {
            return 1;
        }
        return 0;
    }


    /// <summary>
    /// Passes isNeedCheck false, so hidden goods and goods of any show type still produce an entry;
    /// the show type argument is then never compared.
    /// </summary>
    public ShopShowData CreateShopShowData(ShopPro shopPro)
    {
        return CreateShopShowData(shopPro, ShopShowType.SHOP_SHOW_TYPE_ITEM, false);
    }

    /// <summary>
    /// The goods id is read with the dictionary indexer, so it must exist in the table that matches
    /// tTableType, or a KeyNotFoundException is thrown. Other table types leave the name, icon and
    /// description null.
    /// </summary>
    private ShopShowData CreateShopShowData(ShopPro shopPro, ShopShowType shopShowType, bool isNeedCheck)
    {
        DownLoadDataManger downLoadDataManager = UserDataManager.Instance.downLoadDataManager;
        Dictionary<int, ItemPro> tItemProList = downLoadDataManager.mItemProList;//道具
        Dictionary<int, GemPro> tGemProList = downLoadDataManager.mGemProList;//宝石
        Dictionary<int, EquipPro> tEquipProList = downLoadDataManager.mEquipProList;//装备

        //显示
        if (0 == shopPro.tIsShow && isNeedCheck)
        {
            return null;
        }
        //显示类型不符合
        if (shopShowType != shopPro.tShowType && isNeedCheck)
        {
            return null;
        }

        ShopShowData mShopShowData = new ShopShowData(shopPro);
        if (999 == shopPro.tId)
        {
            mShopShowData.SetBuildCd();
        }
        else
        {
            switch (shopPro.tTableType)
            {
                case TableType.TABLE_TYPE_NORMA_ITEM:
                    mShopShowData.SetItemPro(downLoadDataManager.mItemProList[shopPro.tGoodsId]);
                    break;
                case TableType.TABLE_TYPE_GEM:
                    mShopShowData.SetGemPro(downLoadDataManager.mGemProList[shopPro.tGoodsId]);
                    break;
                case TableType.TABLE_TYPE_EQUIP:
                    mShopShowData.SetEquipPro(downLoadDataManager.mEquipProList[shopPro.tGoodsId]);
                    break;
            }
        }

        // Drops the build-slot entry when no price exists for the next slot, so both overloads can
        // return null for id 999.
        if (999 == shopPro.tId)
        {
            if (mShopShowData.GetBuildCdProce() > 0)
            {
                return mShopShowData;
            }
            else
            {
                return null;
            }
        }
        return mShopShowData;        
    }

    /// <summary>
    /// Visits every ShopPro row and keeps only the visible rows of the requested show type. The
    /// result is sorted with SortByNeedTable.
    /// </summary>
    public List<ShopShowData> GetShopShowDataList(ShopShowType shopShowType)
    {
        Dictionary<int, ShopPro> tShopProList = UserDataManager.Instance.downLoadDataManager.mShopProList;
        List<ShopShowData> result = new List<ShopShowData>();
        foreach (ShopPro mShopPro in tShopProList.Values)
        {
            ShopShowData ShopShowData = CreateShopShowData(mShopPro, shopShowType, true);
            if (null != ShopShowData)
            {
                result.Add(ShopShowData);
            }
        }
        //按顺序这里
        result.Sort(SortByNeedTable);
        return result;
    }
}
