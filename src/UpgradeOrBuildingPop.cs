/*
 * Fills in and runs a confirmation popup for building, upgrading or removing a building. One of
 * InitBuilding, InitUpgrade or InitRemove must be called first. Each sets infoType, currentLevel
 * and the building, writes that mode's labels, then calls Init. Init shows the name and sprite
 * and, through SettingEveryBuilding, calls a setter for the building type that loads current, next
 * and capped values into processBars. When the button is pressed, Operation sends the packet for
 * infoType. Upgrades first need a free build queue and enough silver; when every queue is busy, a
 * gold speed-up is offered instead.
 */
using UnityEngine;
using System.Collections;

public class UpgradeOrBuildingPop : MonoBehaviour
{
    /// <summary>
    /// Chosen by the Init* entry point; Operation switches on it to decide which packet to send.
    /// </summary>
    public enum InfoPopType
    {
        Building,   // 建造
        Upgrade,    // 升级
        Remove      // 移除
    };

    public UILabel titleLabel;          // 标题
    public UISprite buildingSprite;     // 建筑图片
    public UISprite moneyTypeSprite;    // 包括所需的货币
    public UILabel nameLabel;           // 名称
    public UILabel moneyLabel;          // 银币
    public UILabel needTimeLabel;       // 所需时间
    public UILabel currentLevelLabel;   // 当前等级
    public UILabel nextLevelLabel;      // 下一等级
    public UILabel getExpLabel;         // 升级所获得经验

    public GameObject upgradeBtn; 
    public GameObject closeBtn;
    public GameObject background;

    public UILabel otherNextLevelLabel; // 主建筑的其他建筑的下一等级
    public ProcessBarInit[] processBars;// 进度条
    public ProcessBarInit[] wineBars;   // 酒馆进度条
    public UILabel wineInfoLabel;       // 酒馆品质产生几率

    public UILabel mainBuildInfoLabel;  // 主建筑的信息UILabel

    /// <summary>
    /// Only the Building mode uses this id in Operation; all three modes use building.floorID.
    /// </summary>
    private BuildProIdEnum buildProId;  // 当前打开UpgradeOrBuildingPop窗口建筑的floorID
    private Building building;          // 记录当前的建筑
    private InfoPopType infoType;
    /// <summary>
    /// Every Init* method, Init and SettingEveryBuilding overwrite this with mUserMaxLv, so the 90
    /// applies only before the first initialisation.
    /// </summary>
    public int buildingMaxLevel = 90;   // 默认建筑最大等级90

    /// <summary>
    /// 0 in Building mode, and the floor's tLv when upgrading or removing. Each setter reads it as
    /// the "current" level.
    /// </summary>
    private int currentLevel;           // 当前等级
    /// <summary>
    /// max, current and next are scratch values that each setter overwrites before passing them to
    /// a progress bar.
    /// </summary>
    private int max;
    private int current;
    private int next;

    // Use this for initialization
    void Start()
    {
        
        // Clicking the background closes the popup in the same way as the close button.
        UIEventListener.Get(upgradeBtn).onClick = Operation;
        UIEventListener.Get(closeBtn).onClick = Close;
        UIEventListener.Get(background).onClick = Close;
        
    }

    /// <summary>
    /// 统一使用的初始化处理
    /// </summary>
    /// <param name="buildingPro"></param>
    private void Init(BuildPro buildingPro)
    {
        // Every setter starts from this state: bar 0's clock hidden and bar 2 inactive. The code
        // needs at least three entries in processBars.
        processBars[0].clockSprite.gameObject.SetActive(false);
        processBars[2].gameObject.SetActive(false);
        

        buildingMaxLevel = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserMaxLv;
        buildProId    = buildingPro.tId;
        nameLabel.text = buildingPro.tName;
        // MakePixelPerfect resets the sprite to its native size; several setters then scale it
        // down to 0.8.
        buildingSprite.spriteName = GameSceneManager.GetBuildingSpriteName((int)buildingPro.tId);
        buildingSprite.MakePixelPerfect();

        // Setters read currentLevel and buildingMaxLevel, so both must be set before this call.
        SettingEveryBuilding( buildingPro);
    }

