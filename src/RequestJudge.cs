/*
 * Checks whether the player holds enough of a currency or item before an action and, when short,
 * shows a confirmation tip offering to buy the difference through the quick-buy table. A true
 * result lets the action go ahead; false means a tip was shown instead. Confirming runs
 * BuyGoodsUseGold or BuyGoodsUseSilver, which reject purchases that would exceed storage, check
 * the paying currency and then send SHOP_QUICK_BUY. The overloads taking an Action store it in
 * quicklyBuySuccess when the check fails.
 */
using System;
using UnityEngine;

public class RequestJudge : MonoBehaviour
{
    /// <summary>
    /// Set to the caller's refresh Action by the Action overloads when a check fails; the
    /// IsRequestEnough overloads reset it to null when the check passes.
    /// </summary>
    private Action quicklyBuySuccess;

    /// <summary>
    /// 货币不足，需要购买（使用元宝）
    /// </summary>
    /// <param name="attrType"></param>
    /// <param name="num"></param>
    /// <param name="refresh"></param>
    public bool IsRequestEnough(AttrType attrType, int num, Action refresh)
    {
        // The stored callback is replaced either way: refresh when short, null when enough.
        bool value = IsRequestEnough(attrType, num);
        if (false == value)
        {
            quicklyBuySuccess = refresh;
        }
        else
        {
            quicklyBuySuccess = null;
        }
        return value;
    }

    /// <summary>
    /// 货币不足，需要购买（使用元宝）
    /// </summary>
    /// <param name="attrType"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool IsRequestEnough(AttrType attrType, int num)
    {
        int ownNum = UserDataManager.Instance.mUserAttr.GetAttr(attrType);
        if (ownNum >= num)
        {
            return true;
        }
        QuickBuyPro pro = UserDataManager.Instance.downLoadDataManager.mQuickBuyProList.Find(o => o.tTableType == TableType.TABLE_TYPE_ATTR && o.tGoodsId == (int)attrType);
        int goodNeedGold = 0;

        // With no quick-buy entry for the attribute, the check passes and no tip is shown.
        if (pro == null)
        {
            return true;
        }
        if (pro.tBuyType == (int)BuyType.UNIT_BUY)
        {
            // Rounds the shortage up to whole units: num 250, ownNum 100, tUnitNum 100 and
            // tUnitPrice 20 give (150 + 99) / 100 = 2 units costing 40.
            goodNeedGold = ((num - ownNum + pro.tUnitNum - 1) / pro.tUnitNum) * pro.tUnitPrice;
        }
        else
        {
            // Per-piece pricing multiplies the shortage by the linked shop price, or costs 0 when
            // no shop entry is linked.
            goodNeedGold = pro.mShopPro != null ? (num - ownNum) * pro.mShopPro.tPrice : 0;
        }

        string tips = "{0}不足 ,是否花费 {1} 元宝购买 {2} {0}？";
        // Uses the same ceiling as the cost: a shortage of 150 in units of 100 gives buyNum 2, and
        // the tip offers 2 * 100 = 200.
        int buyNum = (num - ownNum) / pro.tUnitNum;
        if ((num - ownNum) % pro.tUnitNum > 0)
        { buyNum++; }

        // Only forage, silver and exploit get a purchase tip; any other attribute returns true
        // even when short.
        switch (attrType)
        {
            case AttrType.ATTR_FORAGE:
                GlobalModule.Instance.ShowTips(string.Format(tips, "粮草", goodNeedGold, buyNum * pro.tUnitNum), () =>
                {
                    BuyGoodsUseGold(pro, buyNum, goodNeedGold);
                });
                return false;
            case AttrType.ATTR_SILVER:
                GlobalModule.Instance.ShowTips(string.Format(tips, "银两", goodNeedGold, buyNum * pro.tUnitNum), () =>
                {
                    BuyGoodsUseGold(pro, buyNum, goodNeedGold);
                });
                return false;
            case AttrType.ATTR_EXPLOLT:
                GlobalModule.Instance.ShowTips(string.Format(tips, "战功", goodNeedGold, buyNum * pro.tUnitNum), () =>
                {
                    BuyGoodsUseGold(pro, buyNum, goodNeedGold);
                });
                return false;
            default:
                return true;
        }
    }

