using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class MailDataManager
{
	public Dictionary<int, MailData> mMailDataList = new Dictionary<int, MailData> ();

	public MailDataManager ()
	{

	}

	public void InitMailData(BinaryReader br)
	{
		mMailDataList.Clear ();

		ChangeMailData(br);
	}

	public void ChangeMailData(BinaryReader br)
	{
		int wNum = br.ReadInt32 ();

		for (int i = 0; i < wNum; i++) 
		{
			int mailId = br.ReadInt32();

			MailData mailData = null;
			if (mMailDataList.ContainsKey(mailId))
			{
				mailData = mMailDataList[mailId];
			}
			else
			{
				mailData = new MailData();
				mMailDataList[mailId] = mailData;
				mailData.tMailId = mailId;
			}

			int mailProId = br.ReadInt32();
			if ( Singleton<UserDataManager>.Instance.downLoadDataManager.mMailProList.ContainsKey(mailProId))
			{
				mailData.mMailPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mMailProList[mailProId];
			}
			else
			{
				mailData.mMailPro = null;
				Debuger.LogError("ChangeMailData MailPro not found, proId = " + mailProId);
			}

			mailData.tSendUserId = br.ReadInt32();
			mailData.tSendNickName = Singleton<PacketManager>.Instance.GetString(br);
			mailData.tTime = br.ReadInt32();
			mailData.tIsOpen = br.ReadInt32();
			for (int j = 0; j < 5; j++)
			{
				mailData.mValue[j] = br.ReadInt32 ();
			}

			switch (mailData.mMailPro.tType)
			{
			case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_WIN:
				mailData.mSrcArenaRanking = 0;
				mailData.mNowArenaRanking = 0;
				break;
			case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_LOSE:
				mailData.mSrcArenaRanking = mailData.mValue[0];
				mailData.mNowArenaRanking = mailData.mValue[1];
				break;
			case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_WIN:
			case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_LOSE:
				mailData.mChangeSliver = mailData.mValue[0];
				mailData.mChangeForage = mailData.mValue[1];
				mailData.mChangeExploit = mailData.mValue[2];
				mailData.mChangePrestige = mailData.mValue[3];		
				if (mailData.mMailPro.tType == MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_WIN)
				{
					mailData.mChangePrestige = mailData.mChangePrestige;
				}
				else
				{
					mailData.mChangePrestige = -mailData.mChangePrestige;
				}
				break;
			default:
				Debuger.LogError("MailData GetGoodsList not suport type, type = " + mailData.mMailPro.tType + " id = " + mailData.mMailPro.tId);
				break;
			}
			
			mailData.tValueStr1 = Singleton<PacketManager>.Instance.GetString(br);
			mailData.tValueStr2 = Singleton<PacketManager>.Instance.GetString(br);

			RemoveFirstMail ();
		}
	}

	private void RemoveFirstMail()
	{
		if (mMailDataList.Count > 20 )
		{
			int wKey = 0;

			foreach (int key in mMailDataList.Keys)
			{
				wKey = key;
				break;
			}

			if (wKey != 0)
			{
				mMailDataList.Remove(wKey);
			}
			else
			{
				Debuger.LogError("RemoveFirstMail key not found, key = " + wKey);
			}
		}
	}

	public int MailOpen(MailShowTypeEnum showType)
	{
		int resultNum = 0;
		foreach(MailData mailData in mMailDataList.Values)
		{
			if(mailData.mMailPro.tShowType != showType)
			{
				continue;
			}

			if (mailData.tIsOpen != 0)
			{
				continue;
			}

			resultNum ++;

			mailData.tIsOpen = 1;
		}

		return resultNum;
	}

	public int GetMailUnOpenNum(MailShowTypeEnum showType)
	{
		int resultNum = 0;
		foreach (MailData mailData in mMailDataList.Values)
		{
			if (mailData.mMailPro.tShowType != showType)
			{
				continue;
			}
			
			if (mailData.tIsOpen == 1)
			{
				continue;
			}

			resultNum ++;
		}

		return resultNum;
	}

	private int SortMailData(MailData p1, MailData p2)
	{
		if(p1.tMailId > p2.tMailId)
		{
			return -1;
		}
		if(p1.tMailId < p2.tMailId)
		{
			return 1;
		}
		return 0;
	}

	public List<MailData> GetMailList(MailShowTypeEnum showType)
	{
		List<MailData> resultList = new List<MailData>();

		foreach (MailData mailData in mMailDataList.Values)
		{
			if (mailData.mMailPro.tShowType != showType)
			{
				continue;
			}
			
			resultList.Add(mailData);
		}

		resultList.Sort(SortMailData);

		return resultList;
	}
}
