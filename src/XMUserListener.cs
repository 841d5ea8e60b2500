/// <summary>
/// 本地定义的登录回调接口
/// </summary>
public interface XMUserListener
{
	/// <summary>
	/// 登录成功
	/// </summary>
	/// <param name="user">XMUser 实例</param>
	/// <param name="customParams">调用时传递的参数</param>
	void OnLoginSuccess (XMUser user, string customParams);
	
	/// <summary>
	/// 登录失败
	/// </summary>
	/// <param name="reason">登录失败原因</param>
	/// <param name="customParams">调用时传递的参数</param>
	void OnLoginFailed (string reason, string customParams);

	/// <summary>
	/// 用户注销
	/// </summary>
	/// <param name="customParams">调用时传递的参数</param>
	void OnLogout (string customParams);
}
