/*
 * Works out daily sign-in reward states from two user attributes: the current sign-in id, and a
 * flag that is 1 once today's reward is taken. SignInShowData and SignInDataManager compare a
 * sign-in config id with the current id. GetSignInShowDataList runs the daily refresh first so
 * these attributes are current. SetSignInGetRewardMsg records the id and config row of a claimed
 * reward.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class SignInShowData
{
    public SignInPro mSignInPro;

    /// <summary>
    /// Example with the current id 5 and the flag 0: ids 1 to 4 are HAS_GET, id 5 is NOW, and ids 6
    /// and up are CAN_NOT_GET. With the flag 1, id 5 is HAS_GET as well.
    /// </summary>
    public SignInStatusEnum GetSignInStatusEnum()
    {
        int tSignInProId = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_SIGN_IN_ID);
        if (mSignInPro.tId < tSignInProId)
        {
            return SignInStatusEnum.SIGN_IN_STATUS_HAS_GET;
        }
        else if (mSignInPro.tId > tSignInProId)
        {
            return SignInStatusEnum.SIGN_IN_STATUS_CAN_NOT_GET;
        }
        else
        {
            //判断是否在keep中记录过了
            if(1 == UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_GET_SIGN_IN_REWARD))
            {
                return SignInStatusEnum.SIGN_IN_STATUS_HAS_GET;
            }
            else
            {
                return SignInStatusEnum.SIGN_IN_STATUS_NOW;
            }
        }
    }
}

public class SignInGetRewardMsg
{
    public int mSignInProId;
    public SignInPro mSignInPro;
}

public class SignInDataManager
{
    public SignInGetRewardMsg mSignInGetRewardMsg = new SignInGetRewardMsg();
    //获得已经领取过奖励的个数
    public int GetHasGetRewardNum()
    {
        // With current id 5, this returns 5 when today's reward is taken and 4 otherwise.
        int tAlreadyHaveGetProId = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_SIGN_IN_ID);
        if (1 == UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_GET_SIGN_IN_REWARD))
        {
            return tAlreadyHaveGetProId;
        }
        else 
        {
            return tAlreadyHaveGetProId - 1;
        }
    }

    /// <summary>
    /// The id is stored even when no config row matches, so an unknown id leaves the row from an
    /// earlier message beside the new id.
    /// </summary>
    public void SetSignInGetRewardMsg(BinaryReader br)
    {
        mSignInGetRewardMsg.mSignInProId = br.ReadInt32();
        DownLoadDataManger tDownLoadDataManager = UserDataManager.Instance.downLoadDataManager;
        if(tDownLoadDataManager.mSignInProList.ContainsKey(mSignInGetRewardMsg.mSignInProId))
        {
            mSignInGetRewardMsg.mSignInPro = tDownLoadDataManager.mSignInProList[mSignInGetRewardMsg.mSignInProId];
        }
        else
        {
            Debuger.LogError("SetSignInGetRewardMsg signinproid err, id = " + mSignInGetRewardMsg.mSignInProId);
        }
    }

    public List<SignInShowData> GetSignInShowDataList()
    {
        // Runs the daily refresh before building the list so the sign-in attributes read by each
        // entry are current.
        UserDataManager.Instance.mDailyRefreshManager.DaiyRefresh();
        List<SignInShowData> signInShowDataList = new List<SignInShowData>();

        Dictionary<int, SignInPro> tSignInProList = UserDataManager.Instance.downLoadDataManager.mSignInProList;
        // Adds one entry per config row in dictionary enumeration order; the state of each entry
        // is computed only when asked for.
        foreach (SignInPro mSignInPro in tSignInProList.Values)
        {
            SignInShowData tSignInShowData = new SignInShowData();
            tSignInShowData.mSignInPro = mSignInPro;
            signInShowDataList.Add(tSignInShowData);
        }

        return signInShowDataList;
    }

    public SignInStatusEnum GetSignInStatusEnum()
    {
        int tSignInProId = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_SIGN_IN_ID);
        // Uses the dictionary indexer, so the current sign-in id must exist in the config table.
        SignInPro tSignInPro = UserDataManager.Instance.downLoadDataManager.mSignInProList[tSignInProId];
        if (tSignInPro.tId < tSignInProId)
        {
            return SignInStatusEnum.SIGN_IN_STATUS_HAS_GET;
        }
        else if (tSignInPro.tId > tSignInProId)
        {
            return SignInStatusEnum.SIGN_IN_STATUS_CAN_NOT_GET;
        }
        else
        {
            //判断是否在keep中记录过了
            if (1 == UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_GET_SIGN_IN_REWARD))
            {
                return SignInStatusEnum.SIGN_IN_STATUS_HAS_GET;
            }
            else
            {
                return SignInStatusEnum.SIGN_IN_STATUS_NOW;
            }
        }
    }

    //获得提示数字
    public int GetWaitOpenNum()
    {
        if(GetSignInStatusEnum() == SignInStatusEnum.SIGN_IN_STATUS_NOW)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}
