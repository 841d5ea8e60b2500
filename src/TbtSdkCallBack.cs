/*
 * Handles text messages from the TBT platform SDK, each a command name optionally followed by a
 * colon and one argument. Login is a chain of round trips: a login result triggers a login-state
 * query, and a state of "1" triggers a user-id request. The returned id is stored in the platform
 * data manager before LoginTbt is called. Logout clears the id, reloads the Login scene and opens
 * login again.
 */
using UnityEngine;



public class TbtSdkCallBack : MonoBehaviour {



	void TBInitPlatMsgCallBack(string msg)
	{
		
		
		Debuger.Log("TBInitPlatMsgCallBack msg = " + msg);
		// Splitting on every colon cuts an argument at its first colon. The IsLogined, UserID and
		// LeavePlatformWithType branches read strs[1] and throw if the message has no colon.
		string[] strs = msg.Split(new char[]
		            {
		               ':'
		            });
		string cmd = strs[0];
		Debuger.Log("TBInitPlatMsgCallBack cmd = " + cmd);
		// 取到 command
		if(cmd == "LoginResult")
		{
			TbtSdkAPI.TBIsLogined();
			
		}
		else if(cmd == "IsLogined")
		{
			string isLogin = strs[1];
			Debuger.Log("TBInitPlatMsgCallBack isLogin = " + isLogin);
			if("1" == isLogin)
			{
				TbtSdkAPI.TBUserID();

			}
			else
			{
				TbtSdkAPI.TBLogin(0);
			}

		}
		else if(cmd == "UserID")
		{
			string userId = strs[1];

			GlobalModule.Instance.mPlatDataManager.mIdTmt = userId;
			
			GlobalModule.Instance.mPlatDataManager.LoginTbt();
			

			
		}
		else if(cmd == "DidLogout")
		{
			//退出tbt平台
			 GlobalModule.Instance.mPlatDataManager.mIdTmt = string.Empty;
			GlobalModule.Instance.LoadLevel("Login");
			TbtSdkAPI.TBLogin(0);
		}else if(cmd == "TBLogout")
		{
			GlobalModule.Instance.mPlatDataManager.mIdTmt = string.Empty;
			GlobalModule.Instance.LoadLevel("Login");
			TbtSdkAPI.TBLogin(0);

		}
		else if(cmd == "LeavePlatformWithType")
		{
			string type = strs[1];
			Debuger.Log("leave type = " + type);
			if("1" == type)
			{
				TbtSdkAPI.TBLogin(0);
			}

		}
		else if(cmd == "TBBuyGoodsDidSuccessWithOrder")
		{
			
		}else if(cmd == "TBBuyGoodsDidFailedWithOrder")
		{
			GlobalModule.Instance.ShowTips("充值失败");
		}
	}
	
}
