/// <summary>
/// Holds one mail and builds its message text and reward list from the mail type in mMailPro.
/// mValue holds raw integers whose meaning depends on that type. Within this class, only
/// GetGoodsList sets mSrcArenaRanking and mNowArenaRanking from mValue, and GetMsg formats them for
/// arena-defence losses, so GetGoodsList has to run first for that type. Unsupported types log an
/// error and produce an empty string or an empty list.
/// </summary>
public class MailData
{
	//邮件id
	public int tMailId;

	//邮件配置信息
	public MailPro mMailPro;

	//发送人的Id
	public int tSendUserId;

	//发送人的昵称
	public string tSendNickName;

	//发送邮箱时间
	public int tTime;
	
	//是否已打开
	public int tIsOpen;

    public string tValueStr1;

    public string tValueStr2;


    public int mSrcArenaRanking;

    public int mNowArenaRanking;

    public int mChangeSliver;

    public int mChangeForage;

    public int mChangeExploit;

    public int mChangePrestige;

	/// <summary>
	/// Fixed at 50 slots; GetGoodsList reads at most index 3.
	/// </summary>
	public int[] mValue = new int[50];

	public MailData()
	{

	}
	
	public string GetTimeStr()
	{
		string timeStr = TimeManager.GetTimeBeforeStr(tTime);

		return timeStr;
	}

	/// <summary>
	/// Returns 0 for both arena defence types; any other type logs an error and also returns 0.
	/// </summary>
	public int GetArenaRankerChangeNum()
	{
		switch(mMailPro.tType)
		{
		case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_WIN:
		{
			return 0;
		}
			
		case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_LOSE:
			break;
			
		default:
		{
			Debuger.LogError("GetArenaRankerChangeNum err");
		}
			break;
		}

		return 0;
	}

	//<summery> 读取消息 </summery>
	public string GetMsg()
	{
		string msg = string.Empty;


		switch(mMailPro.tType)
		{
		case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_WIN:
		{
			msg = string.Format(mMailPro.tStrFormat, tSendNickName);
		}
			break;
			
		case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_LOSE:
		{
			msg = string.Format(mMailPro.tStrFormat, tSendNickName, mSrcArenaRanking, mNowArenaRanking);
		}
			break;
			
		case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_WIN:
		case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_LOSE:
		{
            //掠夺被掠夺的都显示自己的
            msg = string.Format(mMailPro.tStrFormat, tSendNickName, mChangeSliver, mChangeExploit, -mChangePrestige);
		}
			break;
			
		default:
		{
			Debuger.LogError("MailData GetMsg not suport type, type = " + mMailPro.tType + " id = " + mMailPro.tId);
		}
			break;
		}


		return msg;
	}

	public System.Collections.Generic.List<RewardGoodPro> GetGoodsList()
	{
		System.Collections.Generic.List<RewardGoodPro> rewardGoodList = new System.Collections.Generic.List<RewardGoodPro>();

		switch(mMailPro.tType)
		{
		case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_WIN:
		{
			mSrcArenaRanking = 0;
			mNowArenaRanking = 0;
		}
			break;
			
		case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_LOSE:
		{
			// For an arena defence loss, slots 0 and 1 hold the original and the new ranking,
			// which GetMsg later formats.
			mSrcArenaRanking = mValue[0];
			mNowArenaRanking = mValue[1];
		}
			break;
			
		case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_WIN:
		case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_LOSE:
		{
			int totalSliverMax = mValue[0];
			int totalSliverLeft = mValue[1];
			int totalExploitMax = mValue[2];
			int totalExploitLeft = mValue[3];

            // Silver, forage and exploit are passed negated, so they appear with the opposite sign
            // of the stored change, while prestige is passed unchanged.
            rewardGoodList.Add(Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(TableType.TABLE_TYPE_ATTR, (int)AttrType.ATTR_SILVER, -mChangeSliver));     //可能为零
			rewardGoodList.Add(Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(TableType.TABLE_TYPE_ATTR, (int)AttrType.ATTR_FORAGE, -mChangeForage));
            rewardGoodList.Add(Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(TableType.TABLE_TYPE_ATTR, (int)AttrType.ATTR_EXPLOIT, -mChangeExploit));      //也可能为零

            rewardGoodList.Add(Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(TableType.TABLE_TYPE_ATTR, (int)AttrType.ATTR_PRESTIGE, mChangePrestige));     //可能是负的
        }
			break;
			
		default:
		{
			Debuger.LogError("MailData GetGoodsList not suport type, type = " + mMailPro.tType + " id = " + mMailPro.tId);
		}
			break;
		}



		// Arena mail types return an empty list; they only set the ranking fields.
		return rewardGoodList;
	}
}