    /// <summary>
    /// 建造建筑时的初始化
    /// </summary>
    public void InitBuilding(BuildProIdEnum buildingId, Building building)
    {
        buildingMaxLevel = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserMaxLv;
        infoType     = InfoPopType.Building;
        currentLevel = 0;
        buildProId   = buildingId;
        this.building = building;

        // A new building shows the type's base values: build time is tCdArgs and cost is
        // tLvUpArgs, with no level scaling.
        BuildPro buildingPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mBuildProList[buildProId];
        titleLabel.text        = "您确定要建造该建筑吗？";
        currentLevelLabel.text = "等级0";
        nextLevelLabel.text    = "等级1";

        int cdTime = buildingPro.tCdArgs;
        needTimeLabel.text = "建造所需时间：\n" + TimeManager.GetTimeString(cdTime, "HH:mm:ss");
        moneyLabel.text    = buildingPro.tLvUpArgs.ToString();
        // The experience row is hidden here; only InitUpgrade writes getExpLabel.
        getExpLabel.transform.parent.gameObject.SetActive(false);

        // The building parameter is kept so that Operation can send its floorID.
        Init(buildingPro);
    }

    /// <summary>
    /// 升级建筑时的初始化
    /// </summary>
    public void InitUpgrade(Building building)
    {
        buildingMaxLevel = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserMaxLv;
        currentLevel  = building.floorData.tLv;
        this.building = building;
        infoType      = InfoPopType.Upgrade;

        // The experience shown comes from mLvUpExp at the current level.
        getExpLabel.text       = ": +" + building.buildingPro.mLvUpExp(building.floorData.tLv);
        currentLevelLabel.text = "等级" + currentLevel;
        // Clamping keeps the label within the cap: at level 90 with a cap of 90 it shows 90 rather
        // than 91.
        nextLevelLabel.text    = "等级" + Mathf.Clamp(currentLevel + 1, 0, buildingMaxLevel);

        // Time grows with the square of the level. At level 3 with tCdArgs 60, the time is 3 × 3 ×
        // 60 = 540 before formatting.
        int upgradeTime = building.floorData.tLv * building.floorData.tLv * building.buildingPro.tCdArgs;
        // Only exact equality with the cap switches to the "max level" texts and disables the
        // button.
        if (buildingMaxLevel == currentLevel)
        {
            needTimeLabel.text = "升级所需时间：\n00:00:00";
            titleLabel.text    = "您已升至最大级无法继续升级";
            moneyLabel.text    = "最大级";
            upgradeBtn.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            needTimeLabel.text = "升级所需时间：\n" + TimeManager.GetTimeString(upgradeTime, "HH:mm:ss");
            titleLabel.text    = "您确定要升级该建筑吗？";
            // Cost uses the same squared shape: level 3 with tLvUpArgs 100 gives 900. Operation
            // recomputes the same amount for its silver check.
            moneyLabel.text    = (building.buildingPro.tLvUpArgs * building.floorData.tLv * building.floorData.tLv).ToString();
        }

        Init(building.buildingPro);
    }

    /// <summary>
    /// 移除建筑时的初始化
    /// </summary>
    public void InitRemove(Building building)
    {
        buildingMaxLevel = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserMaxLv;
        this.building = building;
        infoType      = InfoPopType.Remove;
        currentLevel  = building.floorData.tLv;

        // Remove mode shows no time or currency icon. The action button is forced visible.
        needTimeLabel.gameObject.SetActive(false);
        titleLabel.text = "确定要移除" + building.buildingPro.tName + "吗？";
        moneyLabel.text = "移除";
        upgradeBtn.SetActive(true);
        moneyTypeSprite.gameObject.SetActive(false);

        Init(building.buildingPro);
    }

