/*
 * Runs the hero star-up panel. The player picks a hero (SelectHero, called from a ChipheroPrefab),
 * then adds chip items from the grid built by InitChip. Added chips collect in rewardDic, one
 * entry per item with a count, and Experience totals their value for the chosen hero.
 * UpdateProgress turns stored star exp plus pending Experience into a star level, fills the i/j
 * pair that ChipUpPrefab reads to cap its additions, and animates the bar. Confirm checks silver
 * and sends HERO_UP_STAR_2 with the pending chips; the reply with that opcode makes OnReceive
 * rebuild chips and re-select the hero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChipUpManager : MonoBehaviour {

    public UISprite heroHead;
    public UISprite heroBack;
    public UISprite chipPic;
    public UILabel heroName;
    public UITexture heroPic;

    public UISprite[] star;

    public UIGrid grid;
    public GameObject chipPrefab;
    public GameObject selectHeroBtn;
    public GameObject selectHeroPanel;
    public UIProgressBar bar;
    public UILabel barText;
    public UILabel CostMoney;

    public GameObject confirmBtn;
    /// <summary>
    /// Static handle that the chip and hero entries use to reach this panel; set in Start and
    /// cleared in Close.
    /// </summary>
    public static ChipUpManager instance;
    public GameObject CloseBtn;

    public HeroData data;
    /// <summary>
    /// Star level the bar animation is currently showing; FreshProgress compares it with the target
    /// level to choose a direction.
    /// </summary>
    private int barLevel;

    private int overNum;
    /// <summary>
    /// Pending chips to consume, keyed by item definition with a running count in mRewardNum.
    /// </summary>
    private Dictionary<ItemPro, RewardGoodPro> rewardDic = new Dictionary<ItemPro, RewardGoodPro>();
    public GameObject ChipNum;
    public GameObject ChipPosition;
    public GameObject tweenpanel;
    /// <summary>
    /// Set by UpdateProgress when the computed level is 6; it blocks AddReward(itemData, num) and
    /// makes chip entries show a tip.
    /// </summary>
    public bool isFull;
    /// <summary>
    /// Denominator of the bar: the exp the current level needs. ChipUpPrefab uses i - j as an upper
    /// bound on how many chips one click adds.
    /// </summary>
    public int i;
    /// <summary>
    /// Numerator of the bar: the exp gathered inside the current level, pending chips included.
    /// </summary>
    public int j;


    //用来记录第一次进入面板，因为进入面板有一个滚动条动画，这样也可以省去获取当前阶的消耗
    private bool isFirst = true;
	// Use this for initialization
	void Start () {
        // Only the first panel registers itself; Close clears the handle so a new panel can take
        // it.
        if (instance == null)
        {
            instance = this;
        }
        UIEventListener.Get(selectHeroBtn).onClick += ShowSelectHero;
        UIEventListener.Get(CloseBtn).onClick = Close;
        UIEventListener.Get(confirmBtn).onClick = Confirm;
        // data is still null here, so InitChip lists every chip in bag order and Init blanks the
        // hero header.
        InitChip();
        Init();
	}

    //返回要传给服务器的apply请求序列
    private List<RewardGoodPro> GetList
    {
        // Returns a fresh list of the pending entries in dictionary enumeration order; this is
        // what HERO_UP_STAR_2 receives.
        get
        {
            List<RewardGoodPro> list = new List<RewardGoodPro>(rewardDic.Values);
            return list;
        }
    }

    /// <summary>
    /// Sends nothing when no chips are pending. The silver asked for is Experience times the
    /// per-exp silver value, for example 120 exp at 5 each is 600. IsRequestEnough also receives
    /// the same send as a callback; the direct send runs only when it returns true.
    /// </summary>
    private void Confirm(GameObject go)
    {
        if (Experience == 0)
        {
            return;
        }
        if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, Experience * Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_HERO_UP_STAR_EXP_COST_SLIVER),
            () => { Singleton<SendPacket>.Instance.HERO_UP_STAR_2(data.GetId(), GetList); }))
        {
            Singleton<SendPacket>.Instance.HERO_UP_STAR_2(data.GetId(), GetList);
        }
    }
    

    /// <summary>
    /// Returns the header and bar to the empty state; stars get alpha 0 until InitStar shows them.
    /// </summary>
    private void Init()
    {
        chipPic.gameObject.SetActive(false);
        heroName.text = string.Empty;
        foreach (var starSprite in star)
        {
            starSprite.alpha = 0;
        }
        bar.value = 0;
        barText.text = string.Empty;
        CostMoney.text = string.Empty;
    }


    /// <summary>
    /// Rebuilds the grid from bag items that are normal-table chips. With a hero selected, that
    /// hero's own chip goes first, then the item with tId 1999, then the other chips in bag order.
    /// </summary>
    private void InitChip()
    {
        foreach (Transform t in grid.transform)
        {
            Destroy(t.gameObject);
        }
        List<ItemData> list = new List<ItemData>();
        foreach (var item in Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList)
        {
            if (item.Value.GetTableType() == TableType.TABLE_TYPE_NORMA_ITEM && item.Value.mItemPro.tType == ItemTypeEnum.ITEM_TYPE_CHIP)
                list.Add(item.Value);
        }

        if (data != null)
        {
            ItemData hero = list.Find(a => a.mItemPro.mHeroNamePro.tId == data.heroPro.mHeroNamePro.tId);
            // Find returns null when nothing matches; removing null leaves the list unchanged, and
            // the null check below skips the entry.
            list.Remove(hero);
            if (hero != null)
            {
                GameObject uHero = NGUITools.AddChild(grid.gameObject, chipPrefab);
                ChipUpPrefab uHPre = uHero.GetComponent<ChipUpPrefab>();
                uHPre.Init(hero);
            }

            ItemData hero2 = list.Find(a => a.mItemPro.tId == 1999);
            list.Remove(hero2);
            if (hero2 != null)
            {
                GameObject uHero2 = NGUITools.AddChild(grid.gameObject, chipPrefab);
                ChipUpPrefab uHPre2 = uHero2.GetComponent<ChipUpPrefab>();
                uHPre2.Init(hero2);
            }
        }
        
        foreach (var data in list)
        {
            GameObject heroObj = NGUITools.AddChild(grid.gameObject, chipPrefab);
            ChipUpPrefab hPre = heroObj.GetComponent<ChipUpPrefab>();
            hPre.Init(data);
        }
        grid.repositionNow = true;
    }

    private void Close(GameObject go)
    {
        // Releases the static handle before the pop-up closes.
        instance = null;
        PopViewManager.ClosePopPanel(this.gameObject);
    }

    /// <summary>
    /// Creates the selection panel from Resources on first use and keeps the reference, so later
    /// clicks only reactivate it.
    /// </summary>
    private void ShowSelectHero(GameObject go)
    {
        if (selectHeroPanel != null)
        {
            selectHeroPanel.SetActive(true);
        }
        else
        {
            GameObject g = Resources.Load("PopView/Lobby/ChipSelectpanel", typeof(GameObject)) as GameObject;
            selectHeroPanel = NGUITools.AddChild(gameObject, g);
        }
    }

    /// <summary>
    /// Fills the header for the chosen hero and clears any pending chips. It sets isFirst so the
    /// next UpdateProgress places the bar directly instead of animating, then rebuilds the chip
    /// grid with this hero's chip first.
    /// </summary>
    public void SelectHero(HeroData data)
    {
        this.data = data;
        heroHead.spriteName =   data.GetImg();
        heroBack.spriteName = data.heroPro.tColorTypeImg;
        chipPic.gameObject.SetActive(true);
        chipPic.spriteName = data.heroPro.mHeroNamePro.mChipPro.GetImg();
        heroName.text = data.GetName();

        Texture t = Resources.Load("HeroTex/"+ data.heroPro.tImgName.Trim()) as Texture;
        heroPic.mainTexture = t;
        // A hero without a star entry counts as star level 0.
        int lev = data.mOfficerStarPro != null ? data.mOfficerStarPro.tId : 0;
        rewardDic.Clear();
        isFirst = true;
        UpdateProgress();
        InitStar(lev);
        InitChip();
    }

    /// <summary>
    /// Shows every star in black, then turns the first num white; for example, 3 lights three
    /// stars.
    /// </summary>
    private void InitStar(int num)
    {
        foreach (var starSprite in star)
        {
            starSprite.alpha = 1;
            starSprite.color = Color.black;
        }
        for (int i = 0; i < num ; i++)
        {
            star[i].color = Color.white;
        }
    }

    /// <summary>
    /// Adds a single unit: increments the entry's count or creates it with count 1, then floats a
    /// per-unit exp label under ChipPosition.
    /// </summary>
    public void AddReward(ItemData itemData)
    {
        if (rewardDic.ContainsKey(itemData.mItemPro))
        {
            rewardDic[itemData.mItemPro].mRewardNum ++;    
        }
        else
        {
            rewardDic.Add(itemData.mItemPro, new RewardGoodPro(1, itemData));
        }
        CreateShow(itemData);
    }

    /// <summary>
    /// Refuses with a tip and returns false when isFull is set. Otherwise adds num units and floats
    /// the total exp (per-unit exp × num) under tweenpanel.
    /// </summary>
    public bool AddReward(ItemData itemData, int num)
    {
        if (isFull)
        {
            GlobalModule.Instance.ShowTextTips("武将星级已满");
            return false;
        }
        if (rewardDic.ContainsKey(itemData.mItemPro))
        {
            rewardDic[itemData.mItemPro].mRewardNum = rewardDic[itemData.mItemPro].mRewardNum + num;
        }
        else
        {
            rewardDic.Add(itemData.mItemPro, new RewardGoodPro(num, itemData));
        }
        CreateShow(itemData, num);
        return true;
    }

    /// <summary>
    /// Takes back one unit; an entry whose count is 1 is removed entirely. Items not pending are
    /// ignored.
    /// </summary>
    public void RemoveReward(ItemData itemData)
    {
        if (rewardDic.ContainsKey(itemData.mItemPro))
        {
            if (rewardDic[itemData.mItemPro].mRewardNum == 1)
            {
                rewardDic.Remove(itemData.mItemPro);
            }
            else rewardDic[itemData.mItemPro].mRewardNum --;
        }
    }

    /// <summary>
    /// Sums pending exp. Chips of the selected hero's own name use tStarEatSelfExp, and all other
    /// chips use tStarEatOtherExp. For example, 3 own chips at 10 and 2 others at 4 give 38. An
    /// empty rewardDic gives 0 without reading data.
    /// </summary>
    public int Experience
    {
        get
        {
            int exp = 0;
            foreach (var item in rewardDic)
            {
                if ((item.Value.mCard as ItemData).mItemPro.mHeroNamePro.tId == data.heroPro.mHeroNamePro.tId)
                {
                    exp += (item.Value.mCard as ItemData).mItemPro.mHeroNamePro.tStarEatSelfExp * item.Value.mRewardNum;
                }
                else
                {
                    exp += (item.Value.mCard as ItemData).mItemPro.mHeroNamePro.tStarEatOtherExp * item.Value.mRewardNum ;
                }
            }
            return exp;
        }
    }

    /// <summary>
    /// 服务器发回武将产生变化立刻刷新本panel UI
    /// </summary>
    public void UpdateProgress()
    {
        isFull = false;
        // lev is what ReturnLv gives for data.tStarExp plus GetAllExperience of the current star
        // id plus pending Experience.
        int lev = OfficerStarPro.ReturnLv((data.tStarExp + OfficerStarPro.GetAllExperience(data.mOfficerStarPro != null ? data.mOfficerStarPro.tId : 0)) + Experience);
        InitStar(lev);
        i = 0;
        j = 0;
        // Below level 1, the denominator is entry 1's tUplvNeedExp and the numerator is the whole
        // total.
        if (lev <= 0)
        {
        i = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[1].tUplvNeedExp;
        j = data.tStarExp + OfficerStarPro.GetAllExperience(data.mOfficerStarPro != null ? data.mOfficerStarPro.tId : 0) + Experience;
        }
        else
        {
            // Level 6 is handled as the top: i = j = 1 fills the bar and makes i - j zero, so chip
            // entries add nothing.
            if (lev == 6)
            {
                i = j = 1;
                isFull = true;
            }
            else
            {
                // Otherwise the bar shows progress inside level lev. For example, with i = 200 and
                // j = 50 the bar is at 0.25 and the text reads "50/200".
                i = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[lev + 1].tUplvNeedExp;
                j = data.tStarExp + OfficerStarPro.GetAllExperience(data.mOfficerStarPro != null ? data.mOfficerStarPro.tId : 0) + Experience - OfficerStarPro.GetAllExperience(lev);
            }
        }
        // The first update after SelectHero sets the bar directly and records barLevel; later
        // updates animate from barLevel toward the new level.
        if (isFirst)
        {
            bar.value = 1f * j / i;
            isFirst = false;
            barLevel = lev;
        }
        else
        {
            FreshProgress(1f * j / i, lev);
        }
        barText.text = j + "/" + i;
        // Cost label uses the same formula as Confirm: per-exp silver × Experience.
        CostMoney.text = (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(
            IntProEnum.INT_HERO_UP_STAR_EXP_COST_SLIVER) * Experience).ToString();
    }

    /// <summary>
    /// Stops any running animation first, so only one coroutine moves the bar. Direction comes from
    /// comparing levels, or from the bar's value when the level is the same.
    /// </summary>
    private void FreshProgress(float value, int level)
    {
        StopAllCoroutines();
        if (barLevel < level)
        {
            StartCoroutine(AddProgress(value, level));
        }
        else if (barLevel > level)
        {
            StartCoroutine(MinProgress(value, level));
        }
        else
        {
            if (bar.value < value)
            {
                StartCoroutine(AddProgress(value, level));
            }
            else
            {
                StartCoroutine(MinProgress(value, level));
            }
        }
    }

    /// <summary>
    /// Each step adds 0.02 and waits 0.02 s, then starts itself again. Below the target level, the
    /// bar wraps from 1 to 0 and barLevel rises, holding at 1 when it reaches 6. At the target
    /// level, the bar climbs to value and is clamped there. For example, 0.5 to 1 within one level
    /// takes 25 steps. Does nothing once barLevel is 6.
    /// </summary>
    IEnumerator AddProgress(float value, int level)
    {
        if (barLevel == 6)
        {
        }
        else if (barLevel < level)
        {
            bar.value += 0.02f;
            if (bar.value >= 1)
            {
                barLevel++;
                bar.value = barLevel == 6 ? 1 : 0;
            }
            yield return new WaitForSeconds(0.02f);
            StartCoroutine(AddProgress(value, level));
        }
        else if (barLevel == level)
        {
            if (bar.value < value)
            {
                bar.value += 0.02f;
                if (bar.value >= value)
                {
                    bar.value = value;
                }
                yield return new WaitForSeconds(0.02f);
                StartCoroutine(AddProgress(value, level));
            }
        }
    }

    /// <summary>
    /// Mirror of AddProgress using steps of 0.05. Above the target level, the bar wraps from 0 to 1
    /// and barLevel drops. At the target level, it falls to value and is clamped, and it stops at
    /// once if the bar is already at 0.
    /// </summary>
    IEnumerator MinProgress(float value, int level)
    {
        if (barLevel > level)
        {
            bar.value -= 0.05f;
            if (bar.value <= 0)
            {
                bar.value = 1;
                barLevel--;
            }
            yield return new WaitForSeconds(0.02f);
            StartCoroutine(MinProgress(value, level));
        }
        else if (barLevel == level)
        {
            if (bar.value == 0)
            {
                yield break;
            }
            if (bar.value > value)
            {
                bar.value -= 0.05f;
                if (bar.value <= value)
                {
                    bar.value = value;
                }
                yield return new WaitForSeconds(0.02f);
                StartCoroutine(MinProgress(value, level));
            }
        }
    }


    void OnEnable()
    {
        // Listens for packets only while the panel is enabled.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    private void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            // After the server answers the star-up, the chip grid and header are reset and pending
            // chips cleared. Then the current hero is selected again so stars and bar are
            // recomputed.
            case Opcodes.HERO_UP_STAR_2:
                //重新初始化碎片和武将
                    InitChip();
                Init();
                rewardDic.Clear();
                SelectHero(data);
                break;
        }
    }

    /// <summary>
    /// Green label for the hero's own chip and blue for any other, with the per-unit exp.
    /// </summary>
    private void CreateShow(ItemData itemData)
    {
        GameObject show = NGUITools.AddChild(ChipPosition, ChipNum);
        UILabel label = show.GetComponent<UILabel>();
        if (itemData.mItemPro.mHeroNamePro.tId == data.heroPro.mHeroNamePro.tId)
        {
            label.text = itemData.mItemPro.mHeroNamePro.tStarEatSelfExp + "点经验";
            label.color = Color.green;
        }
        else
        {
            label.text = itemData.mItemPro.mHeroNamePro.tStarEatOtherExp + "点经验";
            label.color = Color.blue;
        }
    }

    private void CreateShow(ItemData itemData, int num)
    {
        GameObject show = NGUITools.AddChild(tweenpanel, ChipNum);
        UILabel label = show.GetComponent<UILabel>();
        if (itemData.mItemPro.mHeroNamePro.tId == data.heroPro.mHeroNamePro.tId)
        {
            label.text = itemData.mItemPro.mHeroNamePro.tStarEatSelfExp * num + "点经验";
            label.color = Color.green;
        }
        else
        {
            label.text = itemData.mItemPro.mHeroNamePro.tStarEatOtherExp * num + "点经验";
            label.color = Color.blue;
        }
    }

    /// <summary>
    /// Clones the clicked entry without its collider so the copy can't be clicked. The copy flies
    /// to tweenpanel while shrinking to zero over 0.7 s and is destroyed when that time ends.
    /// </summary>
    public void InitTween(GameObject go)
    {
        GameObject t = Instantiate(go) as GameObject;
        Destroy(t.GetComponent<BoxCollider>());
        t.transform.parent = tweenpanel.transform;
        t.transform.position = go.transform.position;
        t.transform.localScale = new Vector3(1, 1, 1);
        iTween.MoveTo(t, tweenpanel.transform.position, 0.7f);
        TweenScale scale = t.AddComponent<TweenScale>();
        scale.from = new Vector3(1f, 1f, 1f);
        scale.to = Vector3.zero;
        scale.duration = 0.7f;
        Destroy(t, 0.7f);
    }

}