    //仓库和金库容量是否已经满（满，返回true）
    //场景：点钱袋子
    public bool IsRewardMoreThanStorage(AttrType attrType, int getNum, Action callBack)
    {
        // Compares the current amount plus the reward with the building's capacity. With capacity
        // 1000, holding 900 and getting 300 overflows by 200, so the continue tip carries
        // callBack. Holding 1000 or more shows the full tip with no callback. Both cases return
        // true.
        string content = "{0}将满,超出{1}部分将丢弃，是否继续？";
        string content1 = "{0}已满,无法领奖！";
        int maxVol = 0;
        int num = UserDataManager.Instance.mUserAttr.GetAttr(attrType);
        // Only silver and exploit are capped here; other attributes fall through and return false.
        switch (attrType)
        {
            case AttrType.ATTR_SILVER://buildlv 504
                // Silver capacity comes from the level of floor entry 504, passed to
                // GetGoldHouseVolume.
                int lv1 = UserDataManager.Instance.mFloorDataManager.mFloorDataList[504].tLv;
                maxVol = BuildingInfoPop.GetGoldHouseVolume(lv1);
                if (maxVol < num + getNum)
                {
                    if (maxVol <= num)
                    {
                        GlobalModule.Instance.ShowTips(string.Format(content1, "金库"));
                    }
                    else
                    {
                        GlobalModule.Instance.ShowTips(string.Format(content, "金库", num + getNum - maxVol), callBack);
                    }
                    return true;
                }
                break;
            case AttrType.ATTR_EXPLOLT://505
                // The exploit cap reads floor entry 505 through GetForageHouseVolume.
                int lv2 = UserDataManager.Instance.mFloorDataManager.mFloorDataList[505].tLv;
                maxVol = BuildingInfoPop.GetForageHouseVolume(lv2);
                if (maxVol < num + getNum)
                {
                    if (maxVol <= num)
                    {
                        GlobalModule.Instance.ShowTips(string.Format(content1, "战功"));
                    }
                    else
                    {
                        GlobalModule.Instance.ShowTips(string.Format(content, "战功", num + getNum - maxVol), callBack);
                    }
                    return true;
                }
                break;
        }

        return false;
    }

