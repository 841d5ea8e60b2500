/*
 * Supports promoting a hero to its next color. GetHeroTurnShowData builds the cost screen from the
 * hero's color row: a silver cost and one offer entry per cost line, either a bag item or a set of
 * spare heroes. InitBeforeHeroTurnShowMsg captures the table stats and open skill slots before the
 * promotion. InitAfterHeroTurnShowMsg reads them again from the hero found by
 * mHeroTurnMsg.mHeroId, so the id must be set and the before call made first. The result message
 * then holds attack, health and defense before and after, plus whether a skill slot opened.
 */
using System.Collections.Generic;

public class HeroTurnMsg
{
    //这里保存武将的ID，id用唯一，通过id去heroData里面找
    //否则数据里面保存两份武将的数据
    public int mHeroId;
}

/// <summary>
/// Before values come from InitBeforeHeroTurnShowMsg and after values from
/// InitAfterHeroTurnShowMsg.
/// </summary>
public class HeroTurnSuccessShowMsg
{
    public int mBeforeAtk;
    public int mAfterAtk;
    public int mBeforeHp;
    public int mAfterHp;
    public int mBeforeDefend;
    public int mAfterDefend;

    public bool mIsCanLearnNewSkill;
    private int mBeforeSlotNum;

    public void SetBeforeSlotNum(int beforeSlotNum)
    {
        mBeforeSlotNum = beforeSlotNum;
    }


    public void SetIsCanLearnNewSkill(int nowSlotNum)
    {
        // True only when strictly more slots are open than before, e.g. 1 rising to 2.
        if(nowSlotNum > mBeforeSlotNum)
        {
            mIsCanLearnNewSkill = true;
        }
        else
        {
            mIsCanLearnNewSkill = false;
        }
    }

}

/// <summary>
/// mCostNum is the required amount and mNowNum the amount available; for hero costs mNowNum is the
/// size of mAllOfferList, while mSelectHeroDataList holds the preselected heroes keyed by hero id.
/// </summary>
public class HeroOfferShowData
{
    public int mCostNum;
    public int mNowNum;
    public ICard mCard;//卡牌头像

    //上交的heroList
    public Dictionary<int, HeroData> mSelectHeroDataList;

    //这里要存所有可以报价的heroDataList
    //就是背包中的所有合乎要求的heroData
    public List<HeroData> mAllOfferList;
}

public class HeroTurnShowData
{
    public int mTurnCostSliver;
    public List<HeroOfferShowData> mHeroOfferShowDataList = new List<HeroOfferShowData>();
}

public class HeroTurnDataManager
{
    public HeroTurnMsg mHeroTurnMsg = new HeroTurnMsg();
    public HeroTurnSuccessShowMsg mHeroTurnSuccessShowMsg = new HeroTurnSuccessShowMsg();

    public void InitBeforeHeroTurnShowMsg(HeroData heroData)
    {
        // Values come from the hero's current table row, so this must run before the promotion
        // changes that row.
        mHeroTurnSuccessShowMsg.mBeforeAtk = heroData.heroPro.tAtk;
        mHeroTurnSuccessShowMsg.mBeforeHp = heroData.heroPro.tHp;
        mHeroTurnSuccessShowMsg.mBeforeDefend = heroData.heroPro.tDefend;
        mHeroTurnSuccessShowMsg.SetBeforeSlotNum(heroData.mHeroSkillDataManager.GetOpenSlotNum());
    }

    public void InitAfterHeroTurnShowMsg()
    {
        // Indexing throws if mHeroTurnMsg.mHeroId is not in the hero list, so the id must name the
        // promoted hero beforehand.
        HeroData heroData = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[mHeroTurnMsg.mHeroId];
        mHeroTurnSuccessShowMsg.mAfterAtk = heroData.heroPro.tAtk;
        mHeroTurnSuccessShowMsg.mAfterHp = heroData.heroPro.tHp;
        mHeroTurnSuccessShowMsg.mAfterDefend = heroData.heroPro.tDefend;
        mHeroTurnSuccessShowMsg.SetIsCanLearnNewSkill(heroData.mHeroSkillDataManager.GetOpenSlotNum());
    }

