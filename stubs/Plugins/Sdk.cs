// Stand-in for the platform SDK C# wrappers (TBT, UC, Xiaomi): these platforms are never selected at run time, so each static method only logs (Debug.Log) and does nothing.
using UnityEngine;

/// <summary>The TBT (同步推) SDK wrapper.</summary>
public class TbtSdkAPI
{
	public static void TBInit() { Debug.Log("TbtSdkAPI.TBInit: no TBT SDK in this build"); }
	public static void TBLogin(int tag) { Debug.Log("TbtSdkAPI.TBLogin(" + tag + "): no TBT SDK in this build"); }
	public static void TBIsLogined() { Debug.Log("TbtSdkAPI.TBIsLogined: no TBT SDK in this build"); }
	public static void TBUserID() { Debug.Log("TbtSdkAPI.TBUserID: no TBT SDK in this build"); }
	public static void TBPayRMB(int rmb, string order, string desc) { Debug.Log("TbtSdkAPI.TBPayRMB(" + rmb + ", " + order + "): no TBT SDK in this build, nothing paid"); }
}

/// <summary>The UC (九游) SDK wrapper.</summary>
public class UCGameSdk
{
	public static void Init() { Debug.Log("UCGameSdk.Init: no UC SDK in this build"); }
	public static void login(bool enableGameAccount, string gameAccountTitle) { Debug.Log("UCGameSdk.login: no UC SDK in this build"); }

	/// <summary>The signed-in session id; there is no session without the SDK.</summary>
	public static string getSid() { Debug.Log("UCGameSdk.getSid: no UC SDK in this build"); return string.Empty; }

	public static void pay(bool allowContinuousPay, int amount, int serverId, string roleId, string roleName, string grade, string customInfo, string notifyUrl)
	{
		Debug.Log("UCGameSdk.pay(" + amount + ", " + customInfo + "): no UC SDK in this build, nothing paid");
	}

	public static void exitSDK() { Debug.Log("UCGameSdk.exitSDK: no UC SDK in this build"); }
}

public enum UCLoggingLevel { LOGGING_LEVEL_DEBUG = 0, LOGGING_LEVEL_INFO = 1, LOGGING_LEVEL_ERROR = 2 }

public enum UCGameOrientation { GAME_ORIENTATION_HORIZONTAL = 0, GAME_ORIENTATION_VERTICAL = 1 }

public enum UCUILoginUISwitch { NOT_LOGIN_UI_SWITCH = 0, LOGIN_UI_SWITCH = 1 }

/// <summary>The Xiaomi (小米) SDK's signed-in user, filled from the SDK's login message.</summary>
public class XMUser
{
	public string UserId;
	public string ChannelId;
	public string ChannelUserId;
	public string Token;
	public string ProductCode;
}

/// <summary>The Xiaomi SDK's exit callbacks.</summary>
public interface ExitCallback
{
	void OnGameExit();
	void OnNo3rd();
}
