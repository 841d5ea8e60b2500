/*
 * Holds one elite stage's settings and looks up its seated hero ids in the downloaded
 * gateHeroProData table, either to fetch the main hero's HeroPro or to add up the seated heroes'
 * tHp.
 */
using System.Collections.Generic;
using System.Security;


public class ElitePro
{
    public int tId;
    public string tName;
    public string tDesc;
    public string tMainHeroName;
    public int tChapterId;
    public int tMainHeroSeatId;
    public int[] mSeatHeroList;
    public List<RewardGoodPro> mRewardGoodList = new List<RewardGoodPro>();
    public int tDailyWinNum;
    public int tDailyGoldAtkNum;
    public int tOpenCondition;
    public RuleTypeEnum tRuleType;
    public EliteTypeEnum tType;
    public int tCostMuscle;
    public string tBGUp;
    public string tBGDown;

    public HeroPro GetMainHeroPro()
    {
        // Seat ids start at 1, so tMainHeroSeatId 1 reads index 0; a seat id of 0 or one above the
        // list length throws IndexOutOfRangeException.
        int heroProId = mSeatHeroList[(tMainHeroSeatId - 1)];
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData.ContainsKey(heroProId))
        {
            return Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[heroProId].heroPro;
        }
        else
        {
            Debuger.LogError("Main Hero not found, seatId = " + tMainHeroSeatId + " eliteProId = " + tId + " mainHeroProId = " + heroProId);
            return null;
        }
    }
    public int GetAllHp()
    {
        int hp = 0;
        var gateHeroProData = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData;
        foreach (var heroId in mSeatHeroList)
        {
            // Ids missing from the table add nothing, so an empty list gives 0.
            if (gateHeroProData.ContainsKey(heroId))
            {
                hp += gateHeroProData[heroId].tHp;
            }
        }
        return hp;
    }

}
