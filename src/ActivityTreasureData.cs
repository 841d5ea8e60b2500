/*
 * Holds one player's treasure-activity state and resolves its ids against the tables on
 * UserDataManager.Instance. Missing configuration mostly yields a logged error and null. The
 * reward lookup instead returns a fresh empty object. The life and limit checks build on the
 * chest-type lookup. The elite and enemy readers reuse the generic event values, whose meaning
 * depends on the current event's type.
 */
using com.game.module.test;

/// <summary>
/// Enemy details that GetEnemyUserInfo unpacks from the current event's values.
/// </summary>
public class TreasureEventEnemyUserInfo
{
    public int mEnemyUserId;
    public int mEnemyLv;
    public HeroPro mEnemyHeroPro;
    public string mEnemyNickName;
}

public class ActivityTresaureData
{
    public int tTreasureProId;
    public int tTreasureSliverProId;//宝箱类型
    public int tSearchNum;          //探索次数
    public int tDesdNum;			//死亡次数
    public int tIsGetReward;	    //是否领取奖励 1.是 0.否
    public int tSliver;             //银币
    public int tIsOpen;				//是否开启开启宝箱 1开启 0未开启
    public int tEventId;            //当前事件id
    public int tEventValue1;	    //事件值1
    public int tEventValue2;		//事件值2
    public int tEventValue3;		//事件值3
    public string tValueStr1;        //备用
    public string tValueStr2;        //备用

    /// <summary>
    /// An unknown tTreasureProId gives a new empty reward object instead of null, so callers can
    /// iterate its list directly.
    /// </summary>
    public ActivityTreasureRewardData GetActivityTreasureReward()
    {
        if (UserDataManager.Instance.mActivityDataManager.mActivityTreasureRewardList.ContainsKey(tTreasureProId))
        {
            return UserDataManager.Instance.mActivityDataManager.mActivityTreasureRewardList[tTreasureProId];
        }
        return new ActivityTreasureRewardData();
    }

    public ActivityTreasureSliverPro GetActivityTreasureSliverPro()
    {
        if (UserDataManager.Instance.downLoadDataManager.mActivityTreasureSliverProList.ContainsKey(tTreasureSliverProId))
        {
            return UserDataManager.Instance.downLoadDataManager.mActivityTreasureSliverProList[tTreasureSliverProId];
        }
        Debuger.LogError("ActivityTreasureSliverPro not found, ActivityTreasureSliverProId = " + tTreasureSliverProId);
        return null;
    }

    /// <summary>
    /// Remaining lives are the chest type's death allowance minus deaths so far, e.g. tOverDeadNum
    /// 3 and tDesdNum 1 give 2; a missing chest type gives 0.
    /// </summary>
    public int GetNowLife()
    {
        ActivityTreasureSliverPro pro = GetActivityTreasureSliverPro();
        if (pro == null)
        {
            return 0;
        }
        return pro.tOverDeadNum - tDesdNum;
    }

    //是否达到活动次数上限
    public bool IsOver()
    {
        // A missing chest type makes GetNowLife return 0, so it counts as over too; otherwise the
        // run ends when lives reach zero or tSearchNum reaches tOverSearchNum.
        if (GetNowLife() <= 0)
        {
            return true;
        }
        ActivityTreasureSliverPro pro = GetActivityTreasureSliverPro();
        if (pro != null && tSearchNum >= pro.tOverSearchNum)
        {
            return true;
        }
        return false;

    }

    public ActivityTreasureEventPro GetActivityTreasureEventPro()
    {
        // Id 0 means there is no current event, so it returns null without logging.
        if (tEventId == 0)
        {
            return null;
        }
        if (UserDataManager.Instance.downLoadDataManager.mActivityTreasureEventProList.ContainsKey(tEventId))
        {
            return UserDataManager.Instance.downLoadDataManager.mActivityTreasureEventProList[tEventId];
        }
        Debuger.LogError("GetActivityTreasureEventPro pro obj not found, ActivityTreasureEventProId = " + tEventId);
        return null;
    }

    public ElitePro GetElitePro()
    {
        ActivityTreasureEventPro pro = GetActivityTreasureEventPro();
        if (pro == null)
        {
            Debuger.LogError("Treasure GetElitePro, event obj not found");
            return null;
        }
        // A wrong event type is only logged; the lookup still goes on with tEventValue1 as the
        // elite id.
        if (pro.tType != TreasureEventEnum.TREASURE_EVENT_SEE_MONSTER)
        {
            Debuger.LogError("Treasure GetElitePro, eventType err, eventType = " + pro.tType + " eventId = " + pro.tId);
        }

        if (!UserDataManager.Instance.downLoadDataManager.mAllEliteProList.ContainsKey(tEventValue1))
        {
            Debuger.LogError("Treasure GetElitePro, elitePro not found, eliteProId = " + tEventValue1);
            return null;
        }
        return UserDataManager.Instance.downLoadDataManager.mAllEliteProList[tEventValue1];
    }

    public TreasureEventEnemyUserInfo GetEnemyUserInfo()
    {
        // The three event values are read here as enemy user id, level and hero id, and tValueStr1
        // as the nickname; the hero is resolved through GetHeroPro.
        return new TreasureEventEnemyUserInfo
        {
            mEnemyUserId = tEventValue1,
            mEnemyLv = tEventValue2,
            mEnemyHeroPro = UserDataManager.Instance.downLoadDataManager.GetHeroPro(tEventValue3),
            mEnemyNickName = tValueStr1
        };
    }
}
