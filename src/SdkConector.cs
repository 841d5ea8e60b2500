/*
 * Connects the game to a store platform SDK in two directions. Outbound, the public static
 * wrappers forward init, login, toolbar, logout and payment requests to same-named methods on the
 * current Android activity, and matching native entry points are declared for iOS. Inbound, the
 * SDK calls this component's private string-taking methods by name. They log the event, then
 * either call the platform data manager's login again, reload the Login scene, or show the player
 * a tip for some payment failures.
 */
using UnityEngine;
using System.Runtime.InteropServices;



public class SdkConector: MonoBehaviour
{

	#region android
	/// <summary>
	/// These are the SDK id, key and debug flag, used only as the arguments of the Android NdInit
	/// call, unchanged and in this order.
	/// </summary>
	private static int appid = 0;
	private static string appkey = "YOUR_APP_KEY";
	private static bool isdebug = false;
	#endregion android

	#region iosdll
	/// <summary>
	/// The "__Internal" library name binds these functions to native code linked statically into
	/// the iOS app, so they can only be resolved in an iOS player build.
	/// </summary>
	[DllImport("__Internal")]
	static extern void LsSetUnityReceiver(string gbName); // 设置接收SDK消息的 GameObject名称
	[DllImport("__Internal")]
	static extern void LsNdInit(int appId, string appKey, bool isdebug); // 初始化SDK，调用 Login 接口需先调用该接口
	[DllImport("__Internal")]
	static extern void LsNdLogin();// 调用Login API
	[DllImport("__Internal")]
	static extern void LsNdLoginEx();// 调用登陆界面
	[DllImport("__Internal")]
	static extern void LsNdShowToolBar(int point); // 显示工具栏
	[DllImport("__Internal")]
	static extern void LsNdHideToolBar(); // 隐藏工具栏
	[DllImport("__Internal")]
	static extern bool LsisLogined(); // 获取登录状态
	[DllImport("__Internal")]
	static extern void LsNdPause(); // 暂停界面
	[DllImport("__Internal")]
	static extern int LsgetCurrentLoginState();//账户登陆状态
	[DllImport("__Internal")]
	static extern string LsloginUin();//账户登陆账户
	[DllImport("__Internal")]
	static extern string LssessionId();//账户sessionid
	[DllImport("__Internal")]
	static extern string LsnickName();//昵称

	[DllImport("__Internal")]
	static extern int LsNdLogout(int param); // 登出界面，param无效
	[DllImport("__Internal")]
	static extern int LSNdUniPay(string cooOrderSerial, string productId, string productName, float productPrice, int productCount, string payDescription);// 支付接口，会弹出支付界面
	[DllImport("__Internal")]
	static extern int LsNdUniPayAsyn(string cooOrderSerial, string productId, string productName, float productPrice, int productCount, string payDescription);// 异步支付接口，会弹出支付界面
	[DllImport("__Internal")]
	static extern int LsNdUniPayForCoin(string cooOrderSerial, int needPayCoins, string payDescription);// 金币支付接口
	#endregion iosdll

	
	void Start()
	{
		Debuger.Log(transform.name);


		if (!GlobalModule.Instance.mPlatDataManager.IsIos91())
		{
			return ;
		}
	}



	#region 回调函数(当SDK的API异步操作成功或失败时，SDK会调用这些回调函数)
	void ShowCallBack(string msg)
	{
		Debuger.Log(msg);
	}

	
	//--初始化成功
	void InitResult(string msg)
	{
		// The message text is ignored, and both overloads end in the same completion step.
		InitResult();
	}

	void InitResult()
	{
		ShowCallBack("回调：初始化完成");
		// Error codes start loading only once the SDK reports that initialization has finished.
		GlobalModule.Instance.LoadErrCodeCor ();
	}
	//--登录成功
	void LoginResultSuccess(string uin)
	{
		ShowCallBack("回调：账号登陆成功"+uin);

		// An empty stored id marks a first login, which goes on to the platform login. Any other
		// value is treated as an account change and reloads the Login scene, and that includes
		// null, because null is not equal to string.Empty.
		if(string.Empty ==  GlobalModule.Instance.mPlatDataManager.mId91 )
		{
			Debuger.Log("first login");
			GlobalModule.Instance.mPlatDataManager.Login91();

		}else
		{
			Debuger.Log("change count ");
			GlobalModule.Instance.LoadLevel("Login");
		}
		 
	}

	//切换账号回调
	void LoginResultChangeOk(string uin)
	{
		ShowCallBack("回调：切换账号成功:"+uin);
		GlobalModule.Instance.LoadLevel("Login");


	}

	//-- 登陆失败
	void LoginResultFail()
	{
		ShowCallBack("回调：账号登陆失败");
		// A failed login calls the same login step again, so it is retried every time this
		// callback arrives.
		GlobalModule.Instance.mPlatDataManager.Login91();
	}

	//--暂停退出
	void PauseExit()
	{
		ShowCallBack("回调：暂停页-从桌面回游戏");
	}