    /// <summary>
    /// 除了主建筑以外的建筑对等级的取值将达不到原本的最大等级，最多只能用主建筑的等级去算（主建筑的等级作为所有建筑的等级上限）
    /// </summary>
    private void SettingEveryBuilding(BuildPro buildingPro)
    {
        // Hides the wine rows and the main-building row; only the setters that need them turn them
        // back on.
        wineBars[0].gameObject.transform.parent.gameObject.SetActive(false);
        wineInfoLabel.gameObject.SetActive(false);
        mainBuildInfoLabel.gameObject.transform.parent.gameObject.SetActive(false);

        buildingMaxLevel = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserMaxLv;
        // The troop house has no setter, so its bars keep the state set in Init.
        switch (buildingPro.tId)
        {
            // 主建筑
            case BuildProIdEnum.BUILD_PRO_MAIN_CITY:
                SetMainCity();
                break;

            // 库房
            case BuildProIdEnum.BUILD_PRO_GOLD_HOUSE:
                SetGoldHouse();
                break;

            // 驿站
            case BuildProIdEnum.BUILD_PRO_HERO_HOUSE:
                SetHeroHouse();
                break;

            // 军需粮仓
            case BuildProIdEnum.BUILD_PRO_FORAGE_HOUSE:
                SetForageHouse();
                break;

            // 背包
            case BuildProIdEnum.BUILD_PRO_KITBAG:
                SetKitBag();
                break;

            // 兵营
            case BuildProIdEnum.BUILD_PRO_TROOP_HOUSE:
                // 兵营的信息在服务器没有处理，可以认为为空
                break;

            // 酒馆
            case BuildProIdEnum.BUILD_PRO_WINE_BAR:
                SetWineBar();
                break;

            // 稻谷田
            case BuildProIdEnum.BUILD_PRO_RICE_FIELD:
                SetRiceField();
                break;

            // 矿山
            case BuildProIdEnum.BUILD_PRO_MINE_FIELD:
                SetGoldMineField();
                break;

            // 技能点
            case BuildProIdEnum.BUILD_PRO_RANKER:

                SetRanker();
                break;
        }
    }

    /// <summary>
    /// 主建筑特殊比较多
    /// </summary>
    private void SetMainCity()
    {
        mainBuildInfoLabel.gameObject.transform.parent.gameObject.SetActive(true);
        buildingSprite.transform.localScale = new Vector3(0.8f, 0.8f, 1);

        // The cap for other buildings shown here is simply the main city's current level.
        mainBuildInfoLabel.text = "其他建筑等级上限：" + currentLevel;

        otherNextLevelLabel.text = Mathf.Clamp(currentLevel + 1, 0, buildingMaxLevel) + "级";

        // 每次可收纳银两
        max     = BuildingInfoPop.GetMainCityMineGoldHouseproceeds(buildingMaxLevel);
        current = BuildingInfoPop.GetMainCityMineGoldHouseproceeds(currentLevel);
        next    = BuildingInfoPop.GetMainCityMineGoldHouseproceeds(Mathf.Clamp(currentLevel + 1, 0, buildingMaxLevel));
        string tempString = "每次可收取银两：";
        // InitUpgrade takes its values in the order max, next, current, not current then next.
        processBars[0].InitUpgrade(max, next, current, "biaozi001", tempString);

        // 每次可收纳粮草
        tempString = "每次可收取粮草：";
        max     = BuildingInfoPop.GetMainCityForageproceeds(buildingMaxLevel);
        current = BuildingInfoPop.GetMainCityForageproceeds(currentLevel);
        next    = BuildingInfoPop.GetMainCityForageproceeds(Mathf.Clamp(currentLevel + 1, 0, buildingMaxLevel));
        processBars[1].InitUpgrade(max, next, current, "biaozi002", tempString);
        // Bar 1's clock is hidden here; Init already hid bar 0's clock.
        processBars[1].clockSprite.gameObject.SetActive(false);
    }