    //根据武将的颜色，获取下一颜色的报价表
    public HeroTurnShowData GetHeroTurnShowData(HeroData heroData)
    {
        Dictionary<HeroColorTypeEnum, HeroColorPro> heroColorProList =
            Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroColorProList;

        if (!heroColorProList.ContainsKey(heroData.heroPro.tColorType) )
        {
            Debuger.LogError("GetHeroTurnShowData heroColorType not found");
            return null;
        }

        //这里要换下颜色
        HeroColorPro heroColorPro = heroColorProList[heroData.heroPro.tColorType];
        // A zero next-row id marks the top color, where no promotion screen is built.
        if(heroData.heroPro.tNextProId == 0)
        {
            return null;
        }

        HeroTurnShowData heroTurnData = new HeroTurnShowData();
        heroTurnData.mTurnCostSliver = heroColorPro.tTurnCostSliver;
        //待换报价除了两种特殊的，这里面可能有道具、灵装、普通武将，要区分还挺麻烦
        Dictionary<int, ItemData> itemDataList = Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList;
        Dictionary<int, ItemPro> itemProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mItemProList;
        Dictionary<int, HeroPro> heroProList = Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList;

        foreach (HeroTurnCost heroTurnCost in heroColorPro.mHeroTurnCostList)
        {
            HeroOfferShowData heroOfferShowData = new HeroOfferShowData();

            heroOfferShowData.mCostNum = heroTurnCost.tTurnCostNum;
            
            // A cost line of any other table type discards the whole screen by returning null, not
            // just that line.
            switch(heroTurnCost.tTurnTableType)
            {
                case TableType.TABLE_TYPE_NORMA_ITEM:
                    {
                        if(itemDataList.ContainsKey(heroTurnCost.tTurnCostId) )
                        {
                            heroOfferShowData.mNowNum = itemDataList[heroTurnCost.tTurnCostId].tNum;
                            heroOfferShowData.mCard = itemDataList[heroTurnCost.tTurnCostId];
                        }
                        else
                        {
                            // Items the player lacks still get a card for display, built from the
                            // item table with a count of 0; the id must exist in the item table.
                            ItemData itemData = new ItemData();
                            itemData.mItemPro = itemProList[heroTurnCost.tTurnCostId];
                            heroOfferShowData.mCard = itemData;
                            heroOfferShowData.mNowNum = 0;                            
                        }
                    }
                    break;
                case TableType.TABLE_TYPE_HERO:
                    {
                        HeroData heroCost = new HeroData();
                        // The displayed card shows the hero's previous-stage row, while the actual
                        // candidates come from GetTurnOffer.
                        heroCost.heroPro = heroProList[heroData.heroPro.tBeforeProId];
                        heroOfferShowData.mCard = heroCost;
                        // Candidates are sorted by ascending level so the lowest-level heroes are
                        // offered first.
                        heroOfferShowData.mAllOfferList
                            = Singleton<UserDataManager>.Instance.heroDataManager.GetTurnOffer(heroData);

                        //用lv来排序
                        heroOfferShowData.mAllOfferList.Sort(SortByLv);

                        int selectNum = 0;
                        heroOfferShowData.mSelectHeroDataList = new Dictionary<int, HeroData>();
                        foreach (HeroData heroCostData in heroOfferShowData.mAllOfferList )
                        {
                            // The count is checked after adding, so the lowest-level heroes fill
                            // the selection up to tTurnCostNum, and at least one is chosen
                            // whenever the list is not empty; a cost of 2 with candidates at
                            // levels 5, 3 and 8 selects levels 3 and 5 and sets mNowNum to 3.
                            heroOfferShowData.mSelectHeroDataList[heroCostData.tHeroId] = heroCostData;
                            ++selectNum;

                            if(selectNum >= heroTurnCost.tTurnCostNum)
                            {
                                break;
                            }
                        }

                        heroOfferShowData.mNowNum = heroOfferShowData.mAllOfferList.Count;                        
                    }
                    break;
                default:
                    Debuger.LogError(" GetHeroTurnShowData table err typetable = " + heroTurnCost.tTurnTableType);
                    return null;
            }
            heroTurnData.mHeroOfferShowDataList.Add(heroOfferShowData);
        }
        return heroTurnData;
    }

    /// <summary>
    /// Equal levels return 0, and List.Sort does not keep their original order.
    /// </summary>
    private int SortByLv(HeroData p1, HeroData p2)
    {
        if (p1.tLv < p2.tLv)
        {
            return -1;
        }
        if (p1.tLv > p2.tLv)
        {
            return 1;
        }
        return 0;
    }
}