	//--支付回调，用户cancel
	void PayResultUserCancel(string result)
	{
		ShowCallBack("回调：用户取消支付" + result);
	}

	//--支付回调，网络错误
	void PayResultNetworkFail(string result)
	{
		ShowCallBack("回调：支付时网络错误" + result);
		// Of the payment results, only network and server errors show a tip to the player; cancel,
		// submitted, other-error and success are only logged.
		GlobalModule.Instance.ShowTextTips("支付时网络错误");
	}

	//--支付回调，服务器端返回错误
	void PayResultServerReturnError(string result)
	{
		ShowCallBack("回调：支付时服务器发生错误" + result);
		GlobalModule.Instance.ShowTextTips("支付时服务器发生错误");
	}

	//--支付回调，订单已经提交
	void PayResultOrderSerialSubmitted(string result)
	{
		ShowCallBack("回调:订单已经提交，此时应当对游戏服务器进行轮询支付结果" + result);
	}

	//--支付回调，支付进行中发生预料之外的错误
	void PayResultOtherError(string result)
	{
		ShowCallBack("回调：支付时其他未知错误" + result);
	}

	//--支付回调，支付成功
	void PayResultSuccess(string result)
	{
		ShowCallBack("回调：支付成功，应做发货处理" + result);
	}

	void SessionInvalid(string result)
	{
		ShowCallBack("回调：Session会话失效");
		// An expired session is handled like a failed login: the same login call is made again.
		GlobalModule.Instance.mPlatDataManager.Login91();
	}

	void ExitGame(string str)
	{
		ShowCallBack("退出游戏！");
		// Application.Quit has no effect when running inside the Unity editor.
		Application.Quit();
	}

	#endregion 回调函数

	#region api

	#region android
	public static void NdInit()
	{
		// The arguments are boxed into the params array, and Unity builds the Java signature from
		// their runtime types. So the activity's NdInit must take an int, a String and a boolean
		// in this order.
		AndroidCall("NdInit", appid, appkey, isdebug);
	}

	public static void NdLogin()
	{
		Debuger.Log("call ndLogin ");
		AndroidCall("NdLogin");
	}

	public static void NdLoginEx()
	{
		AndroidCall("NdLoginEx");
	}

	public static void NdShowToolBar(int point)
	{
		AndroidCall("NdShowToolBar", point);
	}

	public static void NdHideToolBar()
	{
		AndroidCall("NdHideToolBar");
	}

	public static void NdPause()
	{

	}

	public static bool IsLogined()
	{
		bool ret = false;
		ret = AndroidCall<bool>("IsLogined");
		return ret;
	}

	public static int getCurrentLoginState()
	{
		int ret = 0;
		// The activity method is named GetCurrentLoginState, and its Java int result is converted
		// to a C# int.
		ret = AndroidCall<int>("GetCurrentLoginState");
		return ret;
	}

	public static string loginUin()
	{
		string ret = string.Empty;
		ret = AndroidCall<string>("loginUin");
		return ret;
	}

	public static string sessionId()
	{
		string ret = string.Empty;
		ret = AndroidCall<string>("sessionId");
		return ret;
	}

	public static string nickName()
	{
		string ret = string.Empty;
		ret = AndroidCall<string>("nickName");
		return ret;
	}
	public static int NdLogout(int param)
	{
		int ret = 0;
		ret = AndroidCall<int>("NdLogout",param);
		return ret;
	}

	public static int NdUniPay(string cooOrderSerial, string productId, string productName, float productPrice, int productCount, string payDescription)
	{
		int ret = 0;
		// productPrice is sent as a Java float and productCount as an int, so the activity's
		// payment methods must declare exactly those types.
		ret = AndroidCall<int>("NdUniPay", cooOrderSerial, productId, productName, productPrice, productCount, payDescription);
		return ret;
	}
	public static int NdUniPayAsyn(string cooOrderSerial, string productId, string productName, float productPrice, int productCount, string payDescription)
	{
		int ret = 0;
		ret = AndroidCall<int>("NdUniPayAsyn", cooOrderSerial, productId, productName, productPrice, productCount, payDescription);
		return ret;
	}
	public static int NdUniPayForCoin(string cooOrderSerial, int needPayCoins, string payDescription)
	{
		int ret = 0;
		ret = AndroidCall<int>("NdUniPayForCoin", cooOrderSerial, needPayCoins, payDescription);
		return ret;
	}
	public static void NdExit()
	{
		AndroidCall("NdExit");
	}
	#endregion android
	/// <summary>
	/// Gets UnityPlayer's static currentActivity, calls the named method on it and converts the
	/// Java return value to T. Both JNI references are disposed by the using blocks on every call,
	/// so nothing is cached between calls.
	/// </summary>
	private static T AndroidCall<T>(string methodName, params object[] param)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return jo.Call<T>(methodName, param);
			}
		}
	}
	/// <summary>
	/// Does the same lookup as the generic overload, for Java methods whose return value is not
	/// needed.
	/// </summary>
	private static void AndroidCall(string methodName, params object[] param)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call(methodName, param);
			}
		}
	}
	#endregion api



	public GameObject TestObj;

}