    private void SetGoldHouse()
    {
        buildingSprite.transform.localScale = new Vector3(0.8f, 0.8f, 1);

        max     = BuildingInfoPop.GetGoldHouseVolume(buildingMaxLevel);
        current = BuildingInfoPop.GetGoldHouseVolume(currentLevel);
        next    = BuildingInfoPop.GetGoldHouseVolume(Mathf.Clamp(currentLevel + 1, 0, buildingMaxLevel));
        // Only one stat applies to this building, so the second bar is hidden.
        processBars[0].InitUpgrade(max, next, current, "biaozi001", "最大容量:");
        processBars[1].gameObject.SetActive(false);
    }

    private void SetForageHouse()
    {
        buildingSprite.transform.localScale = new Vector3(0.8f, 0.8f, 1);

        max     = BuildingInfoPop.GetForageHouseVolume(buildingMaxLevel);
        current = BuildingInfoPop.GetForageHouseVolume(currentLevel);
        next    = BuildingInfoPop.GetForageHouseVolume(Mathf.Clamp(currentLevel + 1, 0, buildingMaxLevel));
        processBars[0].InitUpgrade(max, next, current, "biaozi03", "最大容量:");
        processBars[1].gameObject.SetActive(false);
    }

    private void SetWineBar()
    {
        processBars[0].gameObject.SetActive(false);
        processBars[1].gameObject.SetActive(false);
        // Level-indexed wine rows are read for the current level and the clamped next level; in
        // Building mode the current row is index 0.
        WineLevelInfoPro currentLevelWinePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mWineLevelInfoPro[currentLevel];
        WineLevelInfoPro nextLevelWinePro    = Singleton<UserDataManager>.Instance.downLoadDataManager.mWineLevelInfoPro[Mathf.Clamp(currentLevel + 1, 0, buildingMaxLevel)];
        wineInfoLabel.gameObject.SetActive(true);

        // 处理进度条为null，但是数据有加载的，减少客户端的工作量
        wineInfoLabel.text = "灰色品质几率：" + currentLevelWinePro.tGrayRate * 0.1f + "%[00FF00]+"  + (nextLevelWinePro.tGrayRate - currentLevelWinePro.tGrayRate) * 0.1f + "%[-]" +
                           "   [00FF00]绿色品质几率：" + currentLevelWinePro.tGreenRate * 0.1f + "%[00FF00]+"+ (nextLevelWinePro.tGreenRate - currentLevelWinePro.tGreenRate) * 0.1f +"%[-]" +
                           "\n[0099FF]蓝色品质几率：" + currentLevelWinePro.tBlueRate * 0.1f + "%[00FF00]+" + (nextLevelWinePro.tBlueRate - currentLevelWinePro.tBlueRate) * 0.1f + "%[-]" +
                           "   [9900FF]紫色品质几率：" + currentLevelWinePro.tPurpleRate * 0.1f + "%[00FF00]+" + (nextLevelWinePro.tPurpleRate - currentLevelWinePro.tPurpleRate) * 0.1f + "%[-]" +
                           "\n[ff6600]金色品质几率：" + currentLevelWinePro.tGoldRate * 0.1f + "%[00FF00]+" + (nextLevelWinePro.tGoldRate - currentLevelWinePro.tGoldRate) * 0.1f+ "%";    

        // Each rate is shown as raw × 0.1 followed by the gain to the next level, wrapped in NGUI
        // colour tags. For example, a current tGrayRate of 50 and a next of 80 give
        // "5%[00FF00]+3%[-]".
        processBars[0].gameObject.SetActive(false);




        // 可收集战功最大值
        max     = building.buildingPro.mProductLimit(buildingMaxLevel);
        current = building.buildingPro.mProductLimit(currentLevel);
        next    = building.buildingPro.mProductLimit(Mathf.Clamp(currentLevel + 1, 1, buildingMaxLevel));
        processBars[1].gameObject.SetActive(false);
        processBars[1].clockSprite.gameObject.SetActive(false);
        processBars[1].InitUpgrade(max, next, current, "zhangong", "战功最大容量：");

        // 生产所需时间
        max     = (int)(building.buildingPro.mProductNum(buildingMaxLevel) * 60 * 60);
        current = (int)(building.buildingPro.mProductNum(building.floorData.tLv) * 60 * 60);
        next    = (int)(building.buildingPro.mProductNum(Mathf.Clamp(currentLevel + 1, 1, buildingMaxLevel)) * 60 * 60);
        processBars[2].gameObject.SetActive(false);
        processBars[2].InitUpgrade(max, next, current, "zhangong", "生产速度：每小时 ");
        processBars[2].clockSprite.gameObject.SetActive(true);
    }

