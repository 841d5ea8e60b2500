/*
 * Updates the proxy's login flag from SDK user events: success sets it true, failure and logout
 * set it false, and all three then call LoginLengJing on the platform manager.
 */
using UnityEngine;
public class XMUserListenerImpl : Singleton<XMUserListenerImpl>, XMUserListener
{
    private XMUserListenerImpl() { }

	/**
	 * 登录成功回调
	 */ 
	public void OnLoginSuccess(XMUser user, string customParams) {
		log ("XMUserListenerImpl OnLoginSuccess user=" + user.ToString () + ", customParas=" + customParams);
		Singleton<XMGameProxy>.Instance.isLogin = true;

        // LoginLengJing runs after the flag change in every case, so it sees the updated isLogin.
        GlobalModule.Instance.mPlatDataManager.LoginLengJing();
        
	}
	/**
	 * 登录失败回调
	 */ 
	public void OnLoginFailed(string reason, string customParams) {
		log ("XMUserListenerImpl call OnLoginFailed reason=" + reason + ", customParams=" + customParams);
		Singleton<XMGameProxy>.Instance.isLogin = false;
        GlobalModule.Instance.mPlatDataManager.LoginLengJing();
	}
	/**
	 * 登出成功回调
	 */
	public void OnLogout(string customParams) {
		log ("XMUserListenerImpl call OnLogout customParams=" + customParams);
		Singleton<XMGameProxy>.Instance.isLogin = false;
        GlobalModule.Instance.mPlatDataManager.LoginLengJing();

	}

	private static void log(string msg) {
		Debuger.Log("ljSdk demo " + msg);
	}
}
