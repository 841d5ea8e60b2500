/*
 * Wraps the SDK's Java helper class as a singleton. Each public method forwards its arguments,
 * boxed in order, to a static Java method named for the same action through callSdkApi. It also
 * holds the logged-in user and the login flag, which the callback handlers set after login,
 * failure and logout.
 */
using UnityEngine;

internal class XMGameProxy : Singleton<XMGameProxy>
{
    private const string SDK_JAVA_CLASS = "com.xinmei365.game.proxy.U3DHelper";

    public XMUser xMUser;
    public bool isLogin = false;

    private XMGameProxy() { }

	/**
	 * 设置用户接口回调监听
	 */ 
	public void SetUserListener() {
		callSdkApi("setUserListener");
	}

	/**
	 * 用户登录，可以传入自定义参数，登录成功后回调的返回值也会原样返回
	 */ 
	public void Login(string customParams) {
		callSdkApi("login", customParams);
	}

	/**
	 * 用户登出，自定义参数
	 */ 
	public void Logout(string customParams) {
		callSdkApi("logout", customParams);
	}

	/**
	 * 充值
	 */ 
	public void Charge(string itemName, int unitPrice, int defaultNum, string callbackInfo, string callbackUrl) {
		callSdkApi("charge", itemName, unitPrice, defaultNum, callbackInfo, callbackUrl);
	}

	/**
	 * 支付
	 */ 
	public void Pay(int amount, string unitName, int count, string callbackInfo, string callbackUrl) {
		// Argument order is amount, unit name, count, callback info, callback URL;
		// PaymentDataManager passes its order string as callbackInfo.
		callSdkApi("pay", amount, unitName, count, callbackInfo, callbackUrl);
	}

	/**
	 * 退出游戏,只能在退出游戏操作中调用一次退出游戏，否则终止应用
	 */ 
	public void Exit() {
		callSdkApi("exit");
	}

	public void SetRoleData(string roleId, string roleName, string roleLevel, string zoneId, string zoneName) {
        Debuger.Log("roleId: " + roleId + "roleName :" + roleName + " roleLevel : " + roleLevel + " zoneId : " + zoneId + " zoneName: " + zoneName);
		callSdkApi("setRoleData", roleId, roleName, roleLevel, zoneId, zoneName);
	}

	public string GetManifestMeta(string key) {
		using(AndroidJavaClass jcActivity=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = jcActivity.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				using (AndroidJavaClass javaClass = new AndroidJavaClass(SDK_JAVA_CLASS))
				{
					// Reads a manifest metadata value through the helper's static getManifestMeta
					// and logs the key together with the result.
					string retValue = javaClass.CallStatic<string>("getManifestMeta", key);
					log("LjSDK GetManifestMeta key=" + key + ",retun value=" + retValue);
					return retValue;
				}
			}
		}
	}

	// 从默认 java 文件调用对应的方法，对 SDK 方法的调用应该小心谨慎
	private static void callSdkApi(string apiName, params object[] args) {
		log("LjSDK " + apiName + " calling...");
		// A new Java class reference is created for each call and disposed after it; the arguments
		// must match the Java method's parameter types or the call fails.
		using(AndroidJavaClass javaClass = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			javaClass.CallStatic(apiName, args);
		}
	}
	
	private static void log(string msg) {
		Debuger.Log(msg);
	}
}
