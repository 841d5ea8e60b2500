/*
 * Tracks main and daily task state and per-action item-use counts received from the stream, and
 * derives red-dot counts and progress text from them. Each Init* method clears its dictionary and
 * then calls the matching Change* method. Change* merges records into existing entries or creates
 * new ones, so later partial updates leave unmentioned entries untouched.
 * TaskDailyData.GetProcessStr reads current progress from user attributes, from
 * mItemUseNumDataList or from gold exchange data, depending on the daily task type. The counting
 * members check the player level against the daily-task opening level first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class TaskMainData
{
    public TaskMainTypeEnum tType;
    public int tTaskMainProId = 0;            //当前已完成的进度  

    public int tIsCanGetReward = 0;        //当前进度 是否可以领取奖励  0不可以 1可以
    public int tIsGetReward = 0;           //当前进度 是否已经完成  0没完成 1已完成


    /// <summary>
    /// Looks up the config for the current progress id. It logs and returns null when the id is
    /// absent, so callers must handle null.
    /// </summary>
    public TaskMainPro GetTaskMainPro()
    {
        if(Singleton<UserDataManager>.Instance.downLoadDataManager.mTaskMainProList.ContainsKey(tTaskMainProId))
        {
            return Singleton<UserDataManager>.Instance.downLoadDataManager.mTaskMainProList[tTaskMainProId];
        }
        Debuger.LogError("GetTaskMainPro TaskMainPro not found, TaskMainProId = " + tTaskMainProId);
        return null;
    }

    /// <summary>
    /// A reward is claimable only when it is not yet taken and the server flags it as available.
    /// Taken wins over available.
    /// </summary>
    public bool IsCanGetReward()
    {
        if (tIsGetReward == 1)
        {
            return false;
        }
        //是否已经打出了红点提示
        if (tIsCanGetReward == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same rule as IsCanGetReward, expressed as 1 or 0.
    /// </summary>
    public int GetIsCanGetRewardInt()
    {
        if(tIsGetReward == 1)
        {
            return 0;
        }
        if (tIsCanGetReward == 1)
        {
            return 1;
        }
        return 0;
    }
}

public class TaskDailyData
{
    public TaskDailyPro mTaskDailyPro;

    public int tIsCanGetReward = 0;             //是否可以领取奖励  0不可以 1可以
    public int tIsGetReward = 0;                //是否已经领取奖励  0未领取 1已领取


    /// <summary>
    /// Both counters are reset and recomputed on every GetProcessStr call. They hold no state
    /// between calls.
    /// </summary>
    int mMaxNum;                                //用于取得完成进度  例如VIP1  只能领领3得次  第一次是 0/3 第二次就是1/3
    int mNowNum;

    /// <summary>
    /// Only tasks whose reward is already taken are hidden.
    /// </summary>
    public bool IsNeedShow()
    {
        if(tIsGetReward == 1)
        {
            return false;
        }
        return true;
    }

    public bool IsCanGetReward()
    {
        if(!IsNeedShow())
        {
            return false;
        }

        if (tIsCanGetReward == 1)
        {
            return true;
        }
        return false;
    }

    public int GetIsCanGetRewardInt()
    {
        if (!IsNeedShow())
        {
            return 0;
        }

        if (tIsCanGetReward == 1)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Sends the claim request for this task's config id. The local flags are not changed here.
    /// </summary>
    public void SendGetRewardPack()
    {
        Singleton<SendPacket>.Instance.TASK_DAILY_GET_REWARD(mTaskDailyPro.tId);
    }

    public string GetProcessStr()
    {
        //下面根据类型  取值
        mMaxNum = 0;
        mNowNum = 0;

        UserAttr userAttr = Singleton<UserDataManager>.Instance.mUserAttr;

        // Each branch picks the target and the current count. Most types take the target from
        // tValue[0] and the count from a daily user attribute. Types missing from the switch keep
        // both at 0 and show "(0/0)".
        switch (mTaskDailyPro.mTaskDailyTypePro.tId)
        {
            case TaskDailyTypeEnum.TASK_DAILY_ELITE_WIN:
                mMaxNum = mTaskDailyPro.tValue[0];
                mNowNum = userAttr.GetAttr(AttrType.ATTR_DAILY_ELITE_WIN_NUM);
                break;

            case TaskDailyTypeEnum.TASK_DAILY_ARENA_ATK:
                mMaxNum = mTaskDailyPro.tValue[0];
                mNowNum = userAttr.GetAttr(AttrType.ATTR_DAILY_ARENA_ATK_NUM);
                break;

            case TaskDailyTypeEnum.TASK_DAILY_PLUNDER_ATK:
                mMaxNum = mTaskDailyPro.tValue[0];
                mNowNum = userAttr.GetAttr(AttrType.ATTR_DAILY_PLUNDER_ATK_NUM);
                break;

            case TaskDailyTypeEnum.TASK_DAILY_EQUIP_LV_UP:
                mMaxNum = mTaskDailyPro.tValue[0];
                mNowNum = userAttr.GetAttr(AttrType.ATTR_DAILY_EQUIP_LV_UP_NUM);
                break;

            case TaskDailyTypeEnum.TASK_DAILY_BUILD_LV_UP:
                mMaxNum = mTaskDailyPro.tValue[0];
                mNowNum = userAttr.GetAttr(AttrType.ATTR_DAILY_BUILD_LV_UP_NUM);
                break;

            case TaskDailyTypeEnum.TASK_DAILY_ACTIVITY_JOIN:
                mMaxNum = mTaskDailyPro.tValue[0];

                mNowNum = userAttr.GetAttr(AttrType.ATTR_DAILY_ACTIVITY_JOIN_NUM);
                break;

            case TaskDailyTypeEnum.TASK_DAILY_KIT_BAG_ITEM_USE:
               
                // For item use, tValue[0] is the action type and tValue[1] is the target. The
                // count stays 0 when no item-use entry exists for that action type.
                mMaxNum = mTaskDailyPro.tValue[1];
                int itemUseType = mTaskDailyPro.tValue[0];
                if(Singleton<UserDataManager>.Instance.mTaskDataManager.mItemUseNumDataList.ContainsKey(itemUseType))
                {
                    mNowNum = Singleton<UserDataManager>.Instance.mTaskDataManager.mItemUseNumDataList[itemUseType].tNum;
                }
                break;

            case TaskDailyTypeEnum.TASK_DAILY_ITEM_BOX_USE_NUM:
                mMaxNum = mTaskDailyPro.tValue[0];
                mNowNum = userAttr.GetAttr(AttrType.ATTR_DAILY_ITEM_BOX_USE_NUM);
                break;

            case TaskDailyTypeEnum.TASK_DAILY_DAILY_TIME_REWARD:
                // Fixed at 0 of 1, so this type always shows "(0/1)".
                mMaxNum = 1;
                mNowNum = 0;
                break;

            case TaskDailyTypeEnum.TASK_DAILY_GATE_WIN_NUM:
                mMaxNum = mTaskDailyPro.tValue[0];
                mNowNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_DAILY_GATE_WIN_NUM);
                break;

            case TaskDailyTypeEnum.TASK_DAILY_GOLD_EXCHANGE:
                // For gold exchange, tValue[0] is the exchange id and tValue[1] is the target. The
                // exchange entry must exist, because the indexer throws if it does not.
                mMaxNum = mTaskDailyPro.tValue[1];

                int exchangeGoldProId = mTaskDailyPro.tValue[0];
                mNowNum = Singleton<UserDataManager>.Instance.mGoldExchangeDataManager.mGoldExchangeDataDic[exchangeGoldProId].tBuyNum;
                break;
        }

        // For example, a count of 2 with a target of 5 gives "(2/5)".
        string content = "({0:D}/{1:D})";
        content = string.Format(content, mNowNum, mMaxNum);
        return content;
    }
}

public class TaskDataManager
{
    /// <summary>
    /// At most one entry per main task type, updated in place by ChangeTaskMainData.
    /// </summary>
    public Dictionary<TaskMainTypeEnum,TaskMainData> mTaskMainDataList = new  Dictionary<TaskMainTypeEnum,TaskMainData>();                 //主线任务列表 每种类型主线任务1条
    public Dictionary<int, TaskDailyData> mTaskDailyDataList = new Dictionary<int, TaskDailyData>();                          //每日任务列表
    public Dictionary<int, ItemUseNumData> mItemUseNumDataList = new Dictionary<int, ItemUseNumData>();

    public void InitTaskMainData(BinaryReader br)
    {
        mTaskMainDataList.Clear();
        ChangeTaskMainData(br);
    }

    public void ChangeTaskMainData(BinaryReader br)
    {
        // Each record is four ints in order: type, progress id, claimable flag and taken flag.
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            TaskMainTypeEnum taskMainType = (TaskMainTypeEnum)br.ReadInt32();
            TaskMainData taskMainData = null;
            if(mTaskMainDataList.ContainsKey(taskMainType))
            {
                taskMainData = mTaskMainDataList[taskMainType];
            }
            else
            {
                taskMainData = new TaskMainData();
                taskMainData.tType = taskMainType;
                mTaskMainDataList[taskMainData.tType] = taskMainData;
            }
            taskMainData.tTaskMainProId = br.ReadInt32();
            taskMainData.tIsCanGetReward = br.ReadInt32();
            taskMainData.tIsGetReward = br.ReadInt32();
        }
    }

    public void InitTaskDailyData(BinaryReader br)
    {
        mTaskDailyDataList.Clear();
        ChangeTaskDailyData(br);
    }
    public void ChangeTaskDailyData(BinaryReader br)
    {
        // Each record is three ints: config id, claimable flag and taken flag. If the config is
        // missing, the new object gets the flags but is never stored, which keeps the stream
        // aligned.
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            TaskDailyData taskDailyData = null;
            int taskDailyProId = br.ReadInt32();
            //判断是否存在该任务  不存在说明新加的任务  要新建
            if (mTaskDailyDataList.ContainsKey(taskDailyProId))
            {
                taskDailyData = mTaskDailyDataList[taskDailyProId];
            }
            else
            {
                taskDailyData = new TaskDailyData();
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.mTaskDailyProList.ContainsKey(taskDailyProId))
                {
                    taskDailyData.mTaskDailyPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mTaskDailyProList[taskDailyProId];
                    mTaskDailyDataList[taskDailyData.mTaskDailyPro.tId] = taskDailyData;
                }
                else
                {
                    Debuger.LogError("ChangeTaskDailyData TaskDailyPro not found, taskMainProId = " + taskDailyProId);
                }
            }         
            taskDailyData.tIsCanGetReward = br.ReadInt32();
            taskDailyData.tIsGetReward = br.ReadInt32();
        }
    }

    public void InitItemUseNumData(BinaryReader br)
    {
        mItemUseNumDataList.Clear();
        ChangeItemUseNumData(br);
    }
    public void ChangeItemUseNumData(BinaryReader br)
    {
        // Each record is two ints, the action type and its count. An existing entry has its count
        // replaced, not added to.
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            int actionType = br.ReadInt32();
            int taskNum = br.ReadInt32();
            ItemUseNumData itemUseNum = null;

            if(mItemUseNumDataList.ContainsKey(actionType))
            {
                itemUseNum = mItemUseNumDataList[actionType];
            }
            else
            {
                itemUseNum = new ItemUseNumData();
                itemUseNum.tActionType = actionType;
                mItemUseNumDataList[itemUseNum.tActionType] = itemUseNum;
            }
            itemUseNum.tNum = taskNum;
        }
    }


    /// <summary>
    /// Counts daily tasks whose reward is not yet taken, including ones not yet claimable, and
    /// skips the time-reward type. Below the opening level it returns "0". Compare
    /// GetDailyTaskWaitRewardNum, which counts only claimable tasks.
    /// </summary>
    public string DailyStringTip
    {
        get
        {
            int waitRewardNum = 0;
            int openLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_TASK_DAILY_OPEN_LV);
            int userLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
            if(userLv < openLv)
            {
                return "0";
            }

            foreach (var item in mTaskDailyDataList)
            {
                if(item.Value.mTaskDailyPro.mTaskDailyTypePro.tId == TaskDailyTypeEnum.TASK_DAILY_DAILY_TIME_REWARD)
                {
                    continue;
                }
                if (item.Value.tIsGetReward == 0)
                {
                    waitRewardNum++;
                }
            }
            return waitRewardNum.ToString();
        }
    }


    public int GetMainTaskWaitRewardNum()
    {
        int waitRewardNum = 0;
        foreach(TaskMainData mainTask in mTaskMainDataList.Values)
        {
            if(mainTask.IsCanGetReward())
            {
                waitRewardNum++;
            }
        }
        return waitRewardNum;
    }

    /// <summary>
    /// Counts claimable daily tasks. It returns 0 while the player level is below the configured
    /// opening level.
    /// </summary>
    public int GetDailyTaskWaitRewardNum()
    {
        int waitRewardNum = 0;
        int openLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_TASK_DAILY_OPEN_LV);
        int userLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        if (userLv < openLv)
        {
            return 0;
        }
        foreach (TaskDailyData dailyTask in mTaskDailyDataList.Values)
        {
            if (dailyTask.IsCanGetReward())
            {
                waitRewardNum++;
            }
        }
        return waitRewardNum;
    }

    /// <summary>
    /// Reads the id of the main task whose reward was taken and passes it to the guide trigger.
    /// Task data here is not changed.
    /// </summary>
    public void InitTaskMainGetRewardMsg(BinaryReader br)
    {
        int mTaskMainProId = br.ReadInt32();
        Singleton<UserDataManager>.Instance.mGuideDataManager.GuideTriggerTaskMain(mTaskMainProId);
    }
}
