/*
 * Defines the entry types of the leaderboards, ranked by score, battle effect and gate progress.
 * They share the rank, user and level fields of SortDataBase. SortGateData turns its gate into
 * chapter and gate numbers by walking the chapter configs in enumeration order, then formats them
 * with GetNumStr.
 */
using UnityEngine;

public class SortDataBase
{
    /// <summary>
    /// Tells which ranking an entry belongs to; SortDataManager sets it when it reads the entry.
    /// </summary>
    public SortDataEnum mSortDataEnum;
    public int mSortId;
    public int mUserId;
    public string mNickName;
    public int mLv;
}

public class SortScoreData : SortDataBase
{
    public int mScore;
    public BanneretPro mBanneretPro;
}

public class SortBattleEffect : SortDataBase
{
    public int mBattleEffect;
}

public class SortGateData : SortDataBase
{
    public GatePro mGatePro;

    private class GateChapterId
    {
        public int gateId;
        public int chapterId;

        public GateChapterId()
        {
            gateId = 0;
            chapterId = 0;
        }
    }
    /// <summary>
    /// Counts chapters and the gates within each chapter until it reaches this gate, giving
    /// positions that start at 1. A gate that is the 3rd in the 2nd chapter gives chapter 2 and
    /// gate 3. If it is never found, chapterId ends as the chapter count and gateId stays 0.
    /// </summary>
    private GateChapterId GetGateChapterId()
    {
        GateChapterId result = new GateChapterId();
        foreach (GateChapterPro t in UserDataManager.Instance.downLoadDataManager.gateChapterProList.Values)
        {
            result.chapterId++;
            int gateNum = 0;
            foreach (GatePro p in t.gateProPool.Values)
            {
                gateNum++;
                if (p.tId == mGatePro.tId)
                {
                    result.gateId = gateNum;
                    return result;
                }
            }
        } 
        return result;
    }

    public string GetGateChapterStr()
    {
        GateChapterId result = GetGateChapterId();

        string str = string.Empty;
        string tOrder = "第{0:S}章第{1:S}关";
        str = string.Format(tOrder, UserDataManager.Instance.downLoadDataManager.GetNumStr(result.chapterId),
                                    UserDataManager.Instance.downLoadDataManager.GetNumStr(result.gateId));
        return str;
    }

    /// <summary>
    /// Shows only the chapter; the template has no second placeholder, so string.Format ignores the
    /// gate number.
    /// </summary>
    public string GetGateChapterStr_Cwc()
    {
        GateChapterId result = GetGateChapterId();

        string str = string.Empty;
        string tOrder = "第{0:S}章";
        str = string.Format(tOrder, UserDataManager.Instance.downLoadDataManager.GetNumStr(result.chapterId),
                                    UserDataManager.Instance.downLoadDataManager.GetNumStr(result.gateId));
        return str;
    }
}
