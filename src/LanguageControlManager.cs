/*
 * Builds a table of supported languages and picks the current one at start-up. InitLanagerControl
 * registers enum values through AddLanguage, then chooses a language from the system language and
 * platform. Every choice goes through SetCurLanguage, which keeps mLanguageObjCur,
 * mLanguageEnumCur and mLanguageTableIndex in step. InitLanagerControl must run before those
 * fields are read, because mLanguageObjCur is null until then. The two AndroidCall helpers invoke
 * a named method on the running Unity Android activity.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class LanguageObj
{
	public LanguageEnum mLanguageEnum;

	public int mTableIndex;

	public LanguageObj(LanguageEnum languageEnum)
	{
		mLanguageEnum = languageEnum;

		// The table index is zero-based and one below the enum value: enum value 1 gives index 0,
		// and value 3 gives index 2.
		mTableIndex = (int)mLanguageEnum - 1;
	}
}

public class LanguageControlManager
{
	/// <summary>
	/// Native symbol linked into the iOS player; its int result is cast straight to LanguageEnum,
	/// so it must match the enum's numbering.
	/// </summary>
	[DllImport("__Internal")]
	private static extern int  GetChinesLanguage();

	public LanguageObj mLanguageObjCur;

	public LanguageEnum mLanguageEnumCur;

	public int mLanguageTableIndex;

	private Dictionary<LanguageEnum, LanguageObj> mLanguageObjDic = new Dictionary<LanguageEnum, LanguageObj>();

	private List<LanguageObj> mLanguageObjList = new List<LanguageObj>();

	public LanguageControlManager()
	{

	}

	public void InitLanagerControl()
	{
		// Registers enum values 1, 2 and 3 only, so any other value is unsupported and falls back
		// to Chinese in SetCurLanguage.
		for(int i = 1; i < 4; i++)
		{
			AddLanguage((LanguageEnum)i);
		}

		foreach(LanguageObj languageObj in mLanguageObjDic.Values)
		{
			Debuger.Log("support language enum = " + languageObj.mLanguageEnum 
				+ " tableIndex = " + languageObj.mTableIndex);
		}

		Debuger.Log("systemLanguage = " + Application.systemLanguage);

		switch(Application.systemLanguage)
		{
			
		case SystemLanguage.Chinese:
		{
			Debuger.Log("Application.platform = " + Application.platform);

			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				LanguageEnum tempLanguage = (LanguageEnum)GetChinesLanguage();

				Debuger.Log("tempLanguage = " + tempLanguage);
			
				SetCurLanguage(tempLanguage);
			}
			else if(Application.platform == RuntimePlatform.Android)
			{
				SetCurLanguage((LanguageEnum)GetChineseLanguageAndroid());
			}
			else
			{
				SetCurLanguage(LanguageEnum.LanguageEnumChinese);
			}
		}
			break;
			
		case SystemLanguage.English:
		{
			SetCurLanguage(LanguageEnum.LanguageEnumEnglish);
		}
			break;
			
		default:
		{
			SetCurLanguage(LanguageEnum.LanguageEnumChinese);
		}
			break;
		}

		//手动设置语言
		//目完成所有界面手动设置国语，完全不使用英文
		SetCurLanguage(LanguageEnum.LanguageEnumChinese);

		// The switch's choice has already been replaced by the unconditional Chinese selection
		// just above, so this branch only repeats that call.
		if(mLanguageObjCur == null)
		{
			Debuger.LogError("InitLanagerControl mLanguageObjCur is null plat = " + RuntimePlatform.IPhonePlayer 
				+ " language = " + Application.systemLanguage);
			
			SetCurLanguage(LanguageEnum.LanguageEnumChinese);
		}

		Debuger.Log("set language success, languageEnum = " + mLanguageEnumCur + 
			" tableIndex = " + mLanguageTableIndex + 
			" languageObj = " + mLanguageObjCur + 
			" objEnum = " + mLanguageObjCur.mLanguageEnum);
	}

	private void AddLanguage(LanguageEnum languageEnum)
	{
		LanguageObj languageObj = new LanguageObj(languageEnum);
		
		// The indexer assignment makes a repeated enum replace its dictionary entry, while the
		// list would still gain a second object.
		mLanguageObjDic[languageObj.mLanguageEnum] = languageObj;
		mLanguageObjList.Add(languageObj);
	}

	private void SetCurLanguage(LanguageEnum languageEnum)
	{
		// An unregistered enum falls back to Chinese; if Chinese is not registered either, the
		// dictionary indexer below throws KeyNotFoundException.
		if(!mLanguageObjDic.ContainsKey(languageEnum))
		{
			Debuger.LogError("SetCurLanguage languageEnum Err languageEnum = " + languageEnum);
			
			languageEnum = LanguageEnum.LanguageEnumChinese;
		}
		
		// All three current-language fields are written together, so mLanguageTableIndex always
		// matches mLanguageObjCur.
		mLanguageObjCur = mLanguageObjDic[languageEnum];

		mLanguageEnumCur = languageEnum;

		mLanguageTableIndex = mLanguageObjCur.mTableIndex;
	}

	/// <summary>
	/// Returns 1 on every path, which the caller casts to LanguageEnum as the Android choice.
	/// </summary>
	private int GetChineseLanguageAndroid()
	{
		//1：汉字
		//2：英文
		int index = 1;

		//如果手机系统是英文，我们还是设置汉文
		index = 1;
		
		return index;
	}

	private static T AndroidCall<T>(string methodName, params object[] param) 
	{
		// Reaches the running activity through UnityPlayer.currentActivity, which exists only in
		// an Android player.
		AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
		return jo.Call<T>(methodName, param);
	}
	
	private static void AndroidCall(string methodName,params object[] param)
	{
		AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call(methodName,param);
	}
}
