/*
 * Drives one clickable action badge for a building. Init records the badge kind and its building,
 * sets the icon, labels, price and GameObject tag for that kind, and for a speed-up badge
 * subscribes to the building's countdown event. TimeCountDown then refreshes the speed-up price on
 * each tick. When clicked, OnClick dispatches on the stored kind to open a popup, send a gain
 * packet or enter the building's panel. Init must run before any click, because every action
 * method reads the building field.
 */
using UnityEngine;

public class BtnTips : MonoBehaviour {

    public UILabel CDLab;
    public UILabel tipsName;
    public UILabel CDPrice;
    public UISprite MoneyType;
    public UISprite tipsSprite;
    /// <summary>
    /// Picks the icon in GetTipsSpriteName, the label setup in Init and the action in OnClick, so
    /// all three switches must stay in step for each kind.
    /// </summary>
    public BuildingTipsType tipsType;

    /// <summary>
    /// Building this badge acts on; it is replaced on every Init call.
    /// </summary>
    private Building building;

    public void Init(BuildingTipsType tipsType,Building building)
    {
        this.tipsType = tipsType;
        // A reused badge must stop listening to the countdown of the building it showed before, or
        // that old timer would keep overwriting this badge's labels.
        if (this.building != null) this.building.timeCountEvent -= TimeCountDown;
        this.building = building;

        // Clears any handler this badge already has on the new building, so the SpeedUp case below
        // adds exactly one.
        building.timeCountEvent -= TimeCountDown;


        // The fields are already set at this point, and the sprite choice reads both tipsType and
        // building.
        GetTipsSpriteName();
        tipsSprite.MakePixelPerfect();
        // Resets the scale so a badge that showed Enter earlier, flipped vertically, comes back
        // upright.
        tipsSprite.transform.localScale = new Vector3(1, 1, 1);
        // Clears the GameObject tag, since only the Upgrade, SpeedUp and Enter kinds set one
        // below.
        tag     = string.Empty;

        switch (tipsType)
        {
            case BuildingTipsType.Info:
                CDLab.gameObject.SetActive(false);
                tipsName.text = "信息";
                CDPrice.gameObject.SetActive(false);
                MoneyType.gameObject.SetActive(false);
                break;
            case BuildingTipsType.Upgrade: 
                CDLab.gameObject.SetActive(false);
                tipsName.text = "升级";
                CDPrice.gameObject.SetActive(false);
              
                // Upgrade cost grows with the square of the floor level, for example tLvUpArgs 100
                // at tLv 3 gives 100*3*3 = 900.
                CDPrice.text =(building.buildingPro.tLvUpArgs*building.floorData.tLv*building.floorData.tLv).ToString();
                MoneyType.gameObject.SetActive(false);
                MoneyType.spriteName = ("biaozi001");
                MoneyType.MakePixelPerfect();
                MoneyType.transform.localScale = Vector3.one * 0.6f;
                tag = "Upgrade";
                break;
            case BuildingTipsType.SpeedUp: 
                CDLab.gameObject.SetActive(true);
                // Remaining cooldown time, used both for the label and for the price below.
                int cdtime = TimeManager.GetFitureSyn(building.floorCd.tCdTime);
                CDLab.text = TimeManager.GetTimeString(cdtime, "HH:mm:ss");
                tipsName.text = "[00FF00]完成";
                // From here on TimeCountDown keeps the countdown label and the price current.
                building.timeCountEvent += TimeCountDown;
                CDPrice.gameObject.SetActive(true);
                // Price is charged per started block of the configured length, using integer
                // division. Block 60 and unit price 5: 125 left gives (2+1)*5 = 15, and exactly
                // 120 left still gives (2+1)*5 = 15.
                int speedPrice = (cdtime / Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BUILD_CD_TIME) + 1) * Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BUILD_CD_PRICE);
                CDPrice.text = speedPrice.ToString();
                MoneyType.gameObject.SetActive(true);
                MoneyType.spriteName = ("yuanbao");
                MoneyType.MakePixelPerfect();
                MoneyType.transform.localScale = Vector3.one * 0.8f;
                tag = "Immediately";
                break;
            case BuildingTipsType.Collect:
                CDLab.gameObject.SetActive(false);
                tipsName.text =  "收集";
                CDPrice.gameObject.SetActive(false);
                MoneyType.gameObject.SetActive(false);
                break;
            case BuildingTipsType.Enter: 
                CDLab.gameObject.SetActive(false);
                tipsName.text =  "进入";
                tag = "EnterBuilding";
                // A y scale of -1 mirrors the Enter icon vertically.
                tipsSprite.transform.localScale = new Vector3(1, -1, 1);
                CDPrice.gameObject.SetActive(false);
                MoneyType.gameObject.SetActive(false);
                break;
            case BuildingTipsType.Email:
                CDLab.gameObject.SetActive(false);
                tipsName.text = "邮件";
                CDPrice.gameObject.SetActive(false);
                MoneyType.gameObject.SetActive(false);
                break;
            case BuildingTipsType.Remove: 
                CDLab.gameObject.SetActive(false); 
                tipsName.text = "移除";
                CDPrice.gameObject.SetActive(false);
                MoneyType.gameObject.SetActive(false);
                break;
			case BuildingTipsType.Store: 
				CDLab.gameObject.SetActive(false); 
				tipsName.text = "神秘商店";
				CDPrice.gameObject.SetActive(false);
				MoneyType.gameObject.SetActive(false);
				break;
        }

    }

    /// <summary>
    /// Chooses the icon by badge kind, then resizes the sprite to its native pixel size.
    /// </summary>
    private void GetTipsSpriteName()
    {
        string tipsSpriteName = string.Empty;
        switch (tipsType)
        {
            case BuildingTipsType.Info: 
                tipsSpriteName = "biaozi02";
                break;
            case BuildingTipsType.Upgrade:
                tipsSpriteName = "biaozi01";
                break;
            case BuildingTipsType.Collect:
                // A Collect badge on the mine field gets a different icon from other buildings.
                if (building.buildingPro.tId == BuildProIdEnum.BUILD_PRO_MINE_FIELD)
                {
                    tipsSpriteName = "biaozi001";
                }
                else
                {
                    tipsSpriteName = "biaozi03";
                }
                break;
            case BuildingTipsType.Email:  
                tipsSpriteName = "biaozi02";
                break;
            case BuildingTipsType.Enter:
                tipsSpriteName = "jinru";
                break;
            case BuildingTipsType.SpeedUp:
                tipsSpriteName = "biao";
                break;
            case BuildingTipsType.Remove:
                tipsSpriteName = "null";
                break;
			case BuildingTipsType.Store:
				tipsSpriteName = "shenmishangdian";
				break;
        }
        tipsSprite.spriteName = tipsSpriteName;
        tipsSprite.MakePixelPerfect();
    }

    /// <summary>
    /// Countdown event handler for SpeedUp badges; it drops its own subscription once the building
    /// has no cooldown data.
    /// </summary>
    private void TimeCountDown()
    {
        if (building == null || (building!=null && building.floorCd == null))
        {
            building.timeCountEvent -= TimeCountDown;
            return;
        }
        int cdtime = TimeManager.GetFitureSyn(building.floorCd.tCdTime);
        // The time text comes from the building's own formatted string rather than from cdtime.
        CDLab.text = building.buildingCDTime;
        // Same block pricing as in Init, recomputed so the price falls as time runs out.
        int speedPrice = (cdtime / Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BUILD_CD_TIME) + 1) * Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BUILD_CD_PRICE);
        CDPrice.text = speedPrice.ToString();
    }
    private void ShowInfo()
    {
        BuildingInfoPop info = PopViewManager.CreatePopPanel("Lobby/BuildingInfoPop").GetComponent<BuildingInfoPop>();
        info.InitInfo(building);
    }
    private void ShowUpgrade()
    {
        UpgradeOrBuildingPop info = PopViewManager.CreatePopPanel("Lobby/EnsureUpgradePop").GetComponent<UpgradeOrBuildingPop>();
        info.InitUpgrade(building);
    }
    /// <summary>
    /// The confirm popup gets the price and cooldown id worked out at click time, so it can differ
    /// from the label if a tick has not yet run.
    /// </summary>
    private void SpeedUp()
    {
        EnsureSpeedUpPop info = PopViewManager.CreateSecondPopPanel("Lobby/EnsureSpeedUpPop").GetComponent<EnsureSpeedUpPop>();
        int cdtime = TimeManager.GetFitureSyn(building.floorCd.tCdTime);
        int speedPrice = (cdtime / Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BUILD_CD_TIME) + 1) * Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BUILD_CD_PRICE);
        info.Init(speedPrice, building.floorCd.tCdId);
    }
    private void SendEmail()
    {
    }
    private void Collect()
    {
        // The ranker and the wine bar collect through the floor-building gain request, and every
        // other building through the mine-field one.
        if (building.buildingPro.tId == BuildProIdEnum.BUILD_PRO_RANKER || building.buildingPro.tId==BuildProIdEnum.BUILD_PRO_WINE_BAR)
        {
            Singleton<SendPacket>.Instance.FLOOR_BUILD_GAIN(building.floorID);
        }
        else
        {
            Singleton<SendPacket>.Instance.FIELD_MINE_GAIN(building.floorID);
        }
    }
    private void Remove()
    {
        UpgradeOrBuildingPop info = PopViewManager.CreatePopPanel("Lobby/EnsureUpgradePop").GetComponent<UpgradeOrBuildingPop>();
        info.InitRemove(building);
    }
    /// <summary>
    /// Opens the panel that belongs to the building id; ids not listed here do nothing.
    /// </summary>
    private void EnterBuilding() 
    {
        switch (building.buildingPro.tId)
        {
            case (BuildProIdEnum.BUILD_PRO_HERO_HOUSE):
                PopViewManager.CreatePopPanel("Lobby/SelectHeroPop");
                break;
            case (BuildProIdEnum.BUILD_PRO_WINE_BAR):
                WineManager wm= PopViewManager.CreatePopPanel("Lobby/WinePanel").GetComponent<WineManager>();
                // Keeps the new wine panel reachable through LobbyManager.
                LobbyManager.Instance.wineManager = wm;
                break;
            case (BuildProIdEnum.BUILD_PRO_KITBAG):
                PopViewManager.CreatePopPanel("Lobby/KitbagPop");
                break;
            case (BuildProIdEnum.BUILD_PRO_RANKER):
                // The star soul panel opens at the gate given by this config entry, and its
                // description is shown as the message when the panel is locked.
                IntPro intpro = Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_STAR_SOUL_OPEN_GATE];
                int gateid = intpro.tValue;
                GateData gate = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData;
                // With an open gate of 10: current gate 12 opens the panel, gate 10 opens it only
                // once won (tIsWin 1), and gate 10 unwon or gate 9 shows the description.
                if(gate.tGateId >=gateid)
                {
                    if (gate.tGateId == gateid)
                    {
                        if (gate.tIsWin == 1)
                        {
                            PopViewManager.CreatePopPanel("Lobby/StarSoulPanel");
                        }
                        else
                        {
                            GlobalModule.Instance.ShowTextTips(intpro.tDesc);
                        }

                    }
                    else
                    {
                        PopViewManager.CreatePopPanel("Lobby/StarSoulPanel");
                    }

                }
                else
                {
                    GlobalModule.Instance.ShowTextTips(intpro.tDesc);
                   
                }
                
                break;
        }
    }
    /// <summary>
    /// Click handler for the badge; NGUI sends this message to the clicked object, and the action
    /// depends on the kind Init last stored.
    /// </summary>
    private void OnClick()
    {
        switch (tipsType)
        {
            case BuildingTipsType.Info:
                ShowInfo();
                break;
            case BuildingTipsType.Upgrade:
                ShowUpgrade();
                break;
            case BuildingTipsType.SpeedUp:
                SpeedUp();
                break;
            case BuildingTipsType.Enter:
                EnterBuilding();
                break;
            case BuildingTipsType.Collect:
                Collect();
                break;
            case BuildingTipsType.Email:
                SendEmail();
                break;
            case BuildingTipsType.Remove:
                Remove();
                break;
			case BuildingTipsType.Store:
				PopViewManager.CreatePopPanel ("Lobby/StorePanel");
				break;
        }

    }
}
