/*
 * Parses tab-separated table rows into record classes and keeps ranker state sent by the server.
 * Each parsing constructor splits one line on tabs and reads the columns in a fixed order,
 * advancing an index after every read. Several constructors resolve ids against tables held by
 * UserDataManager.Instance.downLoadDataManager, so those tables must be loaded before the rows
 * that point at them. RankerDataManager fills two dictionaries from a BinaryReader, one for the
 * player and one for an enemy. RankerData turns talent levels into stat values, and the show-data
 * classes build display strings and sorted lists from both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// One row of the purchase-count table: which GoldExchangePro it uses, how many can be bought, the
/// gold cost and the required VIP level, read from four tab-separated columns.
/// </summary>
public class GoldExchangeNumPro
{
    public int tGoldExchangeProId;
    public int tBuyNum;
    public int tCostGold;
    public int tNeedVipLv;

    /// <summary>
    /// Resolved from tGoldExchangeProId at parse time; it stays null when that id is not yet in
    /// mGoldExchangeProDic.
    /// </summary>
    public GoldExchangePro goldExchangePro;

    public GoldExchangeNumPro()
    {
    }

    /// <summary>
    /// A row with fewer than four columns is logged and the constructor returns early, leaving
    /// every int at 0 and goldExchangePro null. A column that fails int.TryParse is logged and its
    /// field is set to 0, and parsing goes on with the next column.
    /// </summary>
    public GoldExchangeNumPro(string text)
    {
        string[] dataList = text.Split('\t');
        int needSplitLen = 4;
        if (dataList.Length < needSplitLen)
        {
            Debuger.LogError(" GoldExchangeNumPro Error need " + needSplitLen + "row but only " + dataList.Length);
            return;
        }
        int index = 0;
        string logStr = "Load GoldExchangeNumPro error where {0} : {1} not {2}";
        if (!int.TryParse(dataList[index++].Trim(), out tGoldExchangeProId))
            Debuger.LogError(string.Format(logStr, "tGoldExchangeProId", dataList[index - 1].Trim(), "int"));

        // The lookup runs right after the id is parsed, so mGoldExchangeProDic must already be
        // filled when this table loads. A missing id is not logged; goldExchangePro just stays
        // null.
        if (UserDataManager.Instance.downLoadDataManager.mGoldExchangeProDic.ContainsKey(tGoldExchangeProId))
        {
            goldExchangePro = UserDataManager.Instance.downLoadDataManager.mGoldExchangeProDic[tGoldExchangeProId];
        }

        if (!int.TryParse(dataList[index++].Trim(), out tBuyNum))
            Debuger.LogError(string.Format(logStr, "tBuyNum", dataList[index - 1].Trim(), "int"));
        if (!int.TryParse(dataList[index++].Trim(), out tCostGold))
            Debuger.LogError(string.Format(logStr, "tCostGold", dataList[index - 1].Trim(), "int"));
        if (!int.TryParse(dataList[index++].Trim(), out tNeedVipLv))
            Debuger.LogError(string.Format(logStr, "tNeedVipLv", dataList[index - 1].Trim(), "int"));
    }
}

//优惠购买 可购买数量的配置表
public class GoldExchangePro
{
    public int tUserAttrId;
    public string tDescSelf;
    public int tArgs1;
    public int tArgs2;
    public int tArgs3;

    public GoldExchangePro()
    {
    }

    /// <summary>
    /// Reads five columns in order: attribute id, description, then the three coefficients used by
    /// GetNum. A short row is logged and returns with default fields. The description is the only
    /// column stored without Trim.
    /// </summary>
    public GoldExchangePro(string text)
    {
        string[] dataList = text.Split('\t');
        int needSplitLen = 5;
        if (dataList.Length < needSplitLen)
        {
            Debuger.LogError("Load GoldExchangePro Error need " + needSplitLen + "row but only " + dataList.Length);
            return;
        }
        int index = 0;
        string logStr = "Load GoldExchangePro error where {0} : {1} not {2}";
        if (!int.TryParse(dataList[index++].Trim(), out tUserAttrId))
            Debuger.LogError(string.Format(logStr, "tId", dataList[index - 1].Trim(), "int"));

        tDescSelf = dataList[index++];

        if (!int.TryParse(dataList[index++].Trim(), out tArgs1))
            Debuger.LogError(string.Format(logStr, "tArgs1", dataList[index - 1].Trim(), "int"));

        if (!int.TryParse(dataList[index++].Trim(), out tArgs2))
            Debuger.LogError(string.Format(logStr, "tArgs2", dataList[index - 1].Trim(), "int"));

        if (!int.TryParse(dataList[index++].Trim(), out tArgs3))
            Debuger.LogError(string.Format(logStr, "tArgs3", dataList[index - 1].Trim(), "int"));
    }

    //LV*args1 + args2 + (当前购买次数 - 1)*args3
    //lv  当前玩家等级 
    //currentTime, 当前购买的次数, 从1 开始, 因为第一次购买必须是1
    public int GetNum(int lv, int currentTime)
    {
        // Linear in both level and purchase count. With tArgs1 = 5, tArgs2 = 20, tArgs3 = 3 and lv
        // = 10, the first purchase (currentTime = 1) gives 50 + 20 + 0 = 70 and the third gives 50
        // + 20 + 6 = 76. Passing currentTime = 0 subtracts one tArgs3 step.
        return lv*tArgs1 + tArgs2 + (currentTime - 1)*tArgs3;
    }
}

/// <summary>
/// Holds fields only and has no parsing constructor, so a new instance has zero and null values
/// until its fields are assigned.
/// </summary>
public class LuckyBoxPro
{
    public int tId;
    public string tName;
    public string tSureRewardDesc;
    public UserAttrPro mUserAttrPro;
    public int tOnePrice;
    public int tTenDiscountRate;
    public int tFreeCd;
    public int tDailySendFreeNum;
}

public class LoadingShowHeroPro
{
    public int tId;
    public int tHeroNameProId;

    public LoadingShowHeroPro()
    {
    }

    /// <summary>
    /// Two int columns, id then hero name id. This uses int.Parse rather than TryParse, so a bad or
    /// missing column throws instead of being logged.
    /// </summary>
    public LoadingShowHeroPro(string text)
    {
        string[] splitArray = text.Split('\t');
        int index = 0;
        tId = int.Parse(splitArray[index++].Trim());
        tHeroNameProId = int.Parse(splitArray[index++].Trim());
    }
}

public class LoadingShowTipsPro
{
    public string tDesc;
    public int tId;

    public LoadingShowTipsPro()
    {
    }

    /// <summary>
    /// Column order is id then tip text. Both columns are required, and a bad id throws from
    /// int.Parse.
    /// </summary>
    public LoadingShowTipsPro(string text)
    {
        string[] splitArray = text.Split('\t');
        int index = 0;
        tId = int.Parse(splitArray[index++].Trim());
        tDesc = splitArray[index++].Trim();
    }
}

public class SceneStrPro
{
    ////ID	标识名字	信息	标识符号	各自标识符号	语言
    public string tStrName;
    public string tValue;

    /// <summary>
    /// The first column is skipped by advancing the index without reading it, so only the second
    /// and third columns (name and value) are stored.
    /// </summary>
    public SceneStrPro(string text)
    {
        string[] splitArray = text.Split('\t');
        int index = 0;
        index++;
        tStrName = splitArray[index++].Trim();
        tValue = splitArray[index++].Trim();
    }
}

public class FightDialoguePro : IComparable
{
    public int FightDialogueID;
    public int AtkRound;
    public int AtkTurn;

    public int SpeakSort;
    //不读取名字了，名字通过后面设置的话直接通过HeroPro获取
    public HeroPro SpeakHero;

    public string Conversation;
    public int TipsId;
    public bool NotEnemy;

    /// <summary>
    /// Reads eight columns: id, round, turn, speak order, hero id, text, tip id and an enemy flag.
    /// A hero id of 0 leaves SpeakHero null.
    /// </summary>
    public FightDialoguePro(string info)
    {
		////ID	一轮次	回合	发言英雄	对话内容	弹出提示id
        string[] dataList = info.Split('\t');
        int tIndex = 0;

        FightDialogueID = int.Parse(dataList[tIndex++].Trim());
        AtkRound = int.Parse(dataList[tIndex++].Trim());
        AtkTurn = int.Parse(dataList[tIndex++].Trim());

        SpeakSort = int.Parse(dataList[tIndex++].Trim());

        int heroId = int.Parse(dataList[tIndex++].Trim());
        if (heroId != 0)
        {
            // A hero id missing from heroProList only gets an object when it equals 10001; that
            // object is a bare HeroPro with just tId set. Any other missing id is logged and
            // SpeakHero stays null.
            if(!UserDataManager.Instance.downLoadDataManager.heroProList.ContainsKey(heroId))
            {
                if(heroId== 10001)
                {
                    HeroPro mHeroPro = new HeroPro();
                    mHeroPro.tId = 10001;
                    SpeakHero = mHeroPro;
                }
                else
                {
                    Debuger.LogError("没有这个英雄" + heroId);
                }
            }
            else
            {
                SpeakHero = UserDataManager.Instance.downLoadDataManager.heroProList[heroId];
            }
            
        }
        else
        {
            SpeakHero = null;
        }

        Conversation = dataList[tIndex++].Trim();
        TipsId = int.Parse(dataList[tIndex++].Trim());
        // The flag is inverted: a column value of 0 makes NotEnemy true, and any other number
        // makes it false.
        NotEnemy = int.Parse(dataList[tIndex++].Trim()) == 0 ? true : false;

    }

    /// <summary>
    /// Sorts dialogue lines by id, then round, then turn, then speak order, so lines of one
    /// dialogue group in play order. For example, (1,2,1,3) sorts before (1,2,2,1) because the turn
    /// is compared before the speak order. obj must be a FightDialoguePro, or `as` yields null and
    /// reading its fields throws.
    /// </summary>
    public int CompareTo(object obj)
    {
        FightDialoguePro second = obj as FightDialoguePro;
        int result = FightDialogueID.CompareTo(second.FightDialogueID);
        if (result != 0)
        {
            return result;
        }
        result = AtkRound.CompareTo(second.AtkRound);
        if (result != 0)
        {
            return result;
        }
        result = AtkTurn.CompareTo(second.AtkTurn);
        if (result != 0)
        {
            return result;
        }
        result = SpeakSort.CompareTo(second.SpeakSort);       
        return result;
    }


}

public struct AudioInf
{
    public int AudioId;
    public bool IsRandom;      // random is 1; not_random is 0
    public int MaxNum;
    public string Directory;

    /// <summary>
    /// The column check only logs and does not return. Parsing then reads four columns: id, random
    /// flag, max count and directory.
    /// </summary>
    public AudioInf(string info)
    {
        string[] dataList = info.Split('\t');
        if (dataList.Length < 3)
        {
            Debuger.LogError("LoadAudioInf columNumErr ,reality columNum= " + dataList.Length);
        }
        int index = 0;
        AudioId = int.Parse(dataList[index++].Trim());
        // Only a column value of 1 counts as random; 0 or any other number gives false.
        IsRandom = int.Parse(dataList[index++].Trim()) == 1 ? true : false;
        MaxNum = int.Parse(dataList[index++].Trim());
        Directory = dataList[index++].Trim();
    }

}

[Serializable]
public struct SkillTimePro
{
    public int tSkillId;
    public float tTime0;
    public int tFrame0;
    public bool tLoop0;
    public float tTime1;
    public int tFrame1;
    public bool tLoop1;
    public float tTime2;
    public int tFrame2;
    public bool tLoop2;
    public float tTime3;
    public int tFrame3;
    public bool tLoop3;
    public float tDamageTime;
    public float tPreTime; //技能播放前摇时间

    public int tSkillClass; //技能类型 agile敏捷 hard 强力 critical爆发til 远程
    public float tTime0Wait;
    public int tReplaceEffect; //代替特效

    /// <summary>
    /// Reads 18 columns: the skill id, four groups of time, frame and loop flag, then damage time,
    /// pre-cast time, skill class, wait time for group 0 and replacement effect. A short row is
    /// logged by the check below, but parsing still runs through all 18 reads.
    /// </summary>
    public SkillTimePro(string info)
    {
        //①	编号	②	机械猎杀者第一形态入场动画	③	循环	10	1.6	1	③	-	0	-	0	循环	1	1.6秒	29帧	无循环	2	-	0	-	0	-	0	0	0	0	0
        string[] dataList = info.Split('\t');
        if (dataList.Length < 3)
        {
            Debuger.LogError("LoadSkillTimePro columNumErr ,reality columNum= " + dataList.Length);
        }
        int index = 0;
        tSkillId = int.Parse(dataList[index++].Trim());

        tTime0 = float.Parse(dataList[index++].Trim());
        tFrame0 = int.Parse(dataList[index++].Trim());
        // Each loop flag is true only for a column value of 1.
        tLoop0 = int.Parse(dataList[index++].Trim()) == 1 ? true : false;

        tTime1 = float.Parse(dataList[index++].Trim());
        tFrame1 = int.Parse(dataList[index++].Trim());
        tLoop1 = int.Parse(dataList[index++].Trim()) == 1 ? true : false;
        tTime2 = float.Parse(dataList[index++].Trim());
        tFrame2 = int.Parse(dataList[index++].Trim());
        tLoop2 = int.Parse(dataList[index++].Trim()) == 1 ? true : false;
        tTime3 = float.Parse(dataList[index++].Trim());
        tFrame3 = int.Parse(dataList[index++].Trim());
        tLoop3 = int.Parse(dataList[index++].Trim()) == 1 ? true : false;

        tDamageTime = float.Parse(dataList[index++].Trim());
        tPreTime = float.Parse(dataList[index++].Trim());

        tSkillClass = int.Parse(dataList[index++].Trim());
        tTime0Wait = float.Parse(dataList[index++].Trim());
        tReplaceEffect = int.Parse(dataList[index++].Trim());
    }
}

public class TipsPro
{
    public int TipsID;
    public float x;
    public float y;
    public float length;
    public float width;
    public int kind;

    /// <summary>
    /// Six columns in the order given by the header comment; every numeric column must parse or the
    /// constructor throws.
    /// </summary>
    public TipsPro(string info)
    {
        ////ID	X	Y	length	width	kind
        string[] dataList = info.Split('\t');
        int tIndex = 0;
        TipsID = int.Parse(dataList[tIndex++].Trim());
        x = float.Parse(dataList[tIndex++].Trim());
        y = float.Parse(dataList[tIndex++].Trim());
        length = float.Parse(dataList[tIndex++].Trim());
        width = float.Parse(dataList[tIndex++].Trim());
        kind = int.Parse(dataList[tIndex++].Trim());
    }
}

public class PropsLootPro
{
    public int ProId;
    public string title;
    public string Detail;

    /// <summary>
    /// Three columns are read: id, title and detail text.
    /// </summary>
    public PropsLootPro(string info)
    {
        ////ID	标题
        string[] dataList = info.Split('\t');
        int tIndex = 0;
        ProId = int.Parse(dataList[tIndex++].Trim());
        title = dataList[tIndex++].Trim();
        Detail = dataList[tIndex++].Trim();
    }
}

public class StarSoulPro
{
    public int tId;
    public string tName;
    public string tImg;
    public int[] tEffectId = new int[4];
    public int[] tCostItemId = new int[3];
    public int[] tCostItemNum = new int[3];
    public AdditionData additionData;
    public List<GemEffectPro> tEffectList = new List<GemEffectPro>();
    public Dictionary<ItemPro, int> CostItemDic = new Dictionary<ItemPro, int>();

    /// <summary>
    /// Reads 13 columns: id, name, image, four effect ids, then three cost pairs with the item id
    /// and its count interleaved. Effects and costs are resolved only after all columns are parsed,
    /// so a bad number throws before any lookup happens.
    /// </summary>
    public StarSoulPro(string info)
    {
        additionData = new AdditionData();
        string[] dataList = info.Split('\t');
        int tIndex = 0;
        tId = int.Parse(dataList[tIndex++].Trim());
        tName = dataList[tIndex++].Trim();
        tImg = dataList[tIndex++].Trim();

        // The array lengths set the column count: 4 effect columns, then 3 × 2 cost columns.
        for (int i = 0; i < tEffectId.Length; i++)
        {
            tEffectId[i] = int.Parse(dataList[tIndex++].Trim());
        }

        for (int i = 0; i < tCostItemId.Length; i++)
        {
            tCostItemId[i] = int.Parse(dataList[tIndex++].Trim());
            tCostItemNum[i] = int.Parse(dataList[tIndex++].Trim());
        }

        // Each effect found in mGemEffectProList adds its AdditionData into this soul's total and
        // is kept in tEffectList. Id 0 is skipped silently as an empty slot; any other unknown id
        // is logged and contributes nothing.
        for (int i = 0; i < tEffectId.Length; i++)
        {
            if (UserDataManager.Instance.downLoadDataManager.mGemEffectProList.ContainsKey(tEffectId[i]))
            {
                var gempro = UserDataManager.Instance.downLoadDataManager.mGemEffectProList[tEffectId[i]];
                additionData += new AdditionData(gempro);
                tEffectList.Add(gempro);
            }
            else
            {
                if (tEffectId[i] == 0)
                    continue;
                Debuger.LogError("没有这种效果，效果id为" + tEffectId[i]);
            }
        }

        // There is no skip for id 0 here: any cost id missing from mItemProList is logged. Because
        // items are dictionary keys, two cost columns that resolve to the same ItemPro make Add
        // throw.
        for (int i = 0; i < tCostItemId.Length; i++)
        {
            if (UserDataManager.Instance.downLoadDataManager.mItemProList.ContainsKey(tCostItemId[i]))
            {
                CostItemDic.Add(UserDataManager.Instance.downLoadDataManager.mItemProList[tCostItemId[i]], tCostItemNum[i]);
            }
            else
            {
                Debuger.LogError("道具id错误，道具id为" + tCostItemId[i]);
            }
        }
    }
}

public class StarSoulLinePro
{
    public int tId;
    public int tName;
    public int tLay;
    public int[] tEffectId = new int[4];
    public int[] tCostSoulId = new int[4];
    public AdditionData additionData;
    public List<GemEffectPro> EffectProList = new List<GemEffectPro>();

    /// <summary>
    /// Reads 11 columns: id, a numeric name, layer, four effect ids and four cost soul ids. The
    /// cost soul ids are stored as numbers only and are not resolved here.
    /// </summary>
    public StarSoulLinePro(string info)
    {
        additionData = new AdditionData();
        string[] dataList = info.Split('\t');
        int tIndex = 0;
        tId = int.Parse(dataList[tIndex++].Trim());
        tName = int.Parse(dataList[tIndex++].Trim());
        tLay = int.Parse(dataList[tIndex++].Trim());

        for (int i = 0; i < tEffectId.Length; i++)
        {
            tEffectId[i] = int.Parse(dataList[tIndex++].Trim());
        }

        for (int i = 0; i < tCostSoulId.Length; i++)
        {
            tCostSoulId[i] = int.Parse(dataList[tIndex++].Trim());
        }

        // Same rule as StarSoulPro: found effects are summed into additionData and listed, id 0 is
        // skipped, and other unknown ids are logged.
        for (int i = 0; i < tEffectId.Length; i++)
        {
            if (UserDataManager.Instance.downLoadDataManager.mGemEffectProList.ContainsKey(tEffectId[i]))
            {
                var gempro = UserDataManager.Instance.downLoadDataManager.mGemEffectProList[tEffectId[i]];
                additionData += new AdditionData(gempro);
                EffectProList.Add(gempro);
            }
            else
            {
                if (tEffectId[i] == 0)
                    continue;
                Debuger.LogError("没有这种效果，效果id为" + tEffectId[i]);
            }
        }
    }
}

public class StarSoulLayerPro
{
    public int tId;
    public int[] tSoul = new int[12];
    public int[] tLine = new int[6];
    public AdditionData additionData;
    public List<StarSoulPro> starSoulProList;//索引0开始
    public List<StarSoulLinePro> starSoulLineProList;//索引0开始

    /// <summary>
    /// Reads 19 columns: id, 12 soul ids and 6 line ids. The layer's additionData is the sum of
    /// every listed soul's and line's own totals, which were built from their effects when those
    /// rows loaded.
    /// </summary>
    public StarSoulLayerPro(string info)
    {
        additionData = new AdditionData();
        starSoulProList = new List<StarSoulPro>();
        starSoulLineProList = new List<StarSoulLinePro>();
        string[] dataList = info.Split('\t');
        int tIndex = 0;
        tId = int.Parse(dataList[tIndex++].Trim());

        for (int i = 0; i < tSoul.Length; i++)
        {
            tSoul[i] = int.Parse(dataList[tIndex++].Trim());
            // The dictionary indexer throws on a missing id, so mStarSoulProDic and
            // mStarSoulLineProDic must already hold every id this layer names. List position i
            // matches column position i.
            var pro = UserDataManager.Instance.downLoadDataManager.mStarSoulProDic[tSoul[i]];
            starSoulProList.Add(pro);
            additionData += pro.additionData;
        }

        for (int i = 0; i < tLine.Length; i++)
        {
            tLine[i] = int.Parse(dataList[tIndex++].Trim());
            var pro = UserDataManager.Instance.downLoadDataManager.mStarSoulLineProDic[tLine[i]];
            starSoulLineProList.Add(pro);
            additionData += pro.additionData;
        }
    }
}

public class OnlineRewardPro
{
    public int tId;
    public int tOnlineTime;

    public bool tIsNeedShow;
    public string tUserSeeDesc;
    public string tRewardDesc;
    public RuleRewardPro tReward;

    /// <summary>
    /// Reads six columns: id, online time, show flag, two descriptions and a reward id. The show
    /// flag is true only for a column value of 1.
    /// </summary>
    public OnlineRewardPro(string info)
    {
        string[] dataList = info.Split('\t');
        int tIndex = 0;
        tId = int.Parse(dataList[tIndex++].Trim());
        tOnlineTime = int.Parse(dataList[tIndex++].Trim());

        int isNeedShow = int.Parse(dataList[tIndex++].Trim());
        tIsNeedShow = isNeedShow == 1 ? true : false;

        tUserSeeDesc = dataList[tIndex++].Trim();
        tRewardDesc = dataList[tIndex++].Trim();
        int rewardId = int.Parse(dataList[tIndex++].Trim());
        // An unknown reward id is logged and leaves tReward null, so callers must handle a reward
        // without a resolved entry.
        if (UserDataManager.Instance.downLoadDataManager.mRuleRewardProList.ContainsKey(rewardId))
        {
            tReward = UserDataManager.Instance.downLoadDataManager.mRuleRewardProList[rewardId];
        }
        else
        {
            Debuger.LogError("没有RewardId:" + rewardId);
        }

    }
}

public class NewRewardPro
{
    public int tId;

    public string tUserSeeDesc;
    public string tRewardDesc;
    public RuleRewardPro tReward;

    /// <summary>
    /// Same layout as OnlineRewardPro without the time and show columns: id, two descriptions and
    /// reward id. An unknown reward id is logged and leaves tReward null.
    /// </summary>
    public NewRewardPro(string info)
    {
        string[] dataList = info.Split('\t');
        int tIndex = 0;
        tId = int.Parse(dataList[tIndex++].Trim());

        tUserSeeDesc = dataList[tIndex++].Trim();
        tRewardDesc = dataList[tIndex++].Trim();
        int rewardId = int.Parse(dataList[tIndex++].Trim());
        if (UserDataManager.Instance.downLoadDataManager.mRuleRewardProList.ContainsKey(rewardId))
        {
            tReward = UserDataManager.Instance.downLoadDataManager.mRuleRewardProList[rewardId];
        }
        else
        {
            Debuger.LogError("没有RewardId:" + rewardId);
        }

    }
}

public class AnnouncementPro
{
    public int tId;
    public string tTitle;
    public string tContent;
    public string tInscribe;

    public AnnouncementPro(string info)
    {
        string[] dataList = info.Split('\t');
        int tIndex = 0;
        tId = int.Parse(dataList[tIndex++].Trim());
        tTitle = dataList[tIndex++].Trim();
        // '|' marks a line break in the content column and becomes a newline followed by two
        // spaces of indent.
        tContent = dataList[tIndex++].Trim().Replace("|", "\n  ");
        tInscribe = dataList[tIndex++].Trim();
    }
}

public class RaidersPro
{
    public int tId;
    public string tTitle;
    public string tContent;

    public RaidersPro(string info)
    {
        string[] dataList = info.Split('\t');
        int tIndex = 0;
        tId = int.Parse(dataList[tIndex++].Trim());
        tTitle = dataList[tIndex++].Trim();
        // Content is not trimmed. Existing newlines are removed first, so the only line breaks are
        // those produced from '|', each followed by one space.
        tContent = dataList[tIndex++].Replace("\n", string.Empty).Replace("|", "\n ");
    }
}

public class ExplanationPro
{
    public int tId;
    public string tTitle;
    public string tContent;

    public ExplanationPro(string info)
    {
        string[] dataList = info.Split('\t');
        int tIndex = 0;
        tId = int.Parse(dataList[tIndex++].Trim());
        tTitle = dataList[tIndex++].Trim();
        // Same conversion as RaidersPro: embedded newlines are dropped and each '|' becomes a
        // newline plus one space.
        tContent = dataList[tIndex++].Replace("\n", string.Empty).Replace("|", "\n ");
    }
}

///////////////////////////////////////////////////////////////////////////////////////////
// server


public class FeatureEnterData
{
    public FeatureEnterProIdEnum tId;
    public int tIsEnter;
}

public class RankerData
{
    public int tRankProId;
    public int tAtkLv;
    public int tHpLv;
    public int tDefendLv;
    public RankerPro mRankerPro;

    /// <summary>
    /// Maps the three skill types to the Atk, Defend and Hp properties; any other value is logged
    /// and gives 0.
    /// </summary>
    public float GetRankerValueByType(RankerSkillTypeEnum skillEnum)
    {
        switch (skillEnum)
        {
            case RankerSkillTypeEnum.INC_ATK:
                return Atk;
            case RankerSkillTypeEnum.INC_DENFED:
                return Defend;
            case RankerSkillTypeEnum.INC_HP:
                return Hp;
        }
        Debuger.LogError("GetRankerValueByType skillEnum not found, skillEnum = " + skillEnum);
        return 0;
    }

    public float Atk
    {
        // Talent bonus plus the base value scaled by 0.001. With a talent tIncValue of 150 and
        // tAtk of 1000, this gives 0.15 + 1.0 = 1.15.
        get { return GetIncAtk() + mRankerPro.tAtk * 0.001f; }
    }
    /// <summary>
    /// Returns 0 when the current HP level has no talent entry; otherwise tIncValue / 1000, so 200
    /// becomes 0.2.
    /// </summary>
    public float GetIncHp()
    {
        RankerTelentPro rankerTelentPro = GetRankerTelentPro(RankerSkillTypeEnum.INC_HP);
        if (rankerTelentPro == null)
            return 0;
        return rankerTelentPro.tIncValue / 1000f;
    }
    public float GetIncAtk()
    {
        RankerTelentPro rankerTelentPro = GetRankerTelentPro(RankerSkillTypeEnum.INC_ATK);
        if (rankerTelentPro == null)
            return 0;    
        return rankerTelentPro.tIncValue / 1000f;
    }
    /// <summary>
    /// Unlike the other getters, this returns tIncValue unscaled, with no division by 1000.
    /// </summary>
    public float GetIncValue(RankerSkillTypeEnum type)
    {
        RankerTelentPro rankerTelentPro = GetRankerTelentPro(type);
        if (rankerTelentPro == null)
            return 0;
        return rankerTelentPro.tIncValue;
    }
    /// <summary>
    /// index is added to the current level for the chosen type, so 0 reads the current level and 1
    /// the next; a level with no entry gives 0.
    /// </summary>
    public float GetIncValueIndex(RankerSkillTypeEnum type,int index)
    {
        RankerTelentPro rankerTelentPro = GetRankerTelentPro(type,index);
        if (rankerTelentPro == null)
            return 0;
        return rankerTelentPro.tIncValue / 1000f;
    }
    public float GetIncDefend()
    {
        var pro = GetRankerTelentPro(RankerSkillTypeEnum.INC_DENFED);
        if (pro != null)
        {
            return pro.tIncValue / 1000f;
        }
        return 0;
    }

    /// <summary>
    /// Looks one level above tAtkLv; a missing entry, such as beyond the last level, gives 0.
    /// </summary>
    public float GetNextLvIncAtk()
    {
        RankerTelentPro rankerTelentPro = GetRankerTelentPro(RankerSkillTypeEnum.INC_ATK, 1);
        if (rankerTelentPro == null)
            return 0;
        return rankerTelentPro.tIncValue / 1000f;
    }
    public float GetNextLvIncHp()
    {
        var pro = GetRankerTelentPro(RankerSkillTypeEnum.INC_HP, 1);
        if (pro != null)
        {
            return pro.tIncValue / 1000f;
        }
        return 0;
    }
    public float GetNextLvIncDefend()
    {
        var pro = GetRankerTelentPro(RankerSkillTypeEnum.INC_DENFED, 1);
        if (pro != null)
        {
            return pro.tIncValue / 1000f;
        }
        return 0;
    }

    /// <summary>
    /// Picks the talent list for the type and asks it for the stored level plus lvInc; lvInc = 1 is
    /// used for next-level previews. Any other type returns null.
    /// </summary>
    public RankerTelentPro GetRankerTelentPro(RankerSkillTypeEnum rst, int lvInc = 0)
    {
        var temp = UserDataManager.Instance.downLoadDataManager.mRankerTelentProList;
        switch (rst)
        {
            case RankerSkillTypeEnum.INC_ATK:
                return temp[RankerSkillTypeEnum.INC_ATK].GetRankerTelentPro(tAtkLv + lvInc);
            case RankerSkillTypeEnum.INC_HP:
                return temp[RankerSkillTypeEnum.INC_HP].GetRankerTelentPro(tHpLv + lvInc);
            case RankerSkillTypeEnum.INC_DENFED:
                return temp[RankerSkillTypeEnum.INC_DENFED].GetRankerTelentPro(tDefendLv + lvInc);
        }
        return null;
    }

    public float Hp
    {
        get { return GetIncHp() + mRankerPro.tHp * 0.001f; }
    }
    public float Defend
    {
        get { return GetIncDefend() + mRankerPro.tDefend * 0.001f; }
    }
}

public class RankerShowData
{
    public RankerPro mRankerPro;
    public RankerData mRankerData;

    /// <summary>
    /// True when some entry in the player's ranker data has the same pro id as mRankerPro; this
    /// does a linear scan.
    /// </summary>
    public bool IsOwn()
    {
        foreach (var v in UserDataManager.Instance.mRankerDataManager.mRankeDataList.Values)
        {
            if (v.tRankProId == mRankerPro.tId)
            {
                return true;
            }
        }
        return false;
    }

    public string GetRankeTelectImg(RankerSkillTypeEnum telent)
    {
        // Image for one talent kind of this ranker's type; both dictionary levels must contain the
        // keys or the indexer throws.
        return UserDataManager.Instance.downLoadDataManager.mRankerTelentTypeProList[mRankerPro.tRankerType].mRankerTelentTypeProList[telent].tImg;
    }

    /// <summary>
    /// Finds the unlock level of mRankerPro across all type tables; if the id appears more than
    /// once, the last match in iteration order wins. If it is not found, lv stays 0. The method
    /// returns a locked message only while the ranker building's level is below lv; for example lv
    /// 5 with building level 3 gives the message with 5, and building level 5 gives an empty
    /// string.
    /// </summary>
    public string GetOpenStr()
    {
        int lv = 0;
        foreach (var pro in UserDataManager.Instance.downLoadDataManager.mRankerTypeProList.Values)
        {
            foreach (var rankerTypePro in pro.mRankerTypeProList.Values)
            {
                if (rankerTypePro.tRankerProId == mRankerPro.tId)
                {
                    lv = rankerTypePro.UnLockLevel;
                }
            }
        }
        int rankerLv = UserDataManager.Instance.mFloorDataManager.GetFloorDataByBuildProId(BuildProIdEnum.BUILD_PRO_RANKER).tLv;
        if (rankerLv < lv)
        {
            return "兵营" + lv + "级开启";
        }
        return string.Empty;
    }
}

public class RankeTelectShowData
{
    public RankerData mRankerData;
    public RankerTelentTypePro mRankerTelentTypePro;

    /// <summary>
    /// Returns the stored level that matches the talent's skill type, or 0 for any other type.
    /// </summary>
    public int GetLv()
    {
        switch (mRankerTelentTypePro.mRankerSkillTypeEnum)
        {
            case RankerSkillTypeEnum.INC_ATK:
                return mRankerData.tAtkLv;
            case RankerSkillTypeEnum.INC_DENFED:
                return mRankerData.tDefendLv;
            case RankerSkillTypeEnum.INC_HP:
                return mRankerData.tHpLv;
        }
        return 0;
    }

    /// <summary>
    /// Returns the max-level message when no next level exists. Otherwise it returns the next
    /// level's tCostPoint minus the current level's; for example, 50 − 30 gives "20". When the
    /// current level has no entry, the full next cost is shown.
    /// </summary>
    public string CostTrainPointStr()
    {
        RankerTelentPro nextPro = mRankerData.GetRankerTelentPro(mRankerTelentTypePro.mRankerSkillTypeEnum,1);
        if (nextPro == null)
        {
            return "等级已经满了";
        }
        RankerTelentPro oriPro = mRankerData.GetRankerTelentPro(mRankerTelentTypePro.mRankerSkillTypeEnum);
        if (oriPro != null)
        {
            return (nextPro.tCostPoint - oriPro.tCostPoint).ToString();//需要升级的突破点数 扣掉现存的突破点数
        }

        return nextPro.tCostPoint.ToString();
    }

    public string GetIncValueStr()
    {
        string type = string.Empty;
        switch (mRankerTelentTypePro.mRankerSkillTypeEnum)
        {
            case RankerSkillTypeEnum.INC_ATK:
                type = "攻击力+";
                break;
            case RankerSkillTypeEnum.INC_HP:
                type = "血量+";
                break;
            case RankerSkillTypeEnum.INC_DENFED:
                type = "防御力+";
                break;
        }
        // Appends the full stat (talent bonus plus scaled base) from GetRankerValueByType to the
        // label chosen above; an unlisted type leaves the label empty.
        var temp = mRankerData.GetRankerValueByType(mRankerTelentTypePro.mRankerSkillTypeEnum);
        return type + temp;
    }

    public string GetNexIncStr()
    {
        return GetIncStr(1);
    }

    public string GetNowStr()
    {
        return GetIncStr(0);
    }

    /// <summary>
    /// index 0 shows the current bonus and 1 the next. At level 0 the current view shows the label
    /// with " 0". Otherwise the value is tIncValue / 1000, so 200 shows as "+0.2". A missing entry
    /// yields 0 and shows the max-level text; the attack case also treats negative values this way.
    /// </summary>
    public string GetIncStr(int index)
    {
        string str = "已经满级";
        string type = "攻击+";
        switch (mRankerTelentTypePro.mRankerSkillTypeEnum)
        {
            case RankerSkillTypeEnum.INC_ATK:
                type = "攻击+";
                if (index == 0 && mRankerData.tAtkLv == 0)
                    return type + " 0";
                float temp1 = mRankerData.GetIncValueIndex(mRankerTelentTypePro.mRankerSkillTypeEnum, index);
                if (temp1 <= 0)
                    return str;
                else
                    return type + temp1;
            case RankerSkillTypeEnum.INC_HP:
                type = "血量+";
                if (index == 0 && mRankerData.tHpLv == 0)
                    return type + " 0";
                float temp2 = mRankerData.GetIncValueIndex(mRankerTelentTypePro.mRankerSkillTypeEnum, index);
                if (temp2 == 0)
                    return str;
                else
                    return type + temp2;
            case RankerSkillTypeEnum.INC_DENFED:
                type = "防御+";
                if (index == 0 && mRankerData.tDefendLv == 0)
                    return type + " 0";
                float temp3 = mRankerData.GetIncValueIndex(mRankerTelentTypePro.mRankerSkillTypeEnum, index);
                if (temp3 == 0)
                    return str;
                else
                    return type + temp3;
        }
        return string.Empty;
    }
}

public class RankerDataManager
{
    /// <summary>
    /// Both dictionaries are keyed by ranker pro id. mRankeDataList holds the player's rankers and
    /// mEnemyRankerDataList an opponent's.
    /// </summary>
    public Dictionary<int, RankerData> mRankeDataList = new Dictionary<int, RankerData>();
    public Dictionary<int, RankerData> mEnemyRankerDataList = new Dictionary<int, RankerData>();

    /// <summary>
    /// Returns -1 when r1's ranker type is lower and 0 otherwise; it never returns 1.
    /// </summary>
    private int SortTelect(RankeTelectShowData r1, RankeTelectShowData r2)
    {
        if (r1.mRankerTelentTypePro.mRankerTypeEnum < r2.mRankerTelentTypePro.mRankerTypeEnum)
            return -1;
        return 0;
    }

    /// <summary>
    /// 获取天赋显示的数据列表
    /// </summary>
    /// <returns></returns>
    public List<RankeTelectShowData> GetRankeTelectShowDataList()
    {
        Dictionary<RankerTypeEnum, RankerTelentTypeList> temp = UserDataManager.Instance.downLoadDataManager.mRankerTelentTypeProList;
        List<RankeTelectShowData> list = new List<RankeTelectShowData>();
        foreach (var dict in temp.Values)
        {
            foreach (var v in dict.mRankerTelentTypeProList.Values)
            {
                RankeTelectShowData data = new RankeTelectShowData();
                data.mRankerTelentTypePro = v;
                foreach (var ranker in mRankeDataList.Values)
                {
                    if (ranker.mRankerPro.tRankerType == data.mRankerTelentTypePro.mRankerTypeEnum)
                    {
                        data.mRankerData = ranker;
                        break;
                    }
                }
                if (data.mRankerData == null)
                {
                    Debuger.LogError("GetRankeTelectShowDataList rankerData is null");
                    continue;
                }
                list.Add(data);
            }
        }
        return list;
    }
    /// <summary>
    /// 改变Ranker数据，一旦Ranker数据发生任何变化，就会调用这个函数
    /// </summary>
    /// <param name="br"></param>
    public void ChangeRankerData(BinaryReader br, bool isSelf)
    {
        Dictionary<int, RankerData> rankeDataList;

        if (isSelf)
            rankeDataList = mRankeDataList;
        else
        {
            rankeDataList = mEnemyRankerDataList;
        }

        Dictionary<int, RankerPro> rankPro = UserDataManager.Instance.downLoadDataManager.rankerProList;
        int rankCount = br.ReadInt32();
        for (int i = 0; i < rankCount; i++)
        {
            int id = br.ReadInt32();
            int atkLv = br.ReadInt32();
            int hpLv = br.ReadInt32();
            int defendLv = br.ReadInt32();
            RankerData dataRanker;

            // Existing entries are updated in place, so references held elsewhere see the new
            // levels. Other ids get a new RankerData.
            if (rankeDataList.ContainsKey(id))
            {
                dataRanker = rankeDataList[id];
            }
            else
            {
                dataRanker = new RankerData();
            }
            dataRanker.tRankProId = id;
            dataRanker.tAtkLv = atkLv;
            dataRanker.tHpLv = hpLv;
            dataRanker.tDefendLv = defendLv;
            // For an id missing from rankerProList, the record is logged and not stored. A new
            // object is dropped, while an existing one keeps the levels already written above.
            if (!rankPro.ContainsKey(dataRanker.tRankProId))
            {
                Debuger.LogError("ChangeRankerData rankProId not found, rankerProId = " + id);
                continue;
            }
            dataRanker.mRankerPro = rankPro[dataRanker.tRankProId];
            rankeDataList[dataRanker.tRankProId] = dataRanker;
        }
    }

    /// <summary>
    /// Clearing first turns the incremental update into a full replace, so enemy rankers missing
    /// from the stream do not carry over from an earlier load.
    /// </summary>
    public void InitEnemyRankerData(BinaryReader br)
    {
        mEnemyRankerDataList.Clear();
        ChangeRankerData(br, false);
    }
    /// <summary>
    /// 改变玩家本身数据
    /// </summary>
    /// <param name="br"></param>
    public void InitRankerData(BinaryReader br)
    {
        mRankeDataList.Clear();
        ChangeRankerData(br, true);
    }

    /// <summary>
    /// Orders by ranker type, then by pro id within a type. For example, (type 1, id 20) comes
    /// before (type 2, id 5), and (type 1, id 3) comes before (type 1, id 20). Returns 0 only when
    /// both match.
    /// </summary>
    private int SortByType(RankerShowData r1,RankerShowData r2)
    {
        if (r1.mRankerPro.tRankerType < r2.mRankerPro.tRankerType)
        {
            return -1;
        }
        else if (r1.mRankerPro.tRankerType == r2.mRankerPro.tRankerType && r1.mRankerPro.tId < r2.mRankerPro.tId)
        {
            return -1;
        }
        return r1.mRankerPro.tRankerType == r2.mRankerPro.tRankerType && r1.mRankerPro.tId == r2.mRankerPro.tId ? 0 : 1;
    }

    /// <summary>
    /// Lists every ranker in the table, owned or not. The owned data attached is matched by type,
    /// not pro id, so it can belong to another pro of the same type; mRankerData stays null when no
    /// ranker of that type is owned.
    /// </summary>
    public List<RankerShowData> GetGetRankerShowDataList()
    {
        List<RankerShowData> list = new List<RankerShowData>();
        Dictionary<int,RankerPro> allRankerList = UserDataManager.Instance.downLoadDataManager.rankerProList;
        foreach (var pro in allRankerList.Values)
        {
            RankerShowData data = new RankerShowData();
            data.mRankerPro = pro;
            foreach (var hero in mRankeDataList.Values)
            {
                if (hero.mRankerPro.tRankerType == pro.tRankerType)
                {
                    data.mRankerData = hero;
                    break;
                }
            }
            list.Add(data);
        }

        list.Sort(SortByType);

        return list;
    }

    /// <summary>
    /// Returns the first owned ranker of the given type, or logs and returns null.
    /// </summary>
    public RankerData GetByType(RankerTypeEnum rankerType)
    {
        foreach (var v in mRankeDataList.Values)
        {
            if (v.mRankerPro.tRankerType == rankerType)
            {
                return v;
            }
        }
        Debuger.LogError("GetByType rankerType not fonud, rankeType = " + rankerType);
        return null;
    }

    /// <summary>
    /// 有没有突破
    /// </summary>
    /// <param name="rankerBuildLv"></param>
    public void RankerUpLvCheck(int rankerBuildLv)
    {
        // Changes are collected first because removing or adding keys while enumerating Values
        // would make the foreach throw.
        List<int> delList = new List<int>();
        List<RankerData> addList = new List<RankerData>();
        foreach (var v in mRankeDataList.Values)
        {
            int oriRankerProId = v.mRankerPro.tId;
            int proId = 0;
            int oriUnLockLv = 0;
            RankerTypeByLvPro rankerTypeByLvPro = UserDataManager.Instance.downLoadDataManager.mRankerTypeProList[v.mRankerPro.tRankerType];
            foreach (var rankerPro in rankerTypeByLvPro.mRankerTypeProList.Values)
            {
                if (rankerBuildLv >= rankerPro.UnLockLevel && rankerPro.UnLockLevel >= oriUnLockLv)
                {
                    oriUnLockLv = rankerPro.UnLockLevel;
                    proId = rankerPro.mRankerPro.tId;
                }
            }

            //以前的ProId 不等于符合兵营的ProId
            if (proId != oriRankerProId)
            {
                v.tRankProId = proId;
                v.mRankerPro = UserDataManager.Instance.downLoadDataManager.rankerProList[proId];
                addList.Add(v);
                delList.Add(oriRankerProId);
            }
        }

        // All old keys are removed before any new ones are added, so a re-keyed entry cannot be
        // deleted by a later removal that uses the same id.
        foreach (var v in delList)
        {
            mRankeDataList.Remove(v);
        }

        foreach (var v in addList)
        {
            mRankeDataList[v.tRankProId] = v;
        }
    }
}
