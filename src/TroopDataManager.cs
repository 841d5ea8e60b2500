/*
 * Keeps the player's, the enemy's and a custom battle's seat tables, each keyed by seat id, and
 * derives team totals from them. Enemy tables are built from elite, gate or devil-activity config
 * by cloning downloaded gate hero templates, or read from a packet by TroopSeatInit. Seat edits
 * for heroes, equipment and seat swaps check the tables and the kit bag and return an Errcode or
 * log an error. Several builders and ChangeEquip reach the tables through the UserDataManager
 * singleton's troopDataManager rather than through this instance. AdditionData holds stat bonuses:
 * it can be built from a gem effect, raised by equipment level, summed with + and reduced to one
 * battle-power number.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;

/// <summary>
/// 军队类
/// </summary>
public class TroopBattleManager
{
    /// <summary>
    /// Both start null and get new TroopUser instances only from ResetTroopDataManager.
    /// </summary>
    public TroopUser selfTroop = null;
    public TroopUser enemyTroop = null;

    /// <summary>
    /// Player seats keyed by seat id, which matches each record's tSeatId. A seat can hold tHeroId
    /// 0 or a null mHeroData, so readers skip such entries.
    /// </summary>
    public Dictionary<int, TroopSeatData> mTroopSeatDataList = new Dictionary<int, TroopSeatData>();

    /// <summary>
    /// 对应enemy list
    /// </summary>
    public Dictionary<int, TroopSeatData> mEnemyTroopSeatDataList = new Dictionary<int, TroopSeatData>();
    /// <summary>
    /// Rebuilt from scratch by SetCustomTroopSeatData, which clears it first.
    /// </summary>
    public Dictionary<int, TroopSeatData> mCustomGateTroopSeatDataList = new Dictionary<int, TroopSeatData>();

    //计算所有hp值
    public int GetTroopTotalHp(bool isSelf)
    {
        // Sums Hp over the seats in the chosen table that have hero data. Empty seats add nothing,
        // so an empty table gives 0.
        int totalHp = 0;
        Dictionary<int, TroopSeatData> troopList = new Dictionary<int, TroopSeatData>();
        if (isSelf)
        {
            troopList = mTroopSeatDataList;
        }
        else
        {
            troopList = mEnemyTroopSeatDataList;
        }

        foreach (var troop in troopList.Values)
        {
            if (troop.mHeroData == null)
            {
                continue;
            }
            totalHp += troop.mHeroData.Hp;
        }
        return totalHp;
    }

    //获取不同国籍的人数
    public int GetNotThisCountryNum(CountryTypeEnum countryId)
    {
        // Counts player heroes whose country differs from countryId. Seats without hero data are
        // not counted either way.
        int num = 0;
        foreach (var troop in mTroopSeatDataList.Values)
        {
            if (troop.mHeroData == null)
            {
                continue;
            }
            
            if (troop.mHeroData.heroPro.mCountryPro.tId != countryId)
            {
                ++num;
            }
        }
        return num;
    }

    //通过魔域和武将初始化 敌人的数据
    public void InitEnemyTroopByDevilData(ActivityDevilShowData showData)
    {
        //初始化精英关卡数据
        InitEnemyTroopByElitePro(showData.mActivityDevilPro.mElitePro);
        //设置武将血量
        int i = 0;
        // The enemy table has just been rebuilt from the elite config, so these values overwrite
        // the cloned template hp. Entry i belongs to seat i+1, and values for seats without a hero
        // are skipped. Example: hp list [500, 0, 300] with heroes on seats 1 and 3 sets seat 1 to
        // 500 and seat 3 to 300.
        foreach (int hp in showData.mActivityDevilData.mHeroHp)
        {
            if (mEnemyTroopSeatDataList.ContainsKey(i + 1))
            {
                mEnemyTroopSeatDataList[i + 1].mHeroData.tHp = hp;
            }

            ++i;
        }
    }

    //计算队伍战斗力之和
    public int GetSumBattleEffect(bool isSelf = true)
    {

        // Adds each hero's totalAdditionData.GetBattleEffect() over the chosen table, skips seats
        // without hero data, and logs the total.
        Dictionary<int, TroopSeatData> troops = null;
        if (isSelf)
        {
            troops = mTroopSeatDataList;
        }
        else
        {
            troops = mEnemyTroopSeatDataList;
        }
        //累加之和
        int allEffect = 0;
        foreach (var seatData in troops.Values)
        {
            if (seatData.mHeroData == null)
            {
                continue;
            }
            int singleEffect = seatData.mHeroData.totalAdditionData.GetBattleEffect();
            allEffect += singleEffect;
        }
        Debuger.Log("allEffect = " + allEffect);

        return allEffect;
    }

    /// <summary>
    /// Rebuilds the singleton's enemy table from elite config. Index i of mSeatHeroList becomes
    /// seat i+1, and an id of 0 leaves that seat absent. Each hero is a Clone() of its gate hero
    /// template, and each seat starts with an empty equipment map. Example: [0, 101, 0, 205] yields
    /// seats 2 and 4 only.
    /// </summary>
    public void InitEnemyTroopByElitePro(ElitePro elitePro)
    {
        // Clearing first removes seats from an earlier build, and since each index gives a
        // distinct seat id, the Add calls below cannot hit a duplicate key.
        Dictionary<int, TroopSeatData> newTroop = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
        newTroop.Clear();
        for (int i = 0; i < elitePro.mSeatHeroList.Length; ++i)
        {
            int heroId = elitePro.mSeatHeroList[i];//在第i-1个
            if (heroId != 0)
            {
                HeroData data = new HeroData();
                // Both this lookup and the rankerProList lookup below index the dictionaries
                // directly, so an id missing from either throws KeyNotFoundException.
                data = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[heroId].Clone() as HeroData;
                RankerPro rankerPro = Singleton<UserDataManager>.Instance.downLoadDataManager.rankerProList[data.tRankerId];
                TroopSeatData array = new TroopSeatData();
                array.tSeatId = i + 1;
                array.tHeroId = heroId;
                array.mTroopEquipData = new Dictionary<EquipType, TroopEquipData>();
                array.mHeroData = data;
                newTroop.Add(i + 1, array);
            }
        }
    }

    /// <summary>
    /// Uses the same seat mapping as InitEnemyTroopByElitePro. While the gate's cooldown stamp tCd
    /// has not yet passed the synced epoch time, each hero's hp is replaced with the value saved
    /// for that position in mGateHeroHp. Once the stamp is in the past, the template hp stays.
    /// </summary>
    public void InitEnemyTroopByGatePro(GatePro gatePro)
    {
        Dictionary<int, TroopSeatData> newTroop = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
        newTroop.Clear();
        int enemyNum = 0;
        GateData gateData = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData;
        for (int i = 0; i < gatePro.mSeatHeroList.Length; ++i)
        {

            int heroId = gatePro.mSeatHeroList[i];//在第i-1个
            if (heroId != 0)
            {
                HeroData data = new HeroData();
                bool isWeedFight = true;
                // A tCd equal to the current time still counts as within the cooldown, because
                // only a strictly smaller tCd clears isWeedFight.
                if (gateData.tCd < TimeManager.GetEpochSyn())
                {
                    isWeedFight = false;
                }
                data = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[heroId].Clone() as HeroData;
                if (isWeedFight)
                {
                    // Indexed by the same position i as mSeatHeroList, so the saved list must
                    // cover every position that holds a hero.
                    data.tHp = gateData.mGateHeroHp[i];
                }
                RankerPro rankerPro = Singleton<UserDataManager>.Instance.downLoadDataManager.rankerProList[data.tRankerId];
                TroopSeatData array = new TroopSeatData();
                array.tSeatId = i + 1;
                array.tHeroId = heroId;
                array.mTroopEquipData = new Dictionary<EquipType, TroopEquipData>();
                array.mHeroData = data;
                newTroop.Add(i + 1, array);
                enemyNum++;
            }
        }
    }

    /// <summary>
    /// Searches only the player table and returns true at the first seat with a matching tHeroId.
    /// With heroId 0 it returns true whenever some seat is empty.
    /// </summary>
    public bool IsHeroInTroop(int heroId)
    {
        foreach (var troop in mTroopSeatDataList.Values)
        {
            if (troop.tHeroId == heroId)//有注入
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Adds RequireForage from each seat with a non-zero tHeroId. It relies on such seats having
    /// mHeroData set. EnsureAddRanker checks this total against the player's forage.
    /// </summary>
    public int RequireTotalForage
    {
        get
        {
            int num = 0;
            foreach (var troop in mTroopSeatDataList.Values)
            {
                if (troop.tHeroId != 0)
                {
                    num += troop.mHeroData.RequireForage;
                }
            }
            return num;
        }
    }

    //计算所有武将需要加点的数量之和
    public int RequireTotalRanker
    {
        get
        {
            // Same pattern as RequireTotalForage, over RequireRanker.
            int num = 0;
            foreach (var troop in mTroopSeatDataList.Values)
            {
                if (troop.tHeroId != 0)
                {
                    num += troop.mHeroData.RequireRanker;
                }
            }
            return num;
        }
    }

    /// <summary>
    /// Walks every equipment slot of every player seat and matches by tEquipId. Slots with null
    /// mEquipData are skipped.
    /// </summary>
    public bool IsEquipInTroop(int equipId)
    {
        foreach (var troop in mTroopSeatDataList.Values)
        {
            foreach (var equipData in troop.mTroopEquipData.Values)
            {
                if(equipData.mEquipData == null)
                {
                    continue;
                }
                if (equipData.mEquipData.tEquipId == equipId)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Checks in order that the seat exists and that it has a slot of this type. Then it either
    /// unequips (equipId 0) or equips a kit-bag item whose type matches the slot and that is not
    /// already in it. The slot fields change only after every check passes, so each error code
    /// leaves the data as it was.
    /// </summary>
    public Errcode ChangeEquip(int seatId, EquipType equipType, int equipId)
    {
        TroopBattleManager troopManager = Singleton<UserDataManager>.Instance.troopDataManager;
        if (!troopManager.mTroopSeatDataList.ContainsKey(seatId))
        {
            return Errcode.ERR_TROOP_SEAT_ID_ERR;
        }
        TroopSeatData troopSeatData = troopManager.mTroopSeatDataList[seatId];
        if (!troopSeatData.mTroopEquipData.ContainsKey(equipType))
        {
            return Errcode.ERR_TROOP_EQUIP_TYPE_ERR;
        }
        TroopEquipData troopEquipData = troopSeatData.mTroopEquipData[equipType];
        if (equipId == 0)
        {
            KitBagDataManager mKitBagDataManager = Singleton<UserDataManager>.Instance.mKitBagDataManager;
            // The check uses >= rather than ==, so a bag at or above its maximum blocks
            // unequipping. Example: 50 of 50 used returns ERR_KIT_BAG_FULL.
            if (mKitBagDataManager.GetNowKitBagNum() >= mKitBagDataManager.GetMaxKitBagNum())
            {
                return Errcode.ERR_KIT_BAG_FULL;
            }
            troopEquipData.mEquipData = null;
            troopEquipData.mIsHaveEquip = false;
        }
        else
        {
            if (!Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList.ContainsKey(equipId))
            {
                return Errcode.ERR_KIT_BAG_EQUIP_NOT_FOUND;
            }
            EquipData equipData = Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[equipId];
            if (equipData.mEquipPro.tType != equipType)
            {
                return Errcode.ERR_TROOP_EQUIP_TYPE_MATCH;
            }
            // Equipping the item already in this slot is reported as ERR_TROOP_EQUIP_REPEAT_IN. A
            // different item simply replaces the slot's reference.
            if (troopEquipData.mEquipData != null && troopEquipData.mEquipData.tEquipId == equipId)
            {
                return Errcode.ERR_TROOP_EQUIP_REPEAT_IN;
            }
            troopEquipData.mEquipData = equipData;
            troopEquipData.mIsHaveEquip = true;
        }
		return Errcode.PROC_CLIENT_SUCCESS;
    }

    //更换武将
    public Errcode HeroChange(int seatId, int heroId)
    {
        // The seat must already exist; this method never creates seats.
        if (!mTroopSeatDataList.ContainsKey(seatId))
        {
            return Errcode.ERR_TROOP_SEAT_ID_ERR;
        }
        TroopSeatData troopSeatData = mTroopSeatDataList[seatId];
        if (heroId == 0)//可以卸下武将,但是必须有人留在队伍里
        {
            // Removal is allowed only if another seat still holds a hero, and the seat being
            // emptied is excluded from the search. Example: with heroes only on seat 3, clearing
            // seat 3 returns ERR_TROOP_HERO_EMERTY.
            bool isCanReduce = false;
            foreach (var troop in mTroopSeatDataList.Values)
            {
                if (troop.tHeroId != 0
                    && troop.tSeatId != seatId)
                {
                    isCanReduce = true;
                    break;
                }
            }
            if (!isCanReduce)
            {
                return Errcode.ERR_TROOP_HERO_EMERTY;
            }
            troopSeatData.mHeroData = null;
        }
        else
        {
            //是否和同places里其他武将重名
            if (!Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.ContainsKey(heroId))
            {
                return Errcode.ERR_HERO_ID_NOT_EXIST;
            }
            HeroData newHeroData = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[heroId];
            // Rejects a hero already seated anywhere, including on this seat. It also rejects a
            // hero sharing tHeroNameProId with a hero on another seat. A same-name hero on the
            // target seat itself may be replaced.
            foreach (var troop in mTroopSeatDataList.Values)
            {
                if (troop.tHeroId != 0)
                {
                    if (troop.tHeroId == heroId)
                    {
                        return Errcode.ERR_TROOP_HERO_NAME_REPEAT;
                    }
                    // Indexes heroDataList directly, so every seated hero id must exist there.
                    HeroData oldHeroData = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[troop.tHeroId];
                    if (oldHeroData.heroPro.tHeroNameProId == newHeroData.heroPro.tHeroNameProId 
                        && troop.tSeatId != seatId)
                    {
                        return Errcode.ERR_TROOP_HERO_NAME_REPEAT;
                    }
                }
            }
            troopSeatData.mHeroData = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[heroId];

        }
        // Written last, after every check, so a rejected change leaves the seat untouched; 0 marks
        // the seat empty.
        troopSeatData.tHeroId = heroId;
        return Errcode.PROC_CLIENT_SUCCESS;
    }

    /// <summary>
    /// Moves the hero on srcSeatId to an absent desSeatId, or swaps the two records when desSeatId
    /// exists. The source must hold a hero and the destination must be 1 to 9; a failure is only
    /// logged. Both keys are removed before re-adding, so each key keeps matching its record's
    /// tSeatId. Example: seat 2 holding A and seat 5 holding B end with key 2 holding B and key 5
    /// holding A.
    /// </summary>
    public void ChangeSeat(int srcSeatId,int desSeatId)
    {
        Dictionary<int, HeroData> mHeroDataList = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList;
        if (!mTroopSeatDataList.ContainsKey(srcSeatId))
        {
            Debuger.LogError("ChangeSeat srcSeatId not found srcSeatId = " + srcSeatId);
            return;
        }
        TroopSeatData tmpTroopSeatData = mTroopSeatDataList[srcSeatId];
        if (tmpTroopSeatData.tHeroId == 0)
        {
            Debuger.LogError("ChangeSeat srcSeatId has not hero, srcSeatId = " + srcSeatId);
            return;
        }
        if (desSeatId <= 0 || desSeatId > 9)
        {
            Debuger.LogError("ChangeSeat desSeatId err, desSeatId = " + desSeatId);
            return;
        }
        if (!mTroopSeatDataList.ContainsKey(desSeatId))
        {
            //空位
            TroopSeatData newTroopSeatData = tmpTroopSeatData;
            // The same record object moves; only its seat id and dictionary key change.
            newTroopSeatData.tSeatId = desSeatId;
            mTroopSeatDataList.Remove(srcSeatId);
            mTroopSeatDataList[newTroopSeatData.tSeatId] = newTroopSeatData;
        }
        else
        {
            TroopSeatData newTroopSeatData = mTroopSeatDataList[desSeatId];
            newTroopSeatData.tSeatId = srcSeatId;
            tmpTroopSeatData.tSeatId = desSeatId;

            mTroopSeatDataList.Remove(srcSeatId);
            mTroopSeatDataList.Remove(desSeatId);
            mTroopSeatDataList[newTroopSeatData.tSeatId] = newTroopSeatData;
            mTroopSeatDataList[tmpTroopSeatData.tSeatId] = tmpTroopSeatData;
        }
    }

    /// <summary>
    /// Reads seats from a packet into the player table (selfOrEnemy true) or the enemy table,
    /// resolving hero ids against the matching hero list. After an Int32 count, each seat is Int32
    /// values in order: seat id, hero id, four values for the weapon, defend, hp and ranker slots,
    /// then tRankerNum. Without isNeedClear, seats absent from the packet stay and existing records
    /// are updated in place.
    /// </summary>
    public void TroopSeatInit(BinaryReader br, bool selfOrEnemy, bool isNeedClear)
    {
        Dictionary<int, TroopSeatData> troop;
        Dictionary<int, HeroData> mHeroDataList = null;

        if (selfOrEnemy)
        {
            troop = mTroopSeatDataList;
            mHeroDataList = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList;

        }
        else
        {
            troop = mEnemyTroopSeatDataList;
            mHeroDataList = Singleton<UserDataManager>.Instance.heroDataManager.mEmeryHeroDataList;
        }

        if (isNeedClear)
        {
            troop.Clear();
        }

        int num = br.ReadInt32();
        for (int i = 0; i < num; ++i)
        {
            TroopSeatData array;
            int placeId = br.ReadInt32();
            if (troop.ContainsKey(placeId))
            {
                array = troop[placeId];
            }
            else
            {
                array = new TroopSeatData();
                array.tSeatId = placeId;
            }
            array.tHeroId = br.ReadInt32();
            // Reset before the lookup, so an unknown hero id leaves it null rather than keeping
            // the previous hero, while tHeroId still holds the id.
            array.mHeroData = null;
            if (array.tHeroId != 0)
            {
                if (mHeroDataList.ContainsKey(array.tHeroId))
                {
                    array.mHeroData = mHeroDataList[array.tHeroId];
                }
                else
                {
                    Debuger.LogError("TroopSeatInit heroData not fond, heroId = " + array.tHeroId);
                }
            }
            // These four reads must stay in this order and come before tRankerNum to match the
            // packet layout.
            array.AddTroopEquipData(EquipType.EQUIP_TYPE_WEAPON, br.ReadInt32(), selfOrEnemy);
            array.AddTroopEquipData(EquipType.EQUIP_TYPE_DEFEND, br.ReadInt32(), selfOrEnemy);
            array.AddTroopEquipData(EquipType.EQUIP_TYPE_HP, br.ReadInt32(), selfOrEnemy);
            array.AddTroopEquipData(EquipType.EQUIP_TYPE_RANKER, br.ReadInt32(), selfOrEnemy);

            array.tRankerNum = br.ReadInt32();
            // Stored under the record's tSeatId, which equals placeId for new records.
            troop[array.tSeatId] = array;

        }

    }

    /// <summary>
    /// Returns the first record in enumeration order whose tHeroId matches, or null. With heroId 0
    /// it returns an empty seat if one exists.
    /// </summary>
    public TroopSeatData GetTroopSeatDataByHeroId(int heroId,bool isSelf)
    {
        Dictionary<int, TroopSeatData> usedTroop = null;
        if (isSelf)
        {
            usedTroop = mTroopSeatDataList;
        }
        else
        {
            usedTroop = mEnemyTroopSeatDataList;
        }

        foreach (var troop in usedTroop.Values)
        {
            if (troop.tHeroId == heroId)
            {
                return troop;
            }
        }
        return null;
    }



    /// <summary>
    /// Replaces only the two TroopUser objects; the seat dictionaries keep their contents.
    /// </summary>
    public void ResetTroopDataManager()
    {
        selfTroop = new TroopUser();
        enemyTroop = new TroopUser();
    }

    /// <summary>
    /// True when every occupied player seat has tRankerNum at least its hero's Leader, and an empty
    /// table counts as full. Example: one seat with Leader 10 and tRankerNum 8 gives false.
    /// </summary>
    public bool IsTroopRankerFull()
    {
        foreach (var item in mTroopSeatDataList.Values)
        {
            if (item.tHeroId != 0 && item.tRankerNum < item.mHeroData.Leader)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Builds the custom battle table like the elite builder: index i becomes seat i+1, heroes are
    /// cloned gate templates marked mIsSelf, and unknown ids are logged and skipped. Then, for each
    /// non-zero seat in mSelfSeatList, it takes identity and rank fields from the player's seated
    /// heroes, in the player table's enumeration order. It returns early once the player's heroes
    /// run out.
    /// </summary>
    public void SetCustomTroopSeatData(int customGateProId)
    {
        // An id of 0 returns before clearing, so the previous custom table is left unchanged.
        if (customGateProId == 0)
        {
            Debuger.Log("不是定制战斗！");
            return;
        }

        CustomGatePro customPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mCustomGateProList[customGateProId];
        Dictionary<int, TroopSeatData> newTroop = Singleton<UserDataManager>.Instance.troopDataManager.mCustomGateTroopSeatDataList;
        newTroop.Clear();
        for (int i = 0; i < customPro.mSeatHeroList.Length; ++i)
        {

            int heroId = customPro.mSeatHeroList[i];//在第i-1个
            if (heroId != 0)
            {
				if (Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData.ContainsKey(heroId)) {
	                HeroData data = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[heroId].Clone() as HeroData;
	                data.mIsSelf = true;
	                TroopSeatData array = new TroopSeatData();
	                array.tSeatId = i + 1;
	                array.tHeroId = heroId;
	                array.mTroopEquipData = new Dictionary<EquipType, TroopEquipData>();
	                array.mHeroData = data;
	                newTroop.Add(i + 1, array);
				}
				else 
				{
					Debuger.LogError("GateHeroProData 不存在武将 id：" + heroId);
					continue;
				}
            }
        }


        //加载出将席武将数据
        List<HeroData> tmpHeroDataList = new List<HeroData>();
        foreach (var item in mTroopSeatDataList.Values)
        {
            if (item.mHeroData != null && item.tHeroId != 0)
            {
                tmpHeroDataList.Add(item.mHeroData);
            }
        }

        // Index into tmpHeroDataList. It advances only when a listed seat exists in the custom
        // table, so zero or missing seats do not use up a player hero. Example: self seats [2, 0,
        // 7] with two player heroes put the first on seat 2 and the second on seat 7.
        int tmpHeroData = 0;
        foreach (var seatId in customPro.mSelfSeatList)
        {
            if (seatId != 0)
            {
                if (newTroop.ContainsKey(seatId))
                {
                    if (tmpHeroData >= tmpHeroDataList.Count)
                    {
                        return;
                    }
                    // Only these five fields come from the player's hero; the rest of the cloned
                    // template stays as configured.
                    newTroop[seatId].mHeroData.tHeroProId = tmpHeroDataList[tmpHeroData].tHeroProId;
                    newTroop[seatId].mHeroData.heroPro = tmpHeroDataList[tmpHeroData].heroPro;
                    newTroop[seatId].mHeroData.tRankerId = tmpHeroDataList[tmpHeroData].tRankerId;
                    newTroop[seatId].mHeroData.mRankerPro = tmpHeroDataList[tmpHeroData].mRankerPro;
                    newTroop[seatId].mHeroData.mRankerData = tmpHeroDataList[tmpHeroData].mRankerData;
                    newTroop[seatId].mHeroData.isShowFlag = true;
                    ++tmpHeroData;
                }
                else
                {
                    Debuger.LogError("customGatePro Error heroSeatId has no data + tid = " + customPro.tId + "seatid = " + seatId);
                }
            }
        }


    }

    /// <summary>
    /// Returns true when the muscle attribute covers needMuscle. Otherwise it shows a purchase
    /// prompt with the gold cost from RecoverMuscleNeedGold and the configured buy amount, hands it
    /// USER_MUSCLE_BUY as the callback, and returns false. GetAttr's -1 for an invalid attribute
    /// also fails any non-negative need.
    /// </summary>
    public bool IsUserCanFighting(int needMuscle)
    {
        int curMuscle = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
        if (curMuscle < needMuscle)
        {
            int needGold = Singleton<UserDataManager>.Instance.mUserAttr.RecoverMuscleNeedGold();
            int buyMuscleNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_NUM);
            string tips = "体力不足,是否花费[FF0000]{0}[-]元宝购买[00FF00]{1}[-]点体力?";
            GlobalModule.Instance.ShowTips(string.Format(tips, needGold, buyMuscleNum), Singleton<SendPacket>.Instance.USER_MUSCLE_BUY);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sends RANKER_INC_HAND only when IsRequestEnough reports enough forage for
    /// RequireTotalForage, and it passes itself as the callback.
    /// </summary>
    private void EnsureAddRanker()
    {
        if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_FORAGE, RequireTotalForage, EnsureAddRanker))
        {
            Singleton<SendPacket>.Instance.RANKER_INC_HAND();
        }
    }
}//end class TroopBattleManager
/// <summary>
/// 附加属性数据类
/// </summary>
public class AdditionData
{
    /// <summary>
    /// Every field starts at 0. SetEquipCal leaves zero fields unchanged, so only fields set by a
    /// source grow with level.
    /// </summary>
    public int atkGrowUp = 0;     //进攻成长
    public int defendGrowUp = 0;  //防御成长
    public int hpGrowUp = 0;      //生命成长
    public int leader = 0;        //统帅
    public int atk = 0;           //进攻
    public int defend = 0;        //防御
    public int hp = 0;            //生命
    public int atkSort = 0;       //白刃攻击增加
    public int hitRate = 0;       //命中增加
    public int critRate = 0;      //暴击增加
    public int avoidRate = 0;     //闪避增加
    public int skillCritRate = 0; //法术暴击增加
    public int minHurt = 0;       //伤害最小值
    public int blockRateRate = 0; //格挡增加
    public int turnAtkRate = 0;   //回合出手

    public int linkHitRate = 0;     //连击
    public float suckBlood = 0;       //吸血
    public int skillLinkRate = 0;   //法术连击增加
    public float skillImmunityBadEffect = 0;  //法术免疫几率增加

    public AdditionData()
    {

    }

    /// <summary>
    /// Sets one field from one gem effect, starting from all zeros. GEM_EFFECT_ADD_REVIVE and
    /// unlisted types leave every field at 0. Example: tValue1 250 gives avoidRate 25 under
    /// ADD_AVOID, or suckBlood 0.25 under SUCK_BLOOD. A tValue1 of 9 under a 0.1 factor truncates
    /// to 0.
    /// </summary>
    public AdditionData(GemEffectPro mGemEffectPro)
    {
        switch (mGemEffectPro.effectType)
        {
            case GemEffectTypeEnum.GEM_EFFCET_SUCK_BLOOD:
                suckBlood += mGemEffectPro.tValue1 * 0.001f;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_ATK:
                atk += mGemEffectPro.tValue1;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_ATKSORT:
                atkSort += mGemEffectPro.tValue1;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_AVOID:
                avoidRate += (int)(mGemEffectPro.tValue1 * 0.1f);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_BLOCKRATE:
                blockRateRate += (int)(mGemEffectPro.tValue1 * 0.1f);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_CRITRATE:
                critRate += (int)(mGemEffectPro.tValue1 * 0.1f);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_DEFEND:
                defend += mGemEffectPro.tValue1;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_HITLINKRATE:
                linkHitRate += (int)(mGemEffectPro.tValue1 * 0.1f);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_HITRATE:
                hitRate += (int)(mGemEffectPro.tValue1 * 0.1f);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_HP:
                hp += mGemEffectPro.tValue1;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_LEADER:
                leader += mGemEffectPro.tValue1;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_MINHURT:
                minHurt += mGemEffectPro.tValue1;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_REVIVE:
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_SKILLCRITRATE:
                skillCritRate += (int)(mGemEffectPro.tValue1 * 0.1f);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_SKILLLINKRATE:
                skillLinkRate += (int)(mGemEffectPro.tValue1 * 0.1f);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_IMMUNITYBADEFFECT:
                skillImmunityBadEffect += mGemEffectPro.tValue1 * 0.001f;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_TURNATKRATE:
                turnAtkRate += (int)(mGemEffectPro.tValue1 * 0.1f);
                break;
        }
    }

    /// <summary>
    /// Raises every non-zero field by (lv - 1) * args, so level 1 changes nothing. Example: atk 40,
    /// lv 5, args 3 gives 40 + 12 = 52. Calling it twice applies the increase twice.
    /// </summary>
    public void SetEquipCal(int lv, int args)
    {
        SetEquipCal(ref atkGrowUp, lv, args);
        SetEquipCal(ref defendGrowUp, lv, args);
        SetEquipCal(ref hpGrowUp, lv, args);
        SetEquipCal(ref leader, lv, args);
        SetEquipCal(ref atk, lv, args);
        SetEquipCal(ref defend, lv, args);
        SetEquipCal(ref hp, lv, args);
        SetEquipCal(ref atkSort, lv, args);
        SetEquipCal(ref hitRate, lv, args);
        SetEquipCal(ref critRate, lv, args);
        SetEquipCal(ref avoidRate, lv, args);
        SetEquipCal(ref skillCritRate, lv, args);
        SetEquipCal(ref minHurt, lv, args);
        SetEquipCal(ref blockRateRate, lv, args);
        SetEquipCal(ref turnAtkRate, lv, args);
        SetEquipCal(ref linkHitRate, lv, args);
        SetEquipCal(ref suckBlood, lv, args);
        SetEquipCal(ref skillLinkRate, lv, args);
        SetEquipCal(ref skillImmunityBadEffect, lv, args);
    }

    private void SetEquipCal(ref int changeValue, int lv, int args)
    {
        if (changeValue != 0)
        {
            changeValue += (lv - 1) * args;
        }
    }

    /// <summary>
    /// The int product is added to the float whole, so suckBlood 0.25 with lv 3 and args 1 becomes
    /// 2.25.
    /// </summary>
    private void SetEquipCal(ref float changeValue, int lv, int args)
    {
        if (changeValue != 0)
        {
            changeValue += (lv - 1) * args;
        }
    }

    /// <summary>
    /// Writes most fields in one line to the error log channel.
    /// </summary>
    public void ShowEffect()
    {
        AdditionData tmp = this;
        Debuger.LogError("tmp.atkGrowUp = " + tmp.atkGrowUp
        + " tmp.defendGrowUp = " + tmp.defendGrowUp
        + " tmp.hpGrowUp = " + tmp.hpGrowUp
        + " tmp.leader = " + tmp.leader
        + " tmp.atk = " + tmp.atk
        + " tmp.defend = " + tmp.defend
        + " tmp.h = " + tmp.hp
        + " atkSort = " + tmp.atkSort
        + " tmp.hitRate = " + tmp.hitRate
        + " tmp.critRate = " + tmp.critRate
        + "  tmp.avoidRate = " + tmp.avoidRate
        + " tmp.skillCritRate = " + tmp.skillCritRate
        + " tmp.skillCritRate = " + tmp.skillCritRate
        + " tmp.minHurt = " + tmp.minHurt
        + " tmp.blockRateRate = " + tmp.blockRateRate
        + " tmp.turnAtkRate = " + tmp.turnAtkRate);
    }

    /// <summary>
    /// Lists current values without the three GrowUp fields.
    /// </summary>
    public override string ToString()
    {
        return "leader:" + leader +
        " atk:" + atk +
        " defend:" + defend +
        " hp:" + hp +
        " atkSort:" + atkSort +
        " hitRate:" + hitRate +
        " critRate:" + critRate +
        " avoidRate:" + avoidRate +
        " skillCritRate:" + skillCritRate +
        " minHurt:" + minHurt +
        " blockRateRate:" + blockRateRate +
        " turnAtkRate:" + turnAtkRate +
        " linkRate:" + linkHitRate +
        " suckBlood:" + suckBlood +
        " skillLinkRate:" + skillLinkRate + 
        " skillImmunityBadEffect:" + skillImmunityBadEffect;
    }

    /// <summary>
    /// Every field is an int or float, so the memberwise copy shares no state with the original.
    /// </summary>
    public AdditionData Clone()
    {
        return MemberwiseClone() as AdditionData;
    }

    /// <summary>
    /// Computes (selfRate / 100) × (hp × args1 / 1000 + atk × args2 / 1000 + defend) × args3 / 1000
    /// in float and truncates. Example: selfRate 20, hp 1000, atk 200, defend 50 and args 500,
    /// 1000, 2000 give 0.2 × 750 × 2 = 300.
    /// </summary>
    private int GetBattleEffectCal(int selfRate, int args1, int args2, int args3)
    {
        return (int)((selfRate / 100.0f) * ((float)hp * args1 / 1000.0f + (float)atk * args2 / 1000.0f + defend) * args3 / 1000.0f);
    }

    /// <summary>
    /// Sums ten parts, reading every coefficient from downloaded int config on each call. hp, atk,
    /// defend, minHurt and atkSort each become value × coefficient / 1000 in integer division. The
    /// crit, avoid, block, hit and skill-crit rates go through GetBattleEffectCal, weighted by this
    /// object's own hp, atk and defend. Example: hp 2000 with a coefficient of 500 gives hpPower
    /// 1000.
    /// </summary>
    public int GetBattleEffect()
    {
        DownLoadDataManger data = Singleton<UserDataManager>.Instance.downLoadDataManager;


        //通过生命属性得到的战斗力
        int hpPower = hp * data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_HP_ARGS) / 1000;

        //通过攻击力得到战斗力
        int atkPower = atk * data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_ATK_ARGS) / 1000;

        //通过防御力得到战斗力
        int defendPower = defend * data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_DEFEND_ARGS) / 1000;

        //通过暴击率得到战斗力
        int critRatePower = GetBattleEffectCal(critRate,
            data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_CRIT_RATE_AGRS1),
            data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_CRIT_RATE_AGRS2),
            data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_CRIT_RATE_AGRS3)); ;

        //通过闪避率得到战斗力 
        int avoidRatePower = GetBattleEffectCal(avoidRate,
            data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_AVOID_RATE_ARGS1),
            data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_AVOID_RATE_ARGS2),
            data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_AVOID_RATE_ARGS3));

        //通过格挡率得到战斗力
        int blockRatePower = GetBattleEffectCal(blockRateRate,
            data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_BLOCK_RATE_ARGS1),
            data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_BLOCK_RATE_ARGS2),
            data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_BLOCK_RATE_ARGS3));

        //通过命中得到战斗力  vc->clent 已经扩大10倍
        int tmpHitRate = (int)(hitRate - data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_HIT_RATE_ARGS1) / 10.0f);
        // Hit rate first has HIT_RATE_ARGS1 / 10 subtracted and is truncated, so only hit rate
        // above that baseline adds power, and a lower value gives negative power. Example: hitRate
        // 95 with ARGS1 900 leaves 5.
        int hitRatePower = GetBattleEffectCal(tmpHitRate,
            data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_HIT_RATE_ARGS2),
            data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_HIT_RATE_ARGS3),
            data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_HIT_RATE_ARGS4));

        //通过最小伤害的伤害得到战斗力
        int minHurtPower = minHurt * data.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_MIN_HURT_ARGS1) / 1000;

        //通过技能暴击得到战斗力
        int skillCritRatePower = GetBattleEffectCal(skillCritRate,
            data.GetIntProValue(IntProEnum.INT_BATTLE_SKILL_SCRIT_RATE_ARGS1),
            data.GetIntProValue(IntProEnum.INT_BATTLE_SKILL_SCRIT_RATE_ARGS2),
            data.GetIntProValue(IntProEnum.INT_BATTLE_SKILL_SCRIT_RATE_ARGS3));

        // 通过技能攻击得到战斗力
        int skillAtkPower = atkSort * data.GetIntProValue(IntProEnum.INT_BATTLE_SKILL_ATK_SORT_ARGS) / 1000;

        // Each part was already truncated to int, so small contributions can become 0 before this
        // sum.
        int allPower = hpPower + atkPower + defendPower + critRatePower + avoidRatePower + blockRatePower + hitRatePower
            + minHurtPower + skillCritRatePower + skillAtkPower;

        return allPower;
    }

    /// <summary>
    /// Returns a new object with every field summed pairwise and leaves both operands unchanged. A
    /// null operand throws NullReferenceException.
    /// </summary>
    public static AdditionData operator +(AdditionData a, AdditionData b)
    {
        return new AdditionData
        {
            atkGrowUp = a.atkGrowUp + b.atkGrowUp,
            leader = a.leader + b.leader,
            atk = a.atk + b.atk,
            defend = a.defend + b.defend,
            defendGrowUp = a.defendGrowUp + b.defendGrowUp,
            hp = a.hp + b.hp,
            hpGrowUp = a.hpGrowUp + b.hpGrowUp,
            atkSort = a.atkSort + b.atkSort,
            hitRate = a.hitRate + b.hitRate,
            critRate = a.critRate + b.critRate,
            avoidRate = a.avoidRate + b.avoidRate,
            skillCritRate = a.skillCritRate + b.skillCritRate,
            minHurt = a.minHurt + b.minHurt,
            blockRateRate = a.blockRateRate + b.blockRateRate,
            turnAtkRate = a.turnAtkRate + b.turnAtkRate,
            linkHitRate = a.linkHitRate + b.linkHitRate,
            suckBlood = a.suckBlood + b.suckBlood,
            skillLinkRate = a.skillLinkRate + b.skillLinkRate,
            skillImmunityBadEffect = a.skillImmunityBadEffect + b.skillImmunityBadEffect
        };
    }
}//end class AdditionData
