/*
 * Stamina details shown while the panel is pressed. OnPress plays the scale tween forward and
 * starts a refresh that redraws the current time, recovery times, purchase count and interval.
 * OnRelese reverses the tween and stops the refresh. Each refresh waits one second and then starts
 * a new coroutine, so StopAllCoroutines is what ends the chain.
 */
using UnityEngine;
using System.Collections;

public class MuscleInfo : MonoBehaviour {

	public UILabel allResumeTimeLabel;
		private string allResumeTitle = "恢复全部体力：{0}";
	public UILabel buyNumLabel;
		private string buyNumTitle = "已买体力次数：{0}/{1}";
	public UILabel currentTimeLabel;
		private string currentTimeTitle = "当前时间：{0}";
	public UILabel resumeNeedTimeLabel;
		private string resumeOneNeedTime = "下点体力恢复：{0}";
	public UILabel resumeTimeLabel;
		private string resumeTime ="恢复时间间隔：{0}分钟";

	public TweenScale tweenScale;
	void Awake ()
	{
		tweenScale = GetComponent<TweenScale> ();
	}

	public void Init ()
	{
		StartCoroutine (TimeCountDown ());
	}
	IEnumerator TimeCountDown ()
	{
		
		currentTimeLabel.text = string.Format(currentTimeTitle,TimeManager.GetTime(TimeManager.GetEpochSyn().ToString()).ToString("HH:mm:ss"));
		resumeTimeLabel.text = string.Format(resumeOneNeedTime,TimeManager.GetTimeString (TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.tMuscleCd), "HH:mm:ss"));
		
		// The stamina cap is the player's level plus the configured initial cap, minus one. For
		// example, level 10 with 60 gives 69.
		int maxNum=Singleton<UserDataManager>.Instance.mUserAttr.GetAttr (AttrType.ATTR_LV) + Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue (IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1;
		int oneNeedTime=Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue (IntProEnum.INT_USER_MUSCLE_CD);
		
		int vipLv = Singleton<UserDataManager> .Instance.mVipDataManager.GetVipLv ();

		int buyNum =  Singleton<UserDataManager> .Instance.mUserAttr.GetAttr (AttrType.ATTR_MUSCLE_BUY_NUM);
		int maxCanBuyNum = Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList [vipLv].tBuyMuscleNum;
		
		
		buyNumLabel .text=string.Format(buyNumTitle,buyNum,maxCanBuyNum);
		
		
		// Time to full is the points still missing after the one in progress, times the per-point
		// time, plus the time left on that point. For example, cap 69, stamina 60, 360 per point
		// and 120 left give 8 × 360 + 120 = 3000. At or above the cap it is 0.
		int totalCd = (maxNum - Singleton<UserDataManager> .Instance.mUserAttr.GetAttr (AttrType.ATTR_MUSCLE) - 1) * oneNeedTime + TimeManager.GetFitureSyn( Singleton<UserDataManager>.Instance.mUserAttr.tMuscleCd );
		
		if(maxNum <= Singleton<UserDataManager> .Instance.mUserAttr.GetAttr (AttrType.ATTR_MUSCLE))
		{
			totalCd=0;
		}	
		
		allResumeTimeLabel.text = string.Format(allResumeTitle,TimeManager.GetTimeString(totalCd,"HH:mm:ss"));
		
		string timeStr=TimeManager.GetTimeString (oneNeedTime, "mm");
		resumeNeedTimeLabel.text=string.Format(resumeTime,timeStr);
		
		yield return new WaitForSeconds (1f);
		StartCoroutine (TimeCountDown ());

	}

	public	void OnPress()
	{
		tweenScale.PlayForward();
		Init();
	}
	
	public	void OnRelese()
	{
		tweenScale.PlayReverse();
		StopAllCoroutines();
	}
}
