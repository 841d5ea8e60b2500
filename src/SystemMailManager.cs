/*
 * Holds the player's system mails keyed by their config id and answers unread-count queries for
 * the mail badges. SystemMailInit replaces the whole set from a stream and links each mail to its
 * downloaded config. SystemMailOpen marks a mail read. SystemMailGetReward removes a mail and
 * records its id in mSystemMailGetRewardMsg for whoever reacts to the deletion. The *Str helpers
 * turn a zero count into an empty string, so no badge number is shown.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;


public class SystemMail
{
    public int tSystemMailProId;
    public int tIsOpen;                          //该邮件是否已打开

    public SystemMailPro mSystemMailPro;
}

public class SystemMailGetRewardMsg
{
    /// <summary>
    /// Overwritten on each successful SystemMailGetReward, so it only holds the last removed id.
    /// </summary>
    public int mDeleteMailId;                   //删除的邮件Id
}

public class SystemMailManager
{
    public Dictionary<int, SystemMail> mSystemMailList = new Dictionary<int, SystemMail>();

    public SystemMailGetRewardMsg mSystemMailGetRewardMsg = new SystemMailGetRewardMsg();

    /// <summary>
    /// 点开某系统邮件 返回是否需要通知
    /// </summary>
    public bool SystemMailOpen(int systemMailProId)
    {
        if(mSystemMailList.ContainsKey(systemMailProId))
        {
            SystemMail systemMail = mSystemMailList[systemMailProId];
            if (systemMail.tIsOpen == 1)
            {
                return false;
            }
            else
            {
                systemMail.tIsOpen = 1;
                return true;
            }
        }
        else
        {
            Debuger.LogError("SystemMailOpen SystemMail not found systemMailProId = " + systemMailProId);
        }
        return false;
    }

    /// <summary>
    /// Counts only mails whose flag is exactly 0.
    /// </summary>
    int GetSystemMailUnOpen()
    {
        int unOpenCount = 0;
        foreach(SystemMail systemMail in mSystemMailList.Values)
        {
            if(systemMail.tIsOpen == 0)
            {
                unOpenCount++;
            }
        }
        return unOpenCount;
    }

    public string GetSystemMailUnOpenStr()
    {
        int unOpen = GetSystemMailUnOpen();
        if (unOpen == 0)
        {
            return string.Empty;
        }
        return unOpen.ToString();
    }

    int GetGeneralMailUnOpenNum()
    {
        int unOpenCount = 0;
        foreach(MailData mailData in Singleton<UserDataManager>.Instance.mMailDataManager.mMailDataList.Values)
        {
            if(mailData.tIsOpen == 0)
            {
                unOpenCount++;
            }
        }
        return unOpenCount;
    }

    public string GetGeneralMailUnOpenNumStr()
    {
        int unOpen = GetGeneralMailUnOpenNum();
        if (unOpen == 0)
        {
            return string.Empty;
        }
        return unOpen.ToString();
    }

    /// <summary>
    /// Counts come from the general mail manager filtered by mailType, not from the system mail
    /// list.
    /// </summary>
    public string GetMainUnOpenStr(MailShowTypeEnum mailType)
    {
        int unOpen =  Singleton<UserDataManager>.Instance.mMailDataManager.GetMailUnOpenNum(mailType);
        if (unOpen == 0)
        {
            return string.Empty;
        }
        return unOpen.ToString();
    }


    /// <summary>
    /// Sum of unread system mails and unread general mails. For example, 2 and 3 give 5.
    /// </summary>
    public int GetAllMailUnOpenNum()
    {
        return GetSystemMailUnOpen() + GetGeneralMailUnOpenNum();
    }

    public string GetAllMailUnOpenNumStr()
    {
        int unOpen = GetSystemMailUnOpen() + GetGeneralMailUnOpenNum();
        if (unOpen == 0)
        {
            return string.Empty;
        }
        return unOpen.ToString();
    }

    public void SystemMailInit(BinaryReader br)
    {
        Dictionary<int, SystemMailPro> systemMailProDic = Singleton<UserDataManager>.Instance.downLoadDataManager.mSystemMailProList;
        mSystemMailList.Clear();
        // Each record is two ints, the config id and the open flag. Records whose config is
        // missing are logged and skipped, but their bytes are still read so later records stay
        // aligned. A repeated id overwrites the earlier entry.
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            SystemMail systemMail = new SystemMail();
            systemMail.tSystemMailProId =  br.ReadInt32();
            systemMail.tIsOpen = br.ReadInt32();

            if (systemMailProDic.ContainsKey(systemMail.tSystemMailProId))
            {
                systemMail.mSystemMailPro = systemMailProDic[systemMail.tSystemMailProId];
                mSystemMailList[systemMail.tSystemMailProId] = systemMail;
            }
            else
            {
                Debuger.LogError("SystemMailInit systemPro not found systemId = " + systemMail.tSystemMailProId);
            }
        }
    }

    public void SystemMailGetReward(BinaryReader br)
    {
        int systemMailProId = br.ReadInt32();
        // An unknown id is logged and leaves mDeleteMailId unchanged.
        if (!mSystemMailList.ContainsKey(systemMailProId))
        {
            Debuger.LogError("SystemMailGetReward SystemMail not found, systemMailProId = " + systemMailProId);
            return;
        }
        mSystemMailList.Remove(systemMailProId);
        mSystemMailGetRewardMsg.mDeleteMailId = systemMailProId;
    }

    /// <summary>
    /// Orders mails by config tId descending. For example, mails with tId 5 and 9 sort as 9 then 5.
    /// It needs mSystemMailPro set, which SystemMailInit guarantees for stored mails.
    /// </summary>
    public int SortById(SystemMail s1, SystemMail s2)
    {
        if (s1.mSystemMailPro.tId > s2.mSystemMailPro.tId)
        {
            return -1;
        }
        if (s1.mSystemMailPro.tId < s2.mSystemMailPro.tId)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Returns a new list, so sorting it does not touch the dictionary.
    /// </summary>
    public List<SystemMail> GetSystemMailList()
    {
        List<SystemMail> systemMailList = new List<SystemMail>();
        foreach (SystemMail systemMail in mSystemMailList.Values)
        {
            systemMailList.Add(systemMail);
        }

        systemMailList.Sort(SortById);

        return systemMailList;
    }
}