    private void SetRiceField()
    {
        string texName = "biaozi03" ;
        max = BuildingInfoPop.GetRiceFieldVolume(buildingMaxLevel);
        // At level 0 (a new field), current is forced to 0 rather than looked up.
        if(currentLevel == 0)
        {
            current = 0;
        }
        else
        {
            current = BuildingInfoPop.GetRiceFieldVolume(currentLevel);
        }
        
        next = BuildingInfoPop.GetRiceFieldVolume(Mathf.Clamp(currentLevel + 1, 0, buildingMaxLevel));
        // At the cap, the capacity bar's next value is made equal to current, so no gain is shown.
        if(currentLevel == buildingMaxLevel)
        {
            next = current;
        }
        processBars[0].InitUpgrade(max, next, current, texName, "最大容量:");

        // The production values are multiplied by 3600 and truncated to int before being passed to
        // the bar.
        max = (int)(BuildingInfoPop.GetRiceFieldProceeds(buildingMaxLevel) * 60 * 60);
        if (currentLevel == 0)
        {
            current = 0;
        }
        else
        {
             current = (int)(BuildingInfoPop.GetRiceFieldProceeds(currentLevel) * 60 * 60);
        }
       
        next    = (int)(BuildingInfoPop.GetRiceFieldProceeds(Mathf.Clamp(currentLevel + 1, 0, buildingMaxLevel)) * 60 * 60);
        processBars[1].InitUpgrade(max, next, current, texName, "生产速度：每小时 ");
    }

    private void SetGoldMineField()
    {
        string texName = "biaozi002" ;
        max = BuildingInfoPop.GetGoldMineVolume(buildingMaxLevel);
        // The gold mine follows the rice field's pattern: level 0 gives current 0, and both values
        // are multiplied by 3600 and truncated.
        if (currentLevel == 0)
        {
            current = 0;
        }
        else
        {
            current = BuildingInfoPop.GetGoldMineVolume(currentLevel);
        }
        next = BuildingInfoPop.GetGoldMineVolume(Mathf.Clamp(currentLevel + 1, 0, buildingMaxLevel));
        processBars[0].InitUpgrade(max, next, current, texName, "最大容量:");

        max = (int)(BuildingInfoPop.GetGoldMineProceeds(buildingMaxLevel) * 60 * 60);
        if (currentLevel == 0)
        {
            current = 0;
        }
        else
        {
            current = (int)(BuildingInfoPop.GetGoldMineProceeds(currentLevel) * 60 * 60);
        }
        next    = (int)(BuildingInfoPop.GetGoldMineProceeds(Mathf.Clamp(currentLevel + 1, 0, buildingMaxLevel)) * 60 * 60);
        processBars[1].InitUpgrade(max, next, current, texName, "生产速度：每小时 ");
    }

