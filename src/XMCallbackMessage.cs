/*
 * Receives SDK callbacks as JSON strings and routes them. Each message carries a callbackType
 * string and a data object; the type selects a handler that pulls string fields from data and
 * passes them to the payment, exit or user-listener singletons. Start registers the user listener
 * with the SDK on LengJing platforms only.
 */
using UnityEngine;
using LitJson;

public class XMCallbackMessage : MonoBehaviour
{
    void Start()
    {
        if (GlobalModule.Instance.mPlatDataManager.IsLengJing())
        {
            Singleton<XMGameProxy>.Instance.SetUserListener();
        }
    }

    /**
	 * 处理回调消息
	 */ 
    public void OnXMGameSdkCallback(string jsonstr)
    {
        log("CallbackMessage - OnXMGameSdkCallback message: jsonstr=" + jsonstr);
        // data is read for every message type, including the exit types whose handlers ignore it.
        JsonData jd = JsonMapper.ToObject(jsonstr);
        string callbackType = (string)jd["callbackType"];
        JsonData data = jd["data"];
        log("callbackType=" + callbackType);
        // Unknown types are only logged, so new SDK callback types have no effect until a case is
        // added here.
        switch (callbackType)
        {
            case "OnPaySuccess":
                OnPaySuccess(data);
                break;
            case "OnPayFail":
                OnPayFail(data);
                break;
            case "OnExit":
                OnGameExit();
                break;
            case "OnNo3rdExiterProvide":
                OnNo3rd();
                break;
            case "OnLoginSuccess":
                OnLoginSuccess(data);
                break;
            case "OnLoginFailed":
                OnLoginFailed(data);
                break;
            case "OnLogout":
                OnLogout(data);
                break;
            default:
                log("c");
                break;

        }

    }

    private void OnPaySuccess(JsonData data)
    {
        log(string.Format("XMCallbackMessage - OnPaySuccess: data={0}", data));
		Singleton<PayCallbackImpl>.Instance.OnPaySuccess ((string)data["successInfo"]);
    }

    private void OnPayFail(JsonData data)
    {
        log(string.Format("XMCallbackMessage - OnPayFail: data={0}", data));
		Singleton<PayCallbackImpl>.Instance.OnPayFail ((string)data["failInfo"]);
    }

	private void OnGameExit()
	{
		log(string.Format("XMCallbackMessage - OnGameExit"));
		Singleton<ExitCallbackImpl>.Instance.OnGameExit();
	}

	private void OnNo3rd()
	{
		log(string.Format("XMCallbackMessage - OnNo3rd"));
		Singleton<ExitCallbackImpl>.Instance.OnNo3rd();
	}

    private void OnLoginSuccess(JsonData data)
    {
		log(string.Format("XMCallbackMessage - OnLoginSuccess: data={0}", data));
		// Every field is expected as a JSON string; the explicit cast from JsonData fails for
		// other value types.
		XMUser user = new XMUser();
		user.UserId = (string)data["userId"];
		user.ChannelId = (string)data["channelId"];
		user.Token = (string)data["token"];
		user.ChannelUserId = (string)data["channelUserId"];
		user.ProductCode = (string)data["productCode"];
		// The user is stored on the proxy before the listener runs, so the listener and any later
		// calls see the new user.
		Singleton<XMGameProxy>.Instance.xMUser = user;
		
		Singleton<XMUserListenerImpl>.Instance.OnLoginSuccess(user, (string)data["param"]);
    }

    private void OnLoginFailed(JsonData data)
    {
		log(string.Format("XMCallbackMessage - OnLoginFailed: data={0}", data));

		Singleton<XMUserListenerImpl>.Instance.OnLoginFailed((string)data["reason"], (string)data["param"]);
    }

    private void OnLogout(JsonData data)
    {
		log(string.Format("XMCallbackMessage - OnLogout: data={0}", data));

		Singleton<XMUserListenerImpl>.Instance.OnLogout((string)data["param"]);
    }
	
	private static void log(string msg) {
		Debuger.Log("ljSdk " + msg);
	}
}
