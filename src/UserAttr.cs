/*
 * Stores the logged-in player's name, ids, country, rank and flags read from login packets, plus a
 * lazily built table of numeric attributes keyed by AttrType. SetAttr and GetAttr go through
 * CheckValid, which accepts only types numbered 1 to 42 that have a downloaded UserAttrPro and
 * creates the entry on first use. RecoverMuscleNeedGold prices the next muscle purchase from the
 * count already bought and two config values.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System.Collections.Generic;

/// <summary>
/// 玩家基本属性数据
/// </summary>
class UserAttrOne {
    /// <summary>
    /// Reads 0 until SetAttr writes it, and sits alongside its config row.
    /// </summary>
    public int mValue = 0;
    public UserAttrPro mUserAttrPro = null;
}

public class UserAttr
{
    /// <summary>
    /// 只需要从服务器来初始化用户的基本信息
    /// </summary>
    public string tNickName;
    public int tUserId = 0;
    public int tIsGm = 0;
    public string tTeachNickName;
    public CountryPro mCountryPro = null;
    public int tIsOpenAutoBattle = 0;//是否开启自动战斗
    public int tBattleSpeedLv = 0;

    public BanneretPro mBanneretPro = new BanneretPro();//banner odt属性
    public int tIsGetPayFirstReward = 0;//是否领取首充奖励
    /// <summary>
    /// Filled lazily by CheckValid. After ResetAttr empties it, entries come back with value 0 on
    /// next access.
    /// </summary>
    private Dictionary<AttrType, UserAttrOne> mUserAttrList = new Dictionary<AttrType, UserAttrOne>();

    public int mSrcLv = 0;//用户初始等级 便于显示升级界面

    public int tMuscleCd = 0;


    public UserAttr()
    {

    }

    public void SetAttr(AttrType attrType, int value)
    {
        if (!CheckValid(attrType))
        {
            return;
        }
        mUserAttrList[attrType].mValue = value;
    }

    public int GetAttr(AttrType attrType)
    {
        if (!CheckValid(attrType))
        {
            // -1 marks an invalid type, which sets it apart from a valid but unset attribute that
            // reads 0.
            return -1;
        }
        return mUserAttrList[attrType].mValue;
    }

    public void ResetAttr()
    {
        mUserAttrList.Clear();
    }

    private bool CheckValid(AttrType attrType)
    {
        if ((int)attrType >= 43 || (int)attrType <= 0)
        {
            Debuger.LogError("attrtype err attrtype = " + attrType);
            return false;
        }
        if (!mUserAttrList.ContainsKey(attrType))
        {
            UserAttrOne tmp = new UserAttrOne();
            Dictionary<AttrType, UserAttrPro> attrOne = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserAttrProList;
            if (!attrOne.ContainsKey(attrType))
            {
                Debuger.LogError("CheckValid attrPro not found, attrType = " + attrType);
                return false;
            }
            tmp.mUserAttrPro = attrOne[attrType];
            mUserAttrList[attrType] = tmp;
        }
        return true;
    }

    /// <summary>
    /// 从登陆包解析出 userattr userid nickname ispay 等登陆后立即请求到的数据
    /// </summary>
    /// <param name="br"></param>
    public void InitUserInfo(BinaryReader br)
    {
        // The fields are read in packet order. The country id is consumed even when no CountryPro
        // matches, so later reads stay aligned, and mCountryPro keeps its previous value.
        tNickName = Singleton<PacketManager>.Instance.GetString(br);
        tUserId = br.ReadInt32();
        tIsGm = br.ReadInt32();
        tTeachNickName = Singleton<PacketManager>.Instance.GetString(br);
        CountryTypeEnum countryId = (CountryTypeEnum)br.ReadInt32();
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mCountryProList.ContainsKey(countryId))
        {
            mCountryPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mCountryProList[countryId];
        }
        else
        {
            Debuger.LogError("InitUserInfo countryPro not found, countryProId = " + countryId);
        }

        //是否可以领取chongzhi shouzhuan
        tIsGetPayFirstReward = br.ReadInt32();
        tIsOpenAutoBattle = br.ReadInt32();
		tBattleSpeedLv = br.ReadInt32();
    }

    public void InitBaseUserInfo(BinaryReader br)
    {
        // Only a new id greater than a previous non-zero id sends USER_BANNERET_LV_UP, so a first
        // load from 0 never does. Example: 3 then 4 sends, 0 then 4 does not. An unknown id is
        // logged and the old BanneretPro stays.
        int tmpBannerId = 0;
        if (mBanneretPro != null)
        {
            tmpBannerId = mBanneretPro.tId;
        }

        int bannerId = br.ReadInt32();
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList.ContainsKey(bannerId))
        {
            mBanneretPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList[bannerId];
            //表示升级了,发包做升级处理
            if (bannerId > tmpBannerId && tmpBannerId != 0)
            {
                Singleton<PacketManager>.Instance.SendMssgToView(Opcodes.USER_BANNERET_LV_UP);
            }
        }
        else
        {
            Debuger.LogError("InitBaseUserInfo BanneretPro not found, id = " + bannerId);
        }
    }

    public int RecoverMuscleNeedGold()
    {
        int muscleArgs = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_ARGS);
        int muscleGap = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_GAP);
        int alreadyBuyNum = GetAttr(AttrType.ATTR_MUSCLE_BUY_NUM);
       
        // The price rises by muscleArgs every muscleGap purchases, using integer division.
        // Example: gap 5, args 50 and 7 already bought give (1 + 1) × 50 = 100. A gap of 0 throws
        // DivideByZeroException.
        int needGold = (alreadyBuyNum / muscleGap + 1) * muscleArgs;
        return needGold;
    }
}//end class UserAttr
