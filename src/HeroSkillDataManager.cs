/*
 * Manages a hero's three skill slots and builds the offer lists used when a skill is replaced or
 * learned. Slots are created up front under keys 1 to 3. InitHeroSkillData then stores the owning
 * hero and reads one skill id per slot from the server stream. mHeroData stays null until that
 * call, and both offer builders read it. Both scan all of the player's heroes, skip the owner and
 * anyone placed in a troop, and filter by color and skill. The static helpers turn table settings
 * and energy costs into a chain rate in thousandths and format it for display.
 */
using System.Collections.Generic;

public class HeroSkillDataManager
{
    public HeroData mHeroData;
    //这个保留程序员seat，表格seat，从一开始
    //以程序仔编码seat为主
    public Dictionary<int, HeroSkillData> mHeroSkillDataList = new Dictionary<int, HeroSkillData>(); 
    
    /// <summary>
    /// Creating all three slots here lets InitHeroSkillData index keys 1 to 3 directly.
    /// </summary>
    public HeroSkillDataManager()
    {
        for (int i = 0; i < 3; i++)
        {
            HeroSkillData skillData = new HeroSkillData();
            int seatId = i + 1;
            mHeroSkillDataList[seatId] = skillData;
            skillData.mSlotSeatId = seatId;
        }
    }


    //获取基础技能概率
    public static string GetRateStr(int skillRate)
    {
        int rate = skillRate;
        // A zero rate yields an empty string, so no chain text is shown.
        if(rate == 0)
        {
            return string.Empty;
        }

        // The rate is in thousandths: 250 becomes 25 percent.
        float floatRate = ((float)rate / 1000) * 100;
        string str = "有" + floatRate + "%概率触发连锁";
        return str;
    }

    public static int GetSkillRate(SkillPro rankerPro,SkillPro beforeRankerPro)
    {
        //这种属性是策划自定义的，直接存在属性里
        int initValue = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.SKILL_CHAIN_RATE_INIT);
        int effectValue = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.SKILL_CHAIN_RATE_GAP);

        // Each point of extra energy over the previous skill lowers the rate by the gap value:
        // with init 500, gap 50 and energies 6 versus 4, the rate is 500 - 2 × 50 = 400, shown as
        // 40 percent; a cheaper skill raises it above init.
        int costEnergy = rankerPro.tCostEnergy - beforeRankerPro.tCostEnergy;
        int rate = initValue - costEnergy * effectValue;

        return rate;
    }

    //获取技能替换时，猎取对应概率卡的数值
    public List<SkillOfferShowData> GetSkillOfferShowData(int slotSeatId)
    {
        HeroColorPro heroColorPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroColorProList[mHeroData.heroPro.tColorType];
        // Slots beyond the number opened by the hero's color are rejected with null, so callers
        // must handle a null list.
        if(slotSeatId > heroColorPro.tOpenSkillNum)
        {
            Debuger.LogError("GetSkillOfferShowData slotSeatId out of rannge, slotSeatId = " + slotSeatId);
            return null;
        }
        //实际计算
        List<SkillOfferShowData> skillOfferShowList = new List<SkillOfferShowData>();

        Dictionary<int, HeroData> heroDataList = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList;
        TroopBattleManager troopDataManager = Singleton<UserDataManager>.Instance.troopDataManager;

        //以技能ID为主键
        Dictionary<int, SkillOfferShowData> skillOfferMsg = new Dictionary<int, SkillOfferShowData>();
        // Only other heroes outside troops and at or above HERO_COLOR_RANK_8 count; they are
        // grouped by skill id, so each skill appears once with mHeroNum counting its carriers, in
        // the dictionary's enumeration order.
        foreach (HeroData heroData in heroDataList.Values)
        {
            if(heroData.tHeroId == mHeroData.tHeroId)
            {
                continue;
            }
            //判断武将是否上阵
            if(troopDataManager.IsHeroInTroop(heroData.tHeroId))
            {
                continue;
            }
            //颜色判断
            if(heroData.heroPro.tColorType < HeroColorTypeEnum.HERO_COLOR_RANK_8)
            {
                continue;
            }
            //技能判断
            if(!skillOfferMsg.ContainsKey(heroData.tSkillId))
            {
                SkillOfferShowData skillOfferShowData = new SkillOfferShowData();
                // The entry records the hero receiving the skill, not the hero offering it.
                skillOfferShowData.mHeroData = mHeroData;
                skillOfferShowData.mSlotSeatId = slotSeatId;

                skillOfferShowData.mHeroNum = 1;
                skillOfferShowData.mSkillPro = heroData.GetSkillPro();
                skillOfferShowData.SetSkillOfferSlotShowData();

                skillOfferMsg[heroData.tSkillId] = skillOfferShowData;
            }
            else
            {
                ++skillOfferMsg[heroData.tSkillId].mHeroNum;
            }
            Debuger.LogError(heroData.heroPro.tName + " " + heroData.heroPro.tColorType);
        }

        foreach(var item in skillOfferMsg.Values)
        {
            skillOfferShowList.Add(item);
        }

        return skillOfferShowList;
    }

    private int SortByColor(HeroData p1, HeroData p2)
    {
        if (p1.heroPro.tColorType < p2.heroPro.tColorType)
        {
            return -1;
        }
        if (p1.heroPro.tColorType > p2.heroPro.tColorType)
        {
            return 1;
        }
        return 0;
    }

    //获取供武将学习的技能报价kit
    public List<HeroData> GetHeroSkillOfferList(SkillPro skillPro)
    {
        List<HeroData> heroOfferList = new List<HeroData>();

        Dictionary<int, HeroData> heroDataList = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList;
        TroopBattleManager troopDataManager = Singleton<UserDataManager>.Instance.troopDataManager;

        //以技能ID为主键
        foreach (HeroData heroData in heroDataList.Values)
        {
            if (heroData.tHeroId == mHeroData.tHeroId)
            {
                continue;
            }
            //判断武将是否上阵
            if (troopDataManager.IsHeroInTroop(heroData.tHeroId))
            {
                continue;
            }
            //颜色判断，用来当报价，颜色要>=选择的武将颜色
            if (heroData.heroPro.tColorType < mHeroData.heroPro.tColorType)
            {
                continue;
            }
            //技能判断
            if(heroData.GetSkillPro().tId != skillPro.tId)
            {
                continue;
            }
            // Only heroes that are not the target, are not in a troop, are at least as high in
            // color and carry the requested skill reach this point.
            heroOfferList.Add(heroData);
        }

        // Ascending color puts the lowest-color candidates first.
        heroOfferList.Sort(SortByColor);

        return heroOfferList;
    }

    public void InitHeroSkillData(System.IO.BinaryReader br, HeroData herodata)
    {
        // The hero is stored before ChangeSkill runs, since this manager is passed into it.
        mHeroData = herodata;
        for (int i = 0; i < 3; i++)
        {
            // The stream holds three Int32 skill ids in slot order 1, 2, 3.
            int skillId = br.ReadInt32();
            int seatId = i + 1;
            HeroSkillData hSData = mHeroSkillDataList[seatId];
            hSData.ChangeSkill(skillId, herodata, this);
        }
    }

    public int GetOpenSlotNum()
    {
        int slotNum = 0;
        // Counts the slots whose IsOpen reports true, so the result ranges from 0 to 3.
        foreach (HeroSkillData hSData in mHeroSkillDataList.Values)
        {
            if (hSData.IsOpen())
            {
                ++slotNum;
            }
        }
        return slotNum;
    }
}