    private void SetRanker()
    {
        // Skill points at the cap, the current level and the clamped next level feed bar 0.
        int maxPoint     = BuildingInfoPop.GetRankerSkillPoint(buildingMaxLevel);
        int currentPoint = BuildingInfoPop.GetRankerSkillPoint(currentLevel);
        int nextPoint    = BuildingInfoPop.GetRankerSkillPoint(Mathf.Clamp(currentLevel + 1, 0, buildingMaxLevel));
        processBars[0].InitUpgrade(maxPoint, nextPoint, currentPoint, "jinengdian", "可以获得属性点:");
        processBars[0].gameObject.SetActive(false);

        // 可收集战功最大值
        max     = building.buildingPro.mProductLimit(buildingMaxLevel);
        current = building.buildingPro.mProductLimit(currentLevel);
        next    = building.buildingPro.mProductLimit(Mathf.Clamp(currentLevel + 1, 0, buildingMaxLevel));
        processBars[1].InitUpgrade(max, next, current, "zhangong", "最大容量:");
        processBars[1].clockSprite.gameObject.SetActive(false);
        processBars[1].gameObject.SetActive(false);
        // 生产所需时间
        max     = (int)(building.buildingPro.mProductNum(buildingMaxLevel) * 60 * 60);
        current = (int)(building.buildingPro.mProductNum(currentLevel) * 60 * 60);
        next    = (int)(building.buildingPro.mProductNum(Mathf.Clamp(currentLevel + 1, 0, buildingMaxLevel)) * 60 * 60);
        processBars[2].gameObject.SetActive(false);
        processBars[2].InitUpgrade(max, next, current, "zhangong", "生产速度：每小时 ");
        processBars[2].clockSprite.gameObject.SetActive(false);
    }

    private void SetHeroHouse()
    {
        int maxValue     = BuildingInfoPop.GetHeroHouseVolume(buildingMaxLevel);
        int currentValue = BuildingInfoPop.GetHeroHouseVolume(currentLevel);
        int nextValue    = BuildingInfoPop.GetHeroHouseVolume(Mathf.Clamp(currentLevel + 1, 0, buildingMaxLevel));

        // The hero house shows a single hero-limit bar, so the second bar is hidden.
        processBars[0].InitUpgrade(maxValue, nextValue, currentValue, "wujiang", "武将上限：");
        processBars[1].gameObject.SetActive(false);
    }

    private void SetKitBag()
    {
        max     = BuildingInfoPop.GetKitBagVolume(buildingMaxLevel);
        current = BuildingInfoPop.GetKitBagVolume(currentLevel);
        next    = BuildingInfoPop.GetKitBagVolume(Mathf.Clamp(currentLevel + 1, 0, buildingMaxLevel));
        // The kit bag shows a single capacity bar, so the second bar is hidden.
        processBars[0].InitUpgrade(max, next, current, "beibao001", "已开启背包上限：");
        processBars[1].gameObject.SetActive(false);
    }

    private int GetTroopSeatCount(int level)
    {
        if (level < 10)
        {
            return 2;
        }
        else if (level >= 10 && level < 25)
        {
            return 3;
        }
        else if (level >= 55)
        {
            return 4;
        }
        else
        {
            return 5;
        }
    }

    /// <summary>
    /// 升级和建造按键
    /// </summary>
    /// <param name="sender"></param>
    private void Operation(GameObject sender)
    {
        // In Building mode, the create packet is sent only if IsRequestEnough accepts the base
        // tLvUpArgs silver cost. The popup then closes at the end either way.
        switch (infoType)
        {
            case InfoPopType.Building:
                BuildPro buildingPro = Singleton<UserDataManager>.Instance.
                                                     downLoadDataManager.mBuildProList[buildProId];
                if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, buildingPro.tLvUpArgs))
                {
                    // 建造指定buildingId建筑 
                    Singleton<SendPacket>.Instance.FLOOR_BUILD_CREATE(building.floorID, buildProId);
                }
                break;

