/*
 * Runs one lobby building slot. Awake reads the floor id from the GameObject name. Init(FloorData)
 * fills the name and level labels and, when a matching floor cooldown exists, starts a countdown
 * coroutine that restarts itself each tick until it sends the finish request. For mines, rice
 * fields and the main city, RefreshHarvest decides whether the harvest tip is shown and whether it
 * is white or red, then schedules a coroutine to check again later; it also runs whenever
 * LobbyManager raises infoChange. ShowGain and ShowLevelUp are called from outside to play
 * feedback, and clicks either harvest, create a building or show an unlock tip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Building : MonoBehaviour
{
	public UILabel infoLabel;
	public UISprite goldMine;
	public UISprite paddy;
	public UISprite lockSprite;
	public UIProgressBar processBar;
	public UILabel timeLabel;
	public UISprite harvestCoinOrForage;
	public GameObject gainLabel;
	public UISprite background;
	public UILabel lvLabel;

	public int floorID;
	public FloorData floorData;
	public FloorCd floorCd;
	public BuildPro buildingPro;
	/// <summary>
	/// Whole seconds of upgrade cooldown left, re-read from floorCd on every countdown tick.
	/// </summary>
	[HideInInspector] public int buildingCD;
	/// <summary>
	/// Float copy of the cooldown, lowered by 0.1 on each short tick so the bar moves smoothly when
	/// totalCd is 60 or less.
	/// </summary>
	[HideInInspector]public float fBuidlingCD;
	//建筑升级的全部时间，方便计算进度条，大于1分钟，应该按秒变化
	private int totalCd = 0;
	[HideInInspector]
	public string buildingCDTime;
	//显示金矿和农田是否可收获的背景。有收获时为白色，仓库已满时为红色
	public UISprite tipsBackground;

	/// <summary>
	/// Invoked after every countdown tick, so listeners can mirror the timer text.
	/// </summary>
	public BuildingEventHandler timeCountEvent;
    /// <summary>
    /// May be null; ShowGain and ShowLevelUp check it before use.
    /// </summary>
    private GetGain getGain;

    void Awake()
    {
        // The name must start with three digits, e.g. "012Floor" gives 12; any other name makes
        // int.Parse throw.
        floorID = int.Parse(name.Substring(0, 3));
        if (harvestCoinOrForage != null)
        {
            // The tip icon's parent must have a child called "background", or Find returns null
            // and GetComponent throws.
            tipsBackground = harvestCoinOrForage.transform.parent.Find("background").GetComponent<UISprite>();
        }
        getGain = this.GetComponent<GetGain>();
    }

    void Start()
    {
        if (harvestCoinOrForage != null)
        {
            // Subscribed once here rather than in Init, so calling Init again does not add click
            // handlers.
            UIEventListener.Get(harvestCoinOrForage.gameObject).onClick += GetHarvest;
        }
    }

	/// <summary>
	/// Resets to the empty layout. The lock shows only when floorData is null; when Init(FloorData)
	/// falls back here with a building id of 0, floorData is already set, so the slot appears empty
	/// but unlocked.
	/// </summary>
	public void Init()
	{
		goldMine.gameObject.SetActive(false);
		paddy.gameObject.SetActive(false);
		if (floorData == null)
		{
			lockSprite.gameObject.SetActive(true);
		}
		if (harvestCoinOrForage != null)
		{
			harvestCoinOrForage.transform.parent.gameObject.SetActive(false);
		}
		processBar.gameObject.SetActive(false);
		if (infoLabel != null)
		{
			infoLabel.transform.parent.parent.gameObject.SetActive(false);
		}
	}

	public void Init(FloorData floorData)
	{
		this.floorData = floorData;
		if (lockSprite != null)
		{
			lockSprite.gameObject.SetActive(false);
		}
		if (harvestCoinOrForage != null)
		{
			harvestCoinOrForage.transform.parent.gameObject.SetActive(false);
		}
		if (background != null)
		{
			background.gameObject.SetActive(true);
		}
		if (infoLabel != null)
		{
			infoLabel.transform.parent.parent.gameObject.SetActive(true);
		}
		// A building id of 0 means nothing is built on this floor, so the empty layout is used.
		if (floorData.tBuildProId == 0)
		{
			Init();
			return;
		}
		processBar.gameObject.SetActive(false);
		// The indexer throws if the id has no entry in mBuildProList.
		buildingPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mBuildProList[(BuildProIdEnum)floorData.tBuildProId];
		if (background != null)
		{
			// Fields hide the background box because they draw the goldMine or paddy sprite
			// instead.
			if (buildingPro.tId == BuildProIdEnum.BUILD_PRO_RICE_FIELD ||
				buildingPro.tId == BuildProIdEnum.BUILD_PRO_MINE_FIELD)
			{
				background.gameObject.SetActive(false);
			}
		}
		infoLabel.text = buildingPro.tName;
		lvLabel.text = floorData.tLv.ToString();

		Dictionary<int, FloorCd> floorCdDic = Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorCdDataList;
		// Cleared first so that a floor with no running cooldown keeps floorCd null, which stops
		// BuildTimeCountDown from updating.
		floorCd = null;
		foreach (FloorCd item in floorCdDic.Values)
		{
			if (item.tFloorProId == floorData.tFloorProId)
			{
				floorCd = item;
				buildingCD = TimeManager.GetFitureSyn(item.tCdTime);
				fBuidlingCD = TimeManager.GetFitureSyn(item.tCdTime);
				// The full upgrade time grows with the square of the level. For example, level 3
				// with tCdArgs 20 gives 180, so with 90 left the bar shows 1 − 90/180 = 0.5.
				totalCd = floorData.tLv * floorData.tLv * buildingPro.tCdArgs;
				buildingCDTime = TimeManager.GetTimeString(buildingCD);
				processBar.value = 1 - (float)buildingCD / (float)totalCd;
				timeLabel.text = buildingCDTime;
				StopCoroutine("BuildTimeCountDown");
				StartCoroutine("BuildTimeCountDown");
				processBar.gameObject.SetActive(true);
				processBar.ForceUpdate();
				break;
			}
		}
		if (floorData.tBuildProId == 0)
		{
            Init();
            return;
        }
		if (harvestCoinOrForage != null)
		{
            // From now on RefreshHarvest runs whenever LobbyManager raises infoChange, as well as
            // from its own timed coroutines. It is subscribed once, however often Init runs.
            LobbyManager.Instance.infoChange -= RefreshHarvest;
            LobbyManager.Instance.infoChange += RefreshHarvest;
            RefreshHarvest();
		}
	}

    /// <summary>
    /// Building types other than these three do nothing here, so the tip stays hidden as Init left
    /// it.
    /// </summary>
    private void RefreshHarvest()
    {
        switch ((BuildProIdEnum)floorData.tBuildProId)
        {
            case BuildProIdEnum.BUILD_PRO_MINE_FIELD:
                RefreshMineField();
                break;
            case BuildProIdEnum.BUILD_PRO_RICE_FIELD:
                RefreshRiceField();
                break;
            case BuildProIdEnum.BUILD_PRO_MAIN_CITY:
                RefreshMainCity();
                break;
        }
    }

	private void RefreshRanker()
	{
		float output = 0;
		int lastTime = floorData.tGainCd;
		int currentTime = TimeManager.GetEpochSyn() - lastTime;
		int volumnMax = 0;
		int harvest = 0;
		if (currentTime < 0)
		{
			currentTime = 0;
		}
		output = buildingPro.mProductNum(floorData.tLv);
		volumnMax = buildingPro.mProductLimit(floorData.tLv);
		harvest = Mathf.RoundToInt(output * currentTime) + floorData.tNum > volumnMax ? volumnMax : Mathf.RoundToInt(output * currentTime) + floorData.tNum;
		harvestCoinOrForage.spriteName = "biaozi03";
		// For this type the tip is always hidden.
		harvestCoinOrForage.transform.parent.gameObject.SetActive(false);
	}

    /// <summary>
    /// Compares seconds since tGainCd with a configured gap. Types without a gap keep harvestTime
    /// at 0, so any positive elapsed time returns true.
    /// </summary>
    public bool IsCanHarvest()
    {
        int lastTime = floorData.tGainCd;
        int currentTime = TimeManager.GetEpochSyn() - lastTime;
        int harvestTime =0;
        switch (buildingPro.tId)
        {
            case BuildProIdEnum.BUILD_PRO_MINE_FIELD:
                harvestTime = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.FIELD_PRODUCT_GAP);
                break;
            case BuildProIdEnum.BUILD_PRO_RICE_FIELD:
                harvestTime = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.MINE_PRODUCT_GAP);
                break;
            case BuildProIdEnum.BUILD_PRO_RANKER:
                break;
            case BuildProIdEnum.BUILD_PRO_WINE_BAR:
                break;
            default:
                break;
        }
        return currentTime > harvestTime;
    }

	private void RefreshMineField()
	{
		float output = 0;
		int lastTime = floorData.tGainCd;
		int currentTime = TimeManager.GetEpochSyn() - lastTime;
		int volumnMax = 0;
		int harvest = 0;
		if (currentTime < 0)
		{
			currentTime = 0;
		}
		goldMine.gameObject.SetActive(true);
		goldMine.MakePixelPerfect();
		paddy.gameObject.SetActive(false);
		output = BuildingInfoPop.GetGoldMineProceeds(floorData.tLv);
		volumnMax = BuildingInfoPop.GetGoldMineVolume(floorData.tLv);
		// Produce is rate × elapsed seconds plus the stored tNum, capped at the volume. For
		// example, at 0.5/s over 600 s with tNum 100, the result is 300 + 100 = 400; after 2000 s
		// it would be 1100, capped at 1000.
		harvest = Mathf.RoundToInt(output * currentTime) + floorData.tNum > volumnMax ? volumnMax : Mathf.RoundToInt(output * currentTime) + floorData.tNum;
		harvestCoinOrForage.spriteName = "biaozi001";
        // The level of the floor keyed 504 sets the player's silver capacity. The lookup throws if
        // that key is missing.
        int  goldLevel = Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorDataList[504].tLv;
        int goldNum = BuildingInfoPop.GetGoldHouseVolume(goldLevel);
        int totalsilver = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER);
        // While silver is below capacity the normal tip logic applies. Once it is full, the tip
        // turns red after produce passes 10% of the volume, and no retry is scheduled.
        if (totalsilver < goldNum)
        {
            SetForageOrMineTipsState(harvest, output, volumnMax);
        }
        else if (harvest > volumnMax * 0.1f)
        {
            tipsBackground.color = Color.red;
            harvestCoinOrForage.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            harvestCoinOrForage.transform.parent.gameObject.SetActive(false);
        }
    }

	private void RefreshRiceField()
	{
		float output = 0;
		int lastTime = floorData.tGainCd;
		int currentTime = TimeManager.GetEpochSyn() - lastTime;
		int volumnMax = 0;
		int harvest = 0;
		if (currentTime < 0)
		{
			currentTime = 0;
		}
		paddy.gameObject.SetActive(true);
		goldMine.gameObject.SetActive(false);
		paddy.MakePixelPerfect();
		output = BuildingInfoPop.GetRiceFieldProceeds(floorData.tLv);
		volumnMax = BuildingInfoPop.GetRiceFieldVolume(floorData.tLv);
		// Same capped formula as the mine, using rice field rates.
		harvest = Mathf.RoundToInt(output * currentTime) + floorData.tNum > volumnMax ? volumnMax : Mathf.RoundToInt(output * currentTime) + floorData.tNum;
		harvestCoinOrForage.spriteName = "biaozi03";
        int forageLevel = Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorDataList[505].tLv;
        int forageNum = BuildingInfoPop.GetForageHouseVolume(forageLevel);
        int totalEx = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_FORAGE);
        // Mirrors the mine logic, using forage held against the capacity set by the floor keyed
        // 505.
        if (totalEx < forageNum)
        {
            SetForageOrMineTipsState(harvest, output, volumnMax);
        } 
        else if (harvest > volumnMax * 0.1f)
        {
            tipsBackground.color = Color.red ;
            harvestCoinOrForage.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            harvestCoinOrForage.transform.parent.gameObject.SetActive(false);
        }
	}

	private void RefreshMainCity()
	{
        int lastTime = floorData.tGainCd;
        int currentTime = TimeManager.GetEpochSyn() - lastTime;
        if (currentTime < 0)
        {
            currentTime = 0;
        }
        // Waits until the daily reset and then refreshes again; a new coroutine starts on every
        // call.
        StartCoroutine(AutoRefreshMainCity());
        harvestCoinOrForage.spriteName = "biaozi001";
        int remainTime = TimeManager.GetFitureSyn(floorData.tGainCd);
		int dayTime = Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_BUILD_MAIN_CITT_GAIN_MAX].tValue;
		// When tNum equals the daily maximum, e.g. max 3 and tNum 3, nothing is left to gain
		// today. The tip stays hidden until the daily refresh or an infoChange.
		int gainBegin = dayTime - floorData.tNum;
        if (gainBegin == 0)
        {
            harvestCoinOrForage.transform.parent.gameObject.SetActive(false);
			return;
        }
        // A positive remaining time means the gain is not ready yet, so the check is rescheduled
        // for exactly that many seconds.
        if (remainTime > 0)
        {
            harvestCoinOrForage.transform.parent.gameObject.SetActive(false);
            StartCoroutine(ShowHarvestTips(remainTime));
        }
        else
        {
            tipsBackground.color = Color.white;
            harvestCoinOrForage.transform.parent.gameObject.SetActive(true);
        }
	}

    private void EnsureGetMainCityHarvest()
    {
        Singleton<SendPacket>.Instance.FLOOR_MAIN_CITY_GAIN();
    }

    /// <summary>
    /// Refreshes the daily data, sleeps until tDailyTimeRefresh, then refreshes the data and the
    /// tip again. A time of zero or less ends the wait on the next frame.
    /// </summary>
    private IEnumerator AutoRefreshMainCity()
    {
        Singleton<UserDataManager>.Instance.mDailyRefreshManager.DaiyRefresh();
        int time = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mDailyRefreshManager.tDailyTimeRefresh);
        yield return new WaitForSeconds(time);
        Singleton<UserDataManager>.Instance.mDailyRefreshManager.DaiyRefresh();
        RefreshHarvest();
    }

    //设置农田和金矿的收获提示状态，可收获时显示按钮，否则隐藏按钮并等待下次刷新
    //harvest:已收获量  output:每秒产量  max：最大产量
    private void SetForageOrMineTipsState(int harvest, float outPut, int max)
	{
		// The tip appears once produce exceeds 10% of the volume. The sprites switch to their "2"
		// variants and back again to mark ready and not ready.
		if (harvest > max * 0.1f)
		{
			tipsBackground.color = Color.white;
			harvestCoinOrForage.transform.parent.gameObject.SetActive(true);
			if (buildingPro.tId == BuildProIdEnum.BUILD_PRO_RICE_FIELD)
			{
				paddy.spriteName = "Paddy2";
			}
			else if (buildingPro.tId == BuildProIdEnum.BUILD_PRO_MINE_FIELD)
			{
				goldMine.spriteName = "GoldMine2";
			}
		}
		else
		{
			harvestCoinOrForage.transform.parent.gameObject.SetActive(false);
			if (paddy != null)
			{
				paddy.spriteName = "Paddy";
			}
			if (goldMine != null)
			{
				goldMine.spriteName = "GoldMine";
			}
			// Seconds until the 10% threshold is reached. For example, max 1000, harvest 40 and
			// 0.5/s give (100 − 40) / 0.5 = 120 s, after which the state is checked again.
			float time = (max * 0.1f - harvest) / outPut;
			StartCoroutine(ShowHarvestTips(time));
		}
	}

    private IEnumerator ShowHarvestTips(float time)
    {
        yield return new WaitForSeconds(time);
        RefreshHarvest();
    }

    /// <summary>
    /// Only the main city, mines and rice fields respond. Fields send the gain request keyed by
    /// floorID straight away, with no capacity check here.
    /// </summary>
    private void GetHarvest(GameObject sender)
    {
        if (buildingPro.tId == BuildProIdEnum.BUILD_PRO_MAIN_CITY)
        {
            HarvestMainCity();
        }
        else if (buildingPro.tId == BuildProIdEnum.BUILD_PRO_MINE_FIELD ||
            buildingPro.tId == BuildProIdEnum.BUILD_PRO_RICE_FIELD)
		{
			Singleton<SendPacket>.Instance.FIELD_MINE_GAIN(floorID);
        }

    }

    private void HarvestMainCity()
    {     
        int houseLevel = Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorDataList[504].tLv;
        int goldNum = BuildingInfoPop.GetGoldHouseVolume(houseLevel);
        int currentGold = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER);
        int houseLevel2 = Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorDataList[505].tLv;
        int forageNum = BuildingInfoPop.GetForageHouseVolume(houseLevel2);
        int currentForage = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT);
        // When both stores are already at capacity, a tip is shown and no request is sent.
        if (currentGold >= goldNum && currentForage >= forageNum)
        {
            GlobalModule.Instance.ShowTips("战功府和金库都已经满了！");
            return;
        }
        int propValue1 = BuildingInfoPop.GetMainCityMineGoldHouseproceeds(floorData.tLv);
        int propValue2 = BuildingInfoPop.GetMainCityForageproceeds(floorData.tLv);

        // If either gain would push its store over capacity, a confirm tip is shown that sends the
        // request only on acceptance. For example, capacity 5000, current 4800 and a gain of 300
        // give 5100, so confirmation is asked.
        if (propValue2 + currentForage > forageNum || propValue1 + currentGold > goldNum)
        {
            GlobalModule.Instance.ShowTips("战功府或金库将满，超出部分将丢弃，是否继续？", EnsureGetMainCityHarvest);
        }
        else
        {
            EnsureGetMainCityHarvest();
        }
    }

    /// <summary>
    /// Each run is a single tick: 1 s when the full time exceeds 60 s, otherwise 0.1 s with the
    /// float copy lowered so the bar moves smoothly.
    /// </summary>
    private IEnumerator BuildTimeCountDown()
    {
        if (totalCd > 60)
        {
            yield return new WaitForSeconds(1.0f);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
            fBuidlingCD -= 0.1f;
        }
        if (floorCd != null)
        {
            // Remaining time is recomputed from floorCd.tCdTime on each tick rather than counted
            // down, so the text follows the clock even if ticks are late.
            buildingCD = TimeManager.GetFitureSyn(floorCd.tCdTime);
            buildingCDTime = TimeManager.GetTimeString(buildingCD);
            if (totalCd > 60)
            {
                processBar.value = 1 - (float)buildingCD / (float)totalCd;
            }
            else
            {
                processBar.value = 1 - fBuidlingCD / totalCd;
            }
            timeLabel.text = buildingCDTime;
            if (timeCountEvent != null)
            {
                timeCountEvent();
            }
            if (buildingCD > 0)
            {
                // Starts the next tick by name; the countdown keeps going only while time remains.
                StartCoroutine("BuildTimeCountDown");
            }
            else
            {
                StopCoroutine("BuildTimeCountDown");
                processBar.gameObject.SetActive(false);
                // At zero the bar is hidden and the finish request is sent once, with the cooldown
                // id.
                Singleton<SendPacket>.Instance.FLOOR_FIHISH_UP_LV(floorCd.tCdId);
            }
        }
    }

    public void ShowLevelUp()
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonSuccessAudio);
        GameObject anim = Resources.Load("Effect/2041/2041b")as GameObject;
        GameObject trueAnim = NGUITools.AddChild(this.gameObject, anim);
        switch (buildingPro.tId)
        {
            case BuildProIdEnum.BUILD_PRO_MINE_FIELD:
            case BuildProIdEnum.BUILD_PRO_RICE_FIELD:
                trueAnim.transform.localPosition = new Vector3(0, 25, 0);
                break;
        }
        MySpriteAnimation mySpriteAnimation = trueAnim.GetComponent<MySpriteAnimation>();
        UISprite uisprite = mySpriteAnimation.GetComponentInChildren<UISprite>();
        uisprite.depth = 100;
        mySpriteAnimation.spriteAnimation = trueAnim.GetComponentInChildren<UISpriteAnimation>();
        mySpriteAnimation.spriteAnimation.RebuildSpriteList();

        // The effect lives for one play of its frames. For example, 12 frames at 24 fps gives 0.5
        // s before Destroy removes it.
        float time = mySpriteAnimation.spriteAnimation.frames * 1.0f / mySpriteAnimation.spriteAnimation.framesPerSecond;
        // Scales the effect so its sprite is 1.5 times the background width. For example, a
        // background of 200 and a sprite of 100 give a scale of 3.
        trueAnim.transform.localScale = Vector3.one * (float)background.width / (float)uisprite.width * 1.5f;
        mySpriteAnimation.loop = false;
        Destroy(trueAnim, time);

        if (getGain != null)
        {
            // Passes tLv − 1, so a building now at level 5 shows the experience value for level 4.
            getGain.ShowGain(GainElem.GainEnum.exp, buildingPro.mLvUpExp(floorData.tLv - 1));
        }
    }

    /// <summary>
    /// 显示领取界面
    /// </summary>
    /// <param name="value1">银两（农田为战功）</param>
    /// <param name="value2">战功</param>
    public void ShowGain(int value1, int value2)
    {
        // Without a GetGain component nothing is shown, not even the floating label.
        if (getGain == null)
        {
            return;
        }
        if (buildingPro.tId == BuildProIdEnum.BUILD_PRO_MINE_FIELD)
        {
            getGain.ShowGain(GainElem.GainEnum.sliver, value1);
            ShowGain(value1.ToString());
        }
        else if (buildingPro.tId == BuildProIdEnum.BUILD_PRO_RICE_FIELD)
        {
            getGain.ShowGain(GainElem.GainEnum.exploit, value1);
            ShowGain(value1.ToString());
        }
        else if (buildingPro.tId == BuildProIdEnum.BUILD_PRO_MAIN_CITY)
        {
            // The main city floats both amounts in one label, separated by spaces, then adds a
            // silver entry and an exploit entry.
            ShowGain(value1 + "     " + value2);
            getGain.ShowGain(GainElem.GainEnum.sliver, value1);
            getGain.ShowGain(GainElem.GainEnum.exploit, value2);
        }
    }

    public void ShowGain(string value)
    {
        // The gainLabel prefab must carry both a UILabel and a UITweener. The copy is destroyed
        // after one tween duration.
        UILabel label = NGUITools.AddChild(this.gameObject, gainLabel).GetComponent<UILabel>();
        label.text = value;

        UITweener tween = label.GetComponent<UITweener>();
        tween.ResetToBeginning();
        tween.PlayForward();

        Destroy(label.gameObject, tween.duration);

    }

    /// <summary>
    /// NGUI sends OnClick to this object when its collider is clicked. A built floor goes to
    /// ShowOperation; an empty or locked floor goes to CreateBuilding.
    /// </summary>
    private void OnClick()
    {
        if (floorData != null && floorData.tBuildProId != 0)
        {
            ShowOperation();
        }
        else
        {
            CreateBuilding();
        }
    }

    private void CreateBuilding()
    {
        // An owned but empty floor opens the create popup. When floorData is null, the floor is
        // locked, and the unlock level from mFloorProList is shown as either a VIP or a player
        // level tip.
        if (floorData != null && floorData.tBuildProId == 0)
        {
            CreatePaddyOrMinePop cpm = PopViewManager.CreatePopPanel("Lobby/CreateBuildingPop").GetComponent<CreatePaddyOrMinePop>();
            cpm.Init(this);
        }
        else
        {
            FloorPro floorpro = Singleton<UserDataManager>.Instance.downLoadDataManager.mFloorProList[floorID];
            if (floorpro.isVip)
            {
                GlobalModule.Instance.ShowTips(string.Format("VIP等级达到{0}级开启！", floorpro.tUnlockLevel));
            }
            else
            {
                GlobalModule.Instance.ShowTips(string.Format("等级达到{0}级开启！", floorpro.tUnlockLevel));
            }
        }
    }

    private void ShowOperation()
    {
        ((Menu)FindObjectOfType(typeof(Menu))).Show(this);
    }
}
