/*
 * Fills an information pop-up for one building. InitInfo resets the shared widgets and sets the
 * name, sprite and description, then SettingEveryBuilding picks a setter by building type, and
 * that setter fills up to three progress bars and labels. The setters reuse the max, current and
 * next fields as scratch values, each computed just before the bar Init call that reads it. The
 * field, mine and ranker setters start a one-second Product coroutine that calls the setter again,
 * while the main city runs its own self-rescheduling countdown for the tax cooldown. The static
 * helpers turn a level into capacities and rates from downloaded tuning values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuildingInfoPop : MonoBehaviour
{
    public GameObject closeBtn;
    public GameObject destroyBuilding;
    public GameObject destroyBuildingBtn;
    public UILabel infoLabel;
    public UILabel mainBuildInfoLabel;
    public UILabel nameLabel;
    public ProcessBarInit[] processBars;
    public UISprite buildingSprite;
    public UISprite clockSprite;
    public UILabel wineInfoLabel;
    private Building building;
    /// <summary>
    /// Highest reachable building level, used as the full-scale value for bars that compare this
    /// building's level with the top level.
    /// </summary>
    private int buildingMaxLevel;
    /// <summary>
    /// Scratch values reused by each setter for the bar it is filling at that moment; they carry no
    /// meaning from one bar to the next.
    /// </summary>
    private int current;
    private int max;
    private int next;

    private void Start()
    {
        UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.Close);
    }

    public void InitInfo(Building building)
    {
        // Every building type starts with the third bar, the first bar's clock and the demolition
        // area hidden; only the field and mine setters turn demolition back on.
        this.processBars[2].gameObject.SetActive(false);
        this.processBars[0].clockSprite.gameObject.SetActive(false);
        this.destroyBuilding.SetActive(false);
        this.building = building;
        this.nameLabel.text = building.buildingPro.tName + "   (等级 " + building.floorData.tLv + ")";
        this.buildingSprite.spriteName = GameSceneManager.GetBuildingSpriteName((int) building.buildingPro.tId);
        this.buildingSprite.MakePixelPerfect();
        this.infoLabel.text = building.buildingPro.tDesc;
        this.SettingEveryBuilding();
    }

    private void SettingEveryBuilding()
    {
        this.wineInfoLabel.gameObject.SetActive(false);
        this.mainBuildInfoLabel.gameObject.SetActive(false);
        // Read before the dispatch because several setters use it as a bar maximum.
        this.buildingMaxLevel = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserMaxLv;
        // Types without a case leave the widgets as InitInfo left them.
        switch (this.building.buildingPro.tId)
        {
            case BuildProIdEnum.BUILD_PRO_MAIN_CITY:
                this.SetMainCity();
                return;

            case BuildProIdEnum.BUILD_PRO_GOLD_HOUSE:
                this.SetGoldHouse();
                return;

            case BuildProIdEnum.BUILD_PRO_HERO_HOUSE:
                this.SetHeroHouse();
                return;

            case BuildProIdEnum.BUILD_PRO_FORAGE_HOUSE:
                this.SetForageHouse();
                return;

            case BuildProIdEnum.BUILD_PRO_KITBAG:
                this.SetKitBag();
                return;

            case BuildProIdEnum.BUILD_PRO_TROOP_HOUSE:
                this.SetTroop();
                return;

            case BuildProIdEnum.BUILD_PRO_WINE_BAR:
                this.SetWineBar();
                return;

            case BuildProIdEnum.BUILD_PRO_RICE_FIELD:
                if (this.building.buildingPro != null)
                {
                    this.SetRiceField();
                }
                return;

            case BuildProIdEnum.BUILD_PRO_MINE_FIELD:
                if (this.building.buildingPro != null)
                {
                    this.SetGoldMine();
                }
                return;

            case BuildProIdEnum.BUILD_PRO_RANKER:
                this.SetRanker();
                return;
        }
    }

    private void SetMainCity()
    {
        this.mainBuildInfoLabel.gameObject.SetActive(true);
        this.buildingSprite.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        // Collections left are the daily limit minus the count already used; e.g. a limit of 5
        // with tNum 3 leaves 2.
        int tValue = Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_BUILD_MAIN_CITT_GAIN_MAX].tValue;
        int num2 = tValue - this.building.floorData.tNum;
        // Clamped at 0 so that a cooldown which has already ended shows as zero rather than a
        // negative time.
        int fitureSyn = TimeManager.GetFitureSyn(this.building.floorData.tGainCd);
        if (fitureSyn < 0)
        {
           fitureSyn = 0;
        }
        if (num2 > 0)
        {
            this.mainBuildInfoLabel.text = string.Concat( new object[] { "今日还可领取税收", num2, "次 征收CD: ", TimeManager.GetTimeString(fitureSyn, "HH:mm:ss"), "\n其他建筑等级上限：", this.building.floorData.tLv, "级" });
            // The countdown starts only when collections remain and the cooldown is still running.
            if (fitureSyn > 0)
            {
                base.StartCoroutine(this.MainCityCDCountDown());
            }
        }
        else
        {
            // With no collections left, the cooldown is left out of the text.
            this.mainBuildInfoLabel.text = "今日还可领取税收" + num2 + "次 \n其他建筑等级上限：" + this.building.floorData.tLv + "级";
        }
        // Both bars compare the yield per collection at this level with the yield at the top
        // level.
        this.max = GetMainCityMineGoldHouseproceeds(this.buildingMaxLevel);
        this.current = GetMainCityMineGoldHouseproceeds(this.building.floorData.tLv);
        this.next = 0;
        string info = "每次可收取银两：" + this.current;
        this.processBars[0].Init(this.max, 0, this.current, "biaozi001", info);
        this.max = GetMainCityForageproceeds(this.buildingMaxLevel);
        this.current = GetMainCityForageproceeds(this.building.floorData.tLv);
        info = "每次可收取战功：" + this.current;
        this.processBars[1].Init(this.max, this.next, this.current, "biaozi03", info);
        this.clockSprite.gameObject.SetActive(false);
    }

    private void SetGoldHouse()
    {
        this.buildingSprite.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        // Capacity depends on level while the stock is the player's current silver, so the bar
        // shows how full the store is.
        this.max = GetGoldHouseVolume(this.building.floorData.tLv);
        this.current = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER);
        this.next = 0;
        this.processBars[0].Init(this.max, this.next, this.current, "biaozi001", "当前库存" + this.current + "/" + this.max);
        this.processBars[1].gameObject.SetActive(false);
    }

    private void SetForageHouse()
    {
        // GetForageHouseVolume returns int.MaxValue whatever the level.
        this.max = GetForageHouseVolume(this.building.floorData.tLv);
        this.current = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT);
        this.next = 0;
        this.processBars[0].Init(this.max, this.next, this.current, "biaozi03", "当前库存" + this.current + "/" + this.max);
        this.processBars[1].gameObject.SetActive(false);
    }

    private void SetWineBar()
    {
        this.wineInfoLabel.gameObject.SetActive(true);
        // The drop-rate table is indexed directly by building level.
        WineLevelInfoPro pro = Singleton<UserDataManager>.Instance.downLoadDataManager.mWineLevelInfoPro[this.building.floorData.tLv];
        // Each rate is multiplied by 0.1 to print it as a percentage, so a stored 125 shows as
        // 12.5%.
        this.wineInfoLabel.text = string.Concat( new object[] { "灰色品质几率：", pro.tGrayRate * 0.1f, "%   [00FF00]绿色品质几率：", pro.tGreenRate * 0.1f, "%\n[0099FF]蓝色品质几率：", pro.tBlueRate * 0.1f, "%   [9900FF]紫色品质几率：", pro.tPurpleRate * 0.1f, "%\n[ff6600]金色品质几率：", pro.tGoldRate * 0.1f, "%" });
        this.processBars[0].gameObject.SetActive(false);
        this.processBars[1].gameObject.SetActive(false);
        this.processBars[1].clockSprite.gameObject.SetActive(false);
        this.max = this.building.buildingPro.mProductLimit(this.buildingMaxLevel);
        this.current = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT);
        this.processBars[1].Init(this.max, this.next, this.current, "zhangong", "战功最大容量：" + this.current + "/" + this.max);
        // Output per second times 3600, truncated to a whole figure per hour.
        this.max = (int)((this.building.buildingPro.mProductNum(this.buildingMaxLevel) * 60f) * 60f);
        this.current = (int)((this.building.buildingPro.mProductNum(this.building.floorData.tLv) * 60f) * 60f);
        this.next = 0;
        this.processBars[2].gameObject.SetActive(false);
        this.processBars[2].Init(this.max, this.next, this.current, "zhangong", "生产速度：每小时 " + this.current);
        this.processBars[2].clockSprite.gameObject.SetActive(false);
    }

    private void SetRiceField()
    {
        string textureName = "biaozi03";
        this.max = GetRiceFieldVolume(this.building.floorData.tLv);
        float riceFieldProceeds = GetRiceFieldProceeds(this.building.floorData.tLv);
        int tGainCd = this.building.floorData.tGainCd;
        // Elapsed seconds between the current epoch time and tGainCd.
        int num3 = TimeManager.GetEpochSyn() - tGainCd;
        // Stored output is the rate times the elapsed seconds, rounded, plus the amount already
        // held in tNum; e.g. 0.5 per second over 100 s with tNum 10 gives 60.
        this.current = Mathf.RoundToInt(riceFieldProceeds * num3) + this.building.floorData.tNum;
        // At the cap, StopAllCoroutines ends the refresh loop and the value is clamped. Below the
        // cap, Product calls a setter again after one second, which recomputes from the clock and
        // starts the next wait.
        if (this.current > this.max)
        {
            base.StopAllCoroutines();
            this.current = this.max;
        }
        else
        {
            base.StartCoroutine(this.Product());
        }
        this.next = 0;
        this.processBars[0].Init(this.max, 0, this.current, textureName, "最大容量:" + this.current + "/" + this.max);
        // The second bar compares the hourly rate at this level with the top level's; e.g. a rate
        // of 1.0 per second shows 3600.
        this.max = (int)((GetRiceFieldProceeds(this.buildingMaxLevel) * 60f) * 60f);
        this.current = (int)((GetRiceFieldProceeds(this.building.floorData.tLv) * 60f) * 60f);
        this.next = 0;
        this.processBars[1].Init(this.max, this.next, this.current, textureName, "生产速度：每小时 " + this.current);
        this.destroyBuilding.SetActive(true);
        // Assigning onClick replaces the earlier handler, so repeated refreshes do not stack
        // demolition handlers.
        UIEventListener.Get(this.destroyBuildingBtn).onClick = new UIEventListener.VoidDelegate(this.RemoveBuilding);
    }

    private void SetGoldMine()
    {
        string textureName = "biaozi001";
        // Same calculation and cap handling as SetRiceField, using the mine's rate and capacity
        // formulas.
        this.max = GetGoldMineVolume(this.building.floorData.tLv);
        float goldMineProceeds = GetGoldMineProceeds(this.building.floorData.tLv);
        int tGainCd = this.building.floorData.tGainCd;
        int num3 = TimeManager.GetEpochSyn() - tGainCd;
        this.current = Mathf.RoundToInt(goldMineProceeds * num3) + this.building.floorData.tNum;
        if (this.current > this.max)
        {
            base.StopAllCoroutines();
            this.current = this.max;
        }
        else
        {
            base.StartCoroutine(this.Product());
        }
        this.next = 0;
        this.processBars[0].Init(this.max, this.next, this.current, textureName, "最大容量:" + this.current + "/" + this.max);
        this.max = (int)((GetGoldMineProceeds(this.buildingMaxLevel) * 60f) * 60f);
        this.current = (int)((GetGoldMineProceeds(this.building.floorData.tLv) * 60f) * 60f);
        this.next = 0;
        this.processBars[1].Init(this.max, this.next, this.current, textureName, "生产速度：每小时 " + this.current);
        this.destroyBuilding.SetActive(true);
        UIEventListener.Get(this.destroyBuildingBtn).onClick = new UIEventListener.VoidDelegate(this.RemoveBuilding);
    }

    private void SetRanker()
    {
        // Skill points equal the level, so this hidden bar holds the level against the top level.
        int maxValue = GetRankerSkillPoint(this.buildingMaxLevel);
        int currentValue = GetRankerSkillPoint(this.building.floorData.tLv);
        int nextValue = 0;
        this.processBars[0].gameObject.SetActive(false);
        this.processBars[0].Init(maxValue, nextValue, currentValue, "jinengdian", "已获得属性点:" + currentValue);
        // Stored output is capped by mProductLimit at the current level, and Product is started
        // below the cap as in the field setters, although all three bars stay hidden.
        maxValue = this.building.buildingPro.mProductLimit(this.building.floorData.tLv);
        float num = this.building.buildingPro.mProductNum(this.building.floorData.tLv);
        int tGainCd = this.building.floorData.tGainCd;
        int num3 = TimeManager.GetEpochSyn() - tGainCd;
        currentValue = Mathf.RoundToInt(num * num3) + this.building.floorData.tNum;
        if (currentValue > maxValue)
        {
            base.StopAllCoroutines();
            currentValue = maxValue;
        }
        else
        {
            base.StartCoroutine(this.Product());
        }
        this.processBars[1].gameObject.SetActive(false);
        this.processBars[1].clockSprite.gameObject.SetActive(false);
        this.processBars[1].Init(maxValue, nextValue, currentValue, "zhangong", "战功最大容量：" + currentValue + "/" + maxValue);
        maxValue = (int)((this.building.buildingPro.mProductNum(this.buildingMaxLevel) * 60f) * 60f);
        currentValue = (int)((this.building.buildingPro.mProductNum(this.building.floorData.tLv) * 60f) * 60f);
        nextValue = 0;
        this.processBars[2].gameObject.SetActive(false);
        this.processBars[2].Init(maxValue, nextValue, currentValue, "zhangong", "生产速度：每小时 " + currentValue);
        this.processBars[2].clockSprite.gameObject.SetActive(false);
    }

    private void SetTroop()
    {
        int level = this.building.floorData.tLv;
        // Both values come from the same level, so the upgrade segment and the current segment
        // coincide.
        int num2 = this.building.floorData.tLv;
        // 5 is the highest value GetTroopSeatCount returns, so a full bar means the top bracket.
        int forwardMax = 5;
        int troopSeatCount = GetTroopSeatCount(level);
        int backCurrent = GetTroopSeatCount(num2);
        this.processBars[0].Init(forwardMax, backCurrent, troopSeatCount,string.Empty, "入阵人数：" + troopSeatCount);
        this.processBars[1].gameObject.SetActive(false);
    }

    private void SetHeroHouse()
    {
        int tValue = GetHeroHouseVolume(this.building.floorData.tLv);
        // The value shown is the level plus 5, drawn against the volume formula for this level.
        int tLv = this.building.floorData.tLv + 5;
        int next = 0;
        this.processBars[0].Init(tValue, next, tLv, "wujiang", "已开启武将位上限：" + tLv);
        this.processBars[1].gameObject.SetActive(false);
    }

    private void SetKitBag()
    {
        int tValue = GetKitBagVolume(this.building.floorData.tLv);
        // The first bar compares opened bag slots with the capacity for this level.
        int tLv = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetNowKitBagNum();
        int next = 0;
        this.processBars[0].Init(tValue, next, tLv, "beibao001", "已开启背包上限：" + tLv + "/" + tValue);
        this.processBars[1].gameObject.SetActive(true);
        tLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT);
        tValue = GetForageHouseVolume(this.building.floorData.tLv);
        this.processBars[1].Init(tValue, 0, tLv, "zhangong", "战功最大储量：" + tLv + "/" + tValue);
        this.clockSprite.gameObject.SetActive(false);
    }

    /// <summary>
    /// Brackets by level: below 10 gives 2, 10 to 24 gives 3, 25 to 54 gives 4, and 55 or more
    /// gives 5; e.g. level 30 returns 4.
    /// </summary>
    private int GetTroopSeatCount(int level)
    {
        if (level < 10)
        {
            return 2;
        }
        if ((level >= 10) && (level < 0x19))
        {
            return 3;
        }
        if ((level >= 0x19) && (level < 0x37))
        {
            return 4;
        }
        return 5;
    }

    private void Close(GameObject sender)
    {
        PopViewManager.ClosePopPanel(base.gameObject);
    }

    /// <summary>
    /// The static initializer captures the dictionary once, when the class's statics are first
    /// initialized, and every helper below reads it. A dictionary assigned to downLoadDataManager
    /// later would not be seen here.
    /// </summary>
    public static Dictionary<IntProEnum, IntPro> mIntProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList;

    /// <summary>
    /// Quadratic in level: level squared times the coefficient plus the starting value, all in int;
    /// e.g. level 3, coefficient 10 and start 100 give 190.
    /// </summary>
    public static int GetMainCityForageproceeds(int level)
    {
        int tValue = mIntProList[IntProEnum.INT_BUILD_MAIN_CITY_GAIN_FORAGE_ARGS].tValue;
        int num2 = mIntProList[IntProEnum.INT_BUILD_MAIN_CITY_GAIN_FORAGE_INIT].tValue;
        return (level * level * tValue + num2);
    }

    /// <summary>
    /// Reads the same coefficient entry as the forage formula and differs only in its starting
    /// constant.
    /// </summary>
    public static int GetMainCityMineGoldHouseproceeds(int level)
    {
        int tValue = mIntProList[IntProEnum.INT_BUILD_MAIN_CITY_GAIN_FORAGE_ARGS].tValue;
        int num2 = mIntProList[IntProEnum.INT_BUILD_MAIN_CITY_GAIN_SLIVER_INIT].tValue;
        return (level * level * tValue + num2);
    }

    public static int GetGoldHouseVolume(int level)
    {
        int tValue = mIntProList[IntProEnum.MINE_FORAGE_HOUSE_MAX_ARGS].tValue;
        int num2 = mIntProList[IntProEnum.MINE_FORAGE_HOUSE_MAX_INIT].tValue;
        return (((level * level) * tValue) + num2);
    }

    /// <summary>
    /// This overload, and both GetForageHouseVolume overloads, return int.MaxValue with no level
    /// input.
    /// </summary>
    public static int GetGoldHouseVolume()//最大金库容量
    {
        return int.MaxValue;
    }

    public static int GetForageHouseVolume(int level)
    {
        return int.MaxValue;
    }

    public static int GetForageHouseVolume()
    {
        return int.MaxValue;
    }

    /// <summary>
    /// Rate per second is (level × coefficient + start) divided by the gap as a float; e.g. level
    /// 2, coefficient 3, start 4 and gap 10 give 1.0. Because the division is floating point, a gap
    /// of 0 yields infinity instead of throwing.
    /// </summary>
    public static float GetRiceFieldProceeds(int level)
    {
        int tValue = mIntProList[IntProEnum.FIELD_PRODUCT_ARGS].tValue;
        int num2 = mIntProList[IntProEnum.FIELD_PRODUCT_INIT].tValue;
        int num3 = mIntProList[IntProEnum.FIELD_PRODUCT_GAP].tValue;
        return ((float)((level * tValue) + num2) / ((float)num3));
    }

    /// <summary>
    /// Capacity is linear in level, then multiplied by a second factor; e.g. level 2, coefficient
    /// 3, start 4 and factor 100 give 1000.
    /// </summary>
    public static int GetRiceFieldVolume(int level)
    {
        int tValue = mIntProList[IntProEnum.FIELD_MAX_ARGS].tValue;
        int num2 = mIntProList[IntProEnum.FIELD_MAX_INIT].tValue;
        int num3 = mIntProList[IntProEnum.FIELD_MAX_ARGS2].tValue;
        return ((level * tValue) + num2) * num3;
    }

    /// <summary>
    /// Mine counterpart of GetRiceFieldProceeds, reading the mine entries.
    /// </summary>
    public static float GetGoldMineProceeds(int level)
    {
        int tValue = mIntProList[IntProEnum.MINE_PRODUCT_ARGS].tValue;
        int num2 = mIntProList[IntProEnum.MINE_PRODUCT_INIT].tValue;
        int num3 = mIntProList[IntProEnum.MINE_PRODUCT_GAP].tValue;
        return ((float)((level * tValue) + num2) / ((float)num3));
    }

    public static int GetGoldMineVolume(int level)
    {
        int tValue = mIntProList[IntProEnum.MINE_MAX_ARGS].tValue;
        int num2 = mIntProList[IntProEnum.MINE_MAX_INIT].tValue;
        int num3 = mIntProList[IntProEnum.MINE_MAX_ARGS2].tValue;
        return ((level * tValue) + num2) * num3;
    }

    public static int GetRankerSkillPoint(int level)
    {
        return level;
    }

    /// <summary>
    /// Linear from level 1: level 1 gets the start value and each further level adds the step; e.g.
    /// start 5, step 2 and level 4 give 11.
    /// </summary>
    public static int GetHeroHouseVolume(int level)
    {
        int tValue = mIntProList[IntProEnum.INT_HERO_MAX_INIT].tValue;
        int num2 = mIntProList[IntProEnum.INT_HERO_MAX_ARGS].tValue;
        return (((level - 1) * num2) + tValue);
    }

    /// <summary>
    /// Same linear form as GetHeroHouseVolume, using the bag entries.
    /// </summary>
    public static int GetKitBagVolume(int level)
    {
        int tValue = mIntProList[IntProEnum.KIT_BAG_INIT_OPEN_NUM].tValue;
        int num2 = mIntProList[IntProEnum.KIT_BAG_MAX_ARGS].tValue;
        return (((level - 1) * num2) + tValue);
    }

    /// <summary>
    /// Waits one second, then runs the setter matching tBuildProId; that setter starts this
    /// coroutine again while below the cap. Other ids end after the wait with nothing refreshed.
    /// </summary>
    private IEnumerator Product()
    {
        yield return new WaitForSeconds(1f);
        if (this.building.floorData.tBuildProId == 0xc9)
        {
            this.SetGoldMine();
        }
        else if (this.building.floorData.tBuildProId == 0xca)
        {
            this.SetRiceField();
        }
        else if (this.building.floorData.tBuildProId == 0x66)
        {
        }
        yield break;
    }

    /// <summary>
    /// Re-reads the remaining count and the cooldown every second, and starts a fresh copy of
    /// itself while the time is above zero, so the label ticks down and then stops.
    /// </summary>
    private IEnumerator MainCityCDCountDown()
    {
        yield return new WaitForSeconds(1);
        int totalCount = Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_BUILD_MAIN_CITT_GAIN_MAX].tValue;
        int remainCount = totalCount - building.floorData.tNum;
        int time = TimeManager.GetFitureSyn(building.floorData.tGainCd);
        this.mainBuildInfoLabel.text = "今日还可领取税收" + remainCount + "次 征收CD: " + TimeManager.GetTimeString(time, "HH:mm:ss") + "\n其他建筑等级上限：" + building.floorData.tLv + "级";
        if (time > 0)
        {
            StartCoroutine(MainCityCDCountDown());
        }
        yield break;
    }

    private void RemoveBuilding(GameObject sender)
    {
        // The confirmation pop receives this building before the info pop closes; Init runs before
        // the new pop's Start.
        GameObject go = PopViewManager.CreatePopPanel("Lobby/RemoveBuildingPop");
        EnsureRemoveBuilding component = go.GetComponent<EnsureRemoveBuilding>();
        component.Init(this.building);
        this.Close(sender);
    }
}
