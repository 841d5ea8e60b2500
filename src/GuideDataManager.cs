/*
 * Tracks the player's tutorial progress and one-off triggered guides. InitGuideData reads the
 * saved guide id and finish flag from a binary stream, then resolves them to step 1 of that guide
 * in the downloaded guide table. GuideProFinish moves to the next guide id in that table and
 * reports the finished id through SendPacket. GuideClear resets progress to the base id. The
 * level, gate and main-task trigger methods set mTriggerGuideEnum from their lookup tables, and a
 * GuideProFinish call with the trigger send type resets it. GuideProFinish and GuideClear read
 * mGuideData directly, so InitGuideData has to run first.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class GuideDataManager 
{
	/// <summary>
	/// 引导类核心数据，不能为null
	/// </summary>
	public GuideData mGuideData;

	/// <summary>
	/// 触发引导的类型，等状态转换后为GuildeProIdEnum.GUIDE_PRO_ID_BASE
	/// </summary>
	public GuildeProIdEnum mTriggerGuideEnum;

	#region Init
	public void InitGuideData(System.IO.BinaryReader br)
	{
		mGuideData = null;

		// The stream holds two Int32s, the guide id and then the finish flag, so the reads must
		// stay in this order.
		GuildeProIdEnum guideProId = (GuildeProIdEnum) br.ReadInt32();

		mGuideData = new GuideData();
		mGuideData.mGuildeProIdEnum = guideProId;
		GuidePro guidePro = GetGuidePro(guideProId);


		// An id with no step-1 row in the table falls back to the base id, so a saved id that is
		// no longer in the table does not point at a missing guide.
		if(guidePro == null)
		{
			mGuideData.mGuildeProIdEnum = GuildeProIdEnum.GUIDE_PRO_ID_BASE;
		}

		mGuideData.tIsFinish = br.ReadInt32();

		// A finished guide that is also the highest guide id means the whole tutorial is done. For
		// example, tIsFinish 1 with an id equal to mMaxGuideProId leaves the base id and a null
		// mGuidePro.
		if(mGuideData.tIsFinish == 1 && mGuideData.mGuildeProIdEnum == Singleton<UserDataManager>.Instance.downLoadDataManager.mMaxGuideProId)
		{
			guidePro = null;
			mGuideData.mGuildeProIdEnum = GuildeProIdEnum.GUIDE_PRO_ID_BASE;
		}


		Debuger.Log(mGuideData.mGuildeProIdEnum);

		mGuideData.mGuidePro = guidePro;
		// Three progress counters start at zero, and GuideProFinish zeroes all of them whenever it
		// moves to a new guide.
		mGuideData.mValue = new int[3];

		for(int i = 0 ; i < 3;i ++)
		{
			mGuideData.mValue[i] = 0;
		}
	}

	#endregion

	#region interface

	/// <summary>
	/// Returns the first table row with this id and step 1, or null when there is none, because
	/// List.Find returns the default value.
	/// </summary>
	public GuidePro GetGuidePro(GuildeProIdEnum guideProId)
	{

		return Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideProList.Find(o => (o.tId == guideProId && o.tStepId == 1));
	}

	public void GuideProFinish(GuideSendTypeEnum sendType)
	{
		// Finishing a triggered guide only clears the trigger and leaves the main tutorial
		// progress as it is.
		if( sendType == GuideSendTypeEnum.GIODE_SEND_TYPE_TRIGGER)
		{
			Debuger.Log("finish trigger Guide, guideTriggerId = " + mTriggerGuideEnum);
			mTriggerGuideEnum = GuildeProIdEnum.GUIDE_PRO_ID_BASE;

			return;
		}

		Debuger.Log("call guidePro finish sendType = " + sendType);

		if(mGuideData.mGuidePro == null)
		{
			Debuger.LogError("GuideProFinish GuidePro is null ");

			// 这个可能是之前版本存的引导状态，现在没有相应的引导策划表，所以先清理
			if(mTriggerGuideEnum != 0)
			{
				mTriggerGuideEnum = GuildeProIdEnum.GUIDE_PRO_ID_BASE;
			}

			return ;
		}


		// Only a completion of the send type set on the current guide row advances progress; any
		// other type is ignored.
		if(mGuideData.mGuidePro.mGuideSendTypeEnum != sendType)
		{
			return ;
		}

		GuildeProIdEnum srcId = mGuideData.mGuidePro.tId;

		List<GuidePro> proList = Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideProList;
		// The scan walks forward from the current row and stops at the first row whose tId
		// differs, so the list order decides which guide comes next. If no differing row follows,
		// mGuidePro stays unchanged.
		int index = proList.IndexOf(mGuideData.mGuidePro);
		int count = proList.Count;

		// 找到下一个id的step 1
		for(int i = index;i < proList.Count ;i ++)
		{
			GuidePro guidePro = proList[i];
			
			if(guidePro.tId != mGuideData.mGuidePro.tId)
			{
				mGuideData.mGuidePro = guidePro;
				mGuideData.mGuildeProIdEnum = guidePro.tId;

				// clear data for new step
				for(int j = 0; j < mGuideData.mValue.Length;j ++)
				{
					mGuideData.mValue[j] = 0;
				}

				break;
			}
		}



		// Finishing the highest guide id marks the tutorial as done, replacing whatever the scan
		// found.
		if(srcId == Singleton<UserDataManager>.Instance.downLoadDataManager.mMaxGuideProId)
		{
			//设置到结束
			mGuideData.mGuidePro = null;
			mGuideData.mGuildeProIdEnum = GuildeProIdEnum.GUIDE_PRO_ID_BASE;
		}
		
		Debuger.Log("src proId = " + srcId + " now.mGuildeProIdEnum = " + mGuideData.mGuildeProIdEnum);

		// The server is sent the id that was just finished (srcId), not the newly selected one.
		Singleton<SendPacket>.Instance.GUIDE_FINISH(srcId);
	}

	public void GuideClear()
	{
		// An id of 0 is treated as already finished, so nothing is reset or sent.
		if(mGuideData.mGuildeProIdEnum == 0)
		{
			Debuger.LogError("GuideClear guide is finish already");
			
			return ;
		}
		
		
		mGuideData.mGuildeProIdEnum = GuildeProIdEnum.GUIDE_PRO_ID_BASE;
		
		
		mGuideData.mGuidePro = null;

		Singleton<SendPacket>.Instance.GUIDE_CLEAR();
	}

	/// <summary>
	/// Checks the levels srcLv+1 through nowLv in ascending order and fires only the first one that
	/// has a trigger entry. For example, srcLv 4 and nowLv 7 with entries at 6 and 7 trigger only
	/// level 6's guide. In an unexpected scene the loop still stops at that level without setting a
	/// trigger.
	/// </summary>
	public void GuideTriggerLv(int srcLv, int nowLv)
	{
		if(nowLv <= srcLv)
		{
			Debuger.LogError("GuideTriggerLv lv err, srcLv = " + srcLv + " nowLv = " + nowLv);
			return ;
		}

		Dictionary<int, GuideTriggerPro > proList = Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideTriggerProLvList;


		for(int i = srcLv + 1; i <= nowLv; i ++)
		{
			if(proList.ContainsKey(i))
			{
				GuideTriggerPro pro = proList[i];


				if(GlobalModule.Instance.currentScene == "Lobby")
				{
					mTriggerGuideEnum = pro.tGuideProId;
					// In the lobby the guide UI is created right away; in a fight the id is only
					// recorded.
					LobbyManager.Instance.CreateGuide();

					Debuger.Log("levelup TriggerGuide, in lobby ");
				}
				else if(GlobalModule.Instance.currentScene == "Fighting")
				{
					mTriggerGuideEnum = pro.tGuideProId;
					
					Debuger.Log("levelup TriggerGuide, in fighting ");
				}
				else
				{
					Debuger.LogError("GuideTriggerLv scene err, sceneName = " + GlobalModule.Instance.currentScene);
				}

				Debuger.Log("levelUp triggerGuide, srcLv = "  + srcLv + " nowLv = " + nowLv + " triggerLv = "+ i + " GuideProId = " + pro.tGuideProId + " triggerId = " + pro.tId);
				// 只会触发一个，直接退出
				break;
			}
		}
	}

	/// <summary>
	/// Fires only on the first win of the player's current highest gate: isWin is nonzero, gateId
	/// equals srcMaxGateId, and that gate had no earlier win. It records the guide id but does not
	/// create any UI.
	/// </summary>
	public void GuideTriggerGate(int gateId, int isWin,int srcMaxGateId, int srcMaxGateIsWin)
	{

		if(isWin == 0)
		{
			return ;
		}


		if(gateId != srcMaxGateId)
		{
			return ;
		}

		// 打一次就会触发，多次没有意义
		if(srcMaxGateIsWin >0)
		{
			return ;
		}


		Dictionary<int,GuideTriggerPro> proList = Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideTriggerProGateList;

		if(proList.ContainsKey(gateId))
		{		
			GuideTriggerPro pro = proList[gateId];


			mTriggerGuideEnum = pro.tGuideProId;

			Debuger.Log("GuideTriggerGate gateId = " + gateId + " guideId = " + pro.tGuideProId + " triggerId = " + pro.tId );
		}
	}

	public void GuideTriggerTaskMain(int taskMainProId)
	{
		Dictionary<int,GuideTriggerPro> proList = Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideTriggerProTaskMainList;
		
		if(proList.ContainsKey(taskMainProId))
		{		
			GuideTriggerPro pro = proList[taskMainProId];
			
			
			mTriggerGuideEnum = pro.tGuideProId;

			// Unlike the level trigger, this creates the lobby guide without checking the current
			// scene.
			LobbyManager.Instance.CreateGuide();
			
			Debuger.Log("GuideTriggerTaskMain success taskMainProId = " + taskMainProId + " mTriggerGuideEnum = " + mTriggerGuideEnum + " triggerId = "  + pro.tId);
		}
	}
	#endregion
}
