/*
 * Holds the player's social settings data: students, the teacher's name and the exchange card just
 * used, plus the list of head images the player can pick. StudentInit rebuilds the student
 * dictionary, and StudentChange upserts it. Each StudentData resolves its reward and head image
 * through download-data lookups. The message holders are filled by their Init methods for later
 * display.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class StudentData
{
    public int tStudentUserId;
    public string tStudentNickName;
    public int tStudentLv;
    public int tGetRewardLv;
    public int tHeadImgId;

    /// <summary>
    /// Passes the student's level and last reward level to the download data manager, which decides
    /// whether a reward is pending.
    /// </summary>
    public bool IsCanGetReward()
    {
        return UserDataManager.Instance.downLoadDataManager.IsCanGetStudentReward(tStudentLv, tGetRewardLv);
    }

    public StudentRewardPro GetStudentRewardPro()
    {
        return UserDataManager.Instance.downLoadDataManager.GetStudentRewardPro(tStudentLv, tGetRewardLv);
    }

    /// <summary>
    /// Falls back to the image of the hero entry keyed 1101 when the head image id matches no hero.
    /// </summary>
    public string GetHeadImg()
    {
        HeroPro mHeroPro = UserDataManager.Instance.downLoadDataManager.GetHeroProNotErr(tHeadImgId);
        if (null != mHeroPro)
        {
            return mHeroPro.tImgName;
        }
        else
        {
            return UserDataManager.Instance.downLoadDataManager.heroProList[1101].tImgName;
        }
    }
}

public class GetTeacherNameMsg
{
    public string tNickName;
}

public class GetExchangeCardUseMsg
{
    public ExchangeCardPro mExchangeCardPro;
}


public class SetDataManager
{
    public Dictionary<int, StudentData> mStudentDataList = new Dictionary<int, StudentData>();

    public GetTeacherNameMsg mGetTeacherNameMsg = new GetTeacherNameMsg();
    public GetExchangeCardUseMsg mGetExchangeCardUseMsg = new GetExchangeCardUseMsg();

    /// <summary>
    /// Builds one HeroPro per distinct hero name id among the player's heroes. Keying the
    /// dictionary by tHeroNameProId collapses duplicates. The name id of the current head image is
    /// left out. If that image id matches no hero, jlHeroId stays 0 and nothing is excluded unless
    /// a hero has name id 0. The order follows dictionary enumeration.
    /// </summary>
    public List<HeroPro> GetHeadImg()
    {
        Dictionary<int,HeroPro> mHeroProList = new Dictionary<int, HeroPro>();
        List<HeroPro> mHeroProShowList = new List<HeroPro>();
        int imgId = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_HEAD_IMG_ID);
        HeroPro nowHeroPro = UserDataManager.Instance.downLoadDataManager.GetHeroProNotErr(imgId);
        int jlHeroId = 0;
        if(null != nowHeroPro)
        {
            jlHeroId = nowHeroPro.tHeroNameProId;
        }
          
        foreach (HeroData mHeroData in UserDataManager.Instance.heroDataManager.heroDataList.Values)
        {
            if(jlHeroId != mHeroData.heroPro.tHeroNameProId)
            {
                // Looks up the HeroPro by the name id itself rather than by the owned hero's id.
                mHeroProList[mHeroData.heroPro.tHeroNameProId] = UserDataManager.Instance.downLoadDataManager.GetHeroPro(mHeroData.heroPro.tHeroNameProId);
            }
            
        }

        foreach(HeroPro mHeroPro in mHeroProList.Values)
        {
            mHeroProShowList.Add(mHeroPro);
        }

        return mHeroProShowList;
    }

    public void StudentInit(BinaryReader br)
    {
        mStudentDataList.Clear();
        StudentChange(br);
    }

    /// <summary>
    /// Each record is a user id, then a nickname string, level, reward level and head image id.
    /// Existing students are overwritten field by field. Students absent from the packet remain,
    /// and only StudentInit or DeleteStudent removes them.
    /// </summary>
    public void StudentChange(BinaryReader br)
    {
        int len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            int tStudentUserId = br.ReadInt32();
            StudentData mStudentData = null;
            if (mStudentDataList.ContainsKey(tStudentUserId))
            {
                mStudentData = mStudentDataList[tStudentUserId];
            }
            else
            {
                mStudentData = new StudentData();
                mStudentData.tStudentUserId = tStudentUserId;

                mStudentDataList[mStudentData.tStudentUserId] = mStudentData;
            }
            mStudentData.tStudentNickName = PacketManager.Instance.GetString(br);
            mStudentData.tStudentLv = br.ReadInt32();
            mStudentData.tGetRewardLv = br.ReadInt32();
            mStudentData.tHeadImgId = br.ReadInt32();
        }
    }

    public void InitGetTeacherNameMsg(BinaryReader br)
    {
        mGetTeacherNameMsg.tNickName = PacketManager.Instance.GetString(br);
        // Also copies the name into the user attributes so other screens can read it there.
        UserDataManager.Instance.mUserAttr.tTeachNickName = mGetTeacherNameMsg.tNickName;
    }

    public void DeleteStudent(int studentUserId)
    {
        if (mStudentDataList.ContainsKey(studentUserId))
        {
            mStudentDataList.Remove(studentUserId);
        }
        else
        {
            Debuger.LogError("DeleteStudent stuudent not found, id = " + studentUserId);
        }
    }

    /// <summary>
    /// Clears the stored card on an unknown id so an earlier card is not shown by mistake.
    /// </summary>
    public void InitGetExchangeCardUseMsg(BinaryReader br)
    {
        int proId = br.ReadInt32();
        if(UserDataManager.Instance.downLoadDataManager.mExchangeCardProList.ContainsKey(proId))
        {
            mGetExchangeCardUseMsg.mExchangeCardPro = UserDataManager.Instance.downLoadDataManager.mExchangeCardProList[proId];
        }
        else
        {
            Debuger.LogError("InitGetExchangeCardUseMsg proid err, proId = " + proId);
            mGetExchangeCardUseMsg.mExchangeCardPro = null;
        }
    }
}