            case InfoPopType.Upgrade:
                // IsHaveWorker runs first. If it returns false, the silver check is skipped and
                // the speed-up prompt appears instead. OnFinishBuySilver is passed as the callback
                // and reruns this whole check.
                if (IsHaveWorker() && GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, 
                                        building.buildingPro.tLvUpArgs * building.floorData.tLv * building.floorData.tLv,OnFinishBuySilver))
                {
                    Singleton<SendPacket>.Instance.FLOOR_BUILD_UP_LV(building.floorID);
                    Close(sender);
                    return;
                }
                // If either check fails, the popup stays open.
                return;

            case InfoPopType.Remove:
                // Removal sends the delete packet with no cost check, then closes.
                Singleton<SendPacket>.Instance.FLOOR_BUILD_DELETE(building.floorID);
                break;
        }

        Close(sender);
    }

    /*
     * /brief 只有在升级的时候做处理，当没有空闲的工人并且弹出窗口询问是否花费现金加速完成当前建筑的升级
     */
    private bool IsHaveWorker()
    {
        // A queue is free unless the used count equals the number of queue entries.
        int maxCdCount = Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorCdDataList.Count;
        int curCdCount = Singleton<UserDataManager>.Instance.mFloorDataManager.GetUsedCdCount();
        if (curCdCount == maxCdCount)
        {
            FloorCd minCdtimeFloorCd = null;
            // Picks the busy queue with the smallest tCdTime among those that have a floor id and
            // time remaining.
            foreach (FloorCd floorCd in Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorCdDataList.Values)
            {
                if (floorCd.tFloorProId != 0 && TimeManager.GetFitureSyn(floorCd.tCdTime) > 0)
                {
                    if (minCdtimeFloorCd == null)
                    {
                        minCdtimeFloorCd = floorCd;
                    }
                    else if(minCdtimeFloorCd.tCdTime > floorCd.tCdTime)
                    {
                        minCdtimeFloorCd = floorCd; 
                    }
                }
            }
            // Price is (remaining / INT_BUILD_CD_TIME + 1) × INT_BUILD_CD_PRICE, using integer
            // division. With 250 remaining, a unit of 100 and a price of 5, the result is (2 + 1)
            // × 5 = 15.
            int curTime = TimeManager.GetFitureSyn(minCdtimeFloorCd.tCdTime);
            int upGradeMinCdTimeTotalGold =  (curTime / Singleton<UserDataManager>.Instance.
                                                downLoadDataManager.GetIntProValue(IntProEnum.INT_BUILD_CD_TIME) + 1) *
                                             Singleton<UserDataManager>.Instance.
                                                downLoadDataManager.GetIntProValue(IntProEnum.INT_BUILD_CD_PRICE);
            // Index 0 holds the queue and index 1 the price; EnsureLevelUpByGold reads them in
            // that order when the prompt is confirmed.
            ArrayList arrayList = new ArrayList();
            arrayList.Add(minCdtimeFloorCd);
            arrayList.Add(upGradeMinCdTimeTotalGold);
            // The building's name for the prompt is found through the queue's floor data and then
            // that building's definition.
            FloorData floorData  = Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorDataList[minCdtimeFloorCd.tFloorProId];
            BuildPro buildingPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mBuildProList[(BuildProIdEnum)floorData.tBuildProId];
            GlobalModule.Instance.ShowTips(string.Format("没有空闲的工人\n确定要花费{0}元宝来完成{1}的升级吗？",upGradeMinCdTimeTotalGold,buildingPro.tName), EnsureLevelUpByGold, arrayList);
            // Returning false stops Operation from sending the upgrade.
            return false;
        }
        return true;

    }

    private void EnsureLevelUpByGold(ArrayList list)
    {
        // Sends only the speed-up for the chosen queue; the upgrade must be requested again
        // afterwards.
        if (GlobalModule.Instance.IsGoldEnough((int)list[1]))
        {
            Singleton<SendPacket>.Instance.FLOOR_BUILD_GOLD_SPEED(((FloorCd)list[0]).tCdId);
        }
    }

    void OnFinishBuySilver()
    {
        // Passes the popup's own object as sender, so a successful retry closes this popup.
        Operation(gameObject);
    }
    /// <summary>
    /// 关闭窗口
    /// </summary>
    /// <param name="sender"></param>
    private void Close(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