    //购买时，需要判断 仓库或金库数量是否已经满（满 返回true）
    //场景：快速购买（银币财神货币类商品，战功粮草商城）
    private bool IsNeedMoreThanStorage(QuickBuyPro quickBuyPro, int buyNum)
    {
        string content = "您所需的{0}已超过{1}的储量上线，请先升级{1}！";
        int maxVol = 0;
        // The quick-buy goods id is read as an attribute; only silver and exploit are capped, so
        // other goods pass.
        switch ((AttrType)quickBuyPro.tGoodsId)
        {
            case AttrType.ATTR_SILVER://buildlv 504
                int lv1 = UserDataManager.Instance.mFloorDataManager.mFloorDataList[504].tLv;
                maxVol = BuildingInfoPop.GetGoldHouseVolume(lv1);
                // Blocks when the bought amount plus the current holding exceeds capacity, e.g. 2
                // units of 100 on top of 900 against a capacity of 1000.
                if (maxVol < buyNum * quickBuyPro.tUnitNum + UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER))
                {
                    GlobalModule.Instance.ShowTips(string.Format(content, "银两", "金库"));
                    return true;
                }
                break;
            case AttrType.ATTR_EXPLOLT://505
                int lv2 = UserDataManager.Instance.mFloorDataManager.mFloorDataList[505].tLv;
                maxVol = BuildingInfoPop.GetForageHouseVolume(lv2);
                if (maxVol < buyNum * quickBuyPro.tUnitNum + UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT))
                {
                    GlobalModule.Instance.ShowTips(string.Format(content, "战功", "仓库"));
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// 货币不足，需要购买（使用元宝）
    /// </summary>
    /// <param name="good"></param>
    /// <param name="num"></param>
    /// <param name="refresh"></param>
    public bool IsRequestEnough(ICard good, int num, Action refresh)
    {
        // Uses the same callback bookkeeping as the attribute overload.
        bool value = IsRequestEnough(good, num);
        if (false == value)
        {
            quicklyBuySuccess = refresh;
        }
        else
        {
            quicklyBuySuccess = null;
        }
        return value;
    }

    /// <summary>
    /// 货币不足，需要购买（使用元宝）
    /// </summary>
    /// <param name="good"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool IsRequestEnough(ICard good, int num)
    {
        QuickBuyPro pro = UserDataManager.Instance.downLoadDataManager.mQuickBuyProList.Find
            (o => o.tTableType == good.GetTableType() && o.tGoodsId == good.GetId());
        // With no quick-buy entry for the good's table type and id, the check passes and the
        // stored callback is cleared.
        if (pro == null)
        {
            quicklyBuySuccess = null;
            return true;
        }

        ICard ownGood = null;
        int ownNum = 0;
        switch (good.GetTableType())
        {
            case TableType.TABLE_TYPE_ATTR:
                // Attributes go through the attribute overload, which does its own lookup and tip.
                return IsRequestEnough((AttrType)good.GetId(), num);
            case TableType.TABLE_TYPE_EQUIP:
                if (UserDataManager.Instance.mKitBagDataManager.mEquipDataList.ContainsKey(good.GetId()))
                {
                    ownGood = UserDataManager.Instance.mKitBagDataManager.mEquipDataList[good.GetId()];
                }
                break;
            case TableType.TABLE_TYPE_GEM:
                if (UserDataManager.Instance.mKitBagDataManager.mGemDataList.ContainsKey(good.GetId()))
                {
                    ownGood = UserDataManager.Instance.mKitBagDataManager.mGemDataList[good.GetId()];
                }
                break;
            case TableType.TABLE_TYPE_NORMA_ITEM:
                if (UserDataManager.Instance.mKitBagDataManager.mItemDataList.ContainsKey(good.GetId()))
                {
                    ownGood = UserDataManager.Instance.mKitBagDataManager.mItemDataList[good.GetId()];
                }

                break;
            default:
                return true;
        }

        // Goods absent from the bag leave ownGood null and count as zero owned.
        if (ownGood != null)
        {
            ownNum = ownGood.GetNum();
        }
        if (num <= ownNum)
        {
            return true;
        }

        string tips = string.Empty;
        Action action = null;
        // Unit purchases round up as in the attribute overload: a shortage of 5 with tUnitNum 3
        // gives 2 units, offering 6 pieces for 2 times tUnitPrice.
        if (pro.tBuyType == (int)BuyType.UNIT_BUY)
        {
            int goodNeedGold = ((num - ownNum + pro.tUnitNum - 1) / pro.tUnitNum) * pro.tUnitPrice;
            int buyNum = (num - ownNum) / pro.tUnitNum;
            if ((num - ownNum) % pro.tUnitNum > 0) { buyNum++; }
            tips = "{0}不足 ,是否花费 {1} 元宝购买 {2}个{0}？";
            GlobalModule.Instance.ShowTips(string.Format(tips, good.GetName(), goodNeedGold, buyNum * pro.tUnitNum), () =>
            {
                BuyGoodsUseGold(pro, buyNum, goodNeedGold);
            });
        }
        else
        {
            // Per-piece purchases buy exactly the shortage; the shop's price type picks the gold
            // or silver wording and the matching buy routine.
            int buyNum = num - ownNum;
            int goodNeedGold = pro.mShopPro != null ? (num - ownNum) * pro.mShopPro.tPrice : 0;
            if (pro.mShopPro != null && pro.mShopPro.tPriceType == PriceType.PRICE_TYPE_GOLD)
            {
                tips = "{0}不足 ,是否花费 {1} 元宝购买 {2}个{0}？";
                action = () =>
                {
                    BuyGoodsUseGold(pro, buyNum, goodNeedGold);
                };
            }
            else if (pro.mShopPro != null && pro.mShopPro.tPriceType == PriceType.PRICE_TYPE_SLIVER)
            {
                tips = "{0}不足 ,是否花费 {1} 银币购买 {2}个{0}？";
                action = () =>
                {
                    BuyGoodsUseSilver(pro, buyNum, goodNeedGold);
                };
            }
            GlobalModule.Instance.ShowTips(string.Format(tips, good.GetName(), goodNeedGold, num-ownNum), action);
        }
        return false;
    }

    private void BuyGoodsUseGold(QuickBuyPro quickBuyPro, int buyNum, int goodNeedGold)
    {
        // The storage check runs first, and because of short-circuiting, IsGoldEnough and its
        // recharge tip run only when the goods would fit.
        bool value = IsNeedMoreThanStorage(quickBuyPro, buyNum);
        if (false == value && IsGoldEnough(goodNeedGold))
        {
            Singleton<SendPacket>.Instance.SHOP_QUICK_BUY(quickBuyPro.tId, buyNum);
        }
    }

    private void BuyGoodsUseSilver(QuickBuyPro quickBuyPro, int buyNum, int goodNeedGold)
    {
        bool value = IsNeedMoreThanStorage(quickBuyPro, buyNum);
        // Paying silver reuses the attribute check, so a lack of silver can raise a further
        // quick-buy tip for silver itself.
        if (!value && IsRequestEnough(AttrType.ATTR_SILVER, goodNeedGold))//花费银币购买
        {
            Singleton<SendPacket>.Instance.SHOP_QUICK_BUY(quickBuyPro.tId, buyNum);
        }
    }

    /// <summary>
    /// 元宝不足，需要跳转充值
    /// </summary>
    /// <returns></returns>
    public bool IsGoldEnough(int num, Action refresh)
    {
        // Unlike IsRequestEnough, a passing check leaves any earlier stored callback in place.
        bool value = IsGoldEnough(num);
        if (false == value)
        {
            quicklyBuySuccess = refresh;
        }
        return value;
    }

    /// <summary>
    /// 元宝不足，需要跳转充值
    /// </summary>
    /// <returns></returns>
    public bool IsGoldEnough(int num)
    {
        int ownNum = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD);
        if (ownNum >= num)
        {
            return true;
        }
        // Confirming this tip runs GotoVip, which closes every open popup before it opens the VIP
        // panel.
        GlobalModule.Instance.ShowTips("需要元宝 " + num + ",当前元宝 " + ownNum + ",是否去充值？", GotoVip);
        return false;
    }

    private void GotoVip()
    {
        PopViewManager.Instance.CloseAllPop();
        PopViewManager.CreatePopPanel("Lobby/VipPanel");
    }
}
