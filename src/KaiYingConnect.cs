/*
 * Bridges the game to natively linked login and payment functions. The static wrappers call into
 * the app binary, and the login result comes back as a call on this component, which forwards the
 * returned id to the game server as a platform login.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class KaiYingConnect : MonoBehaviour {

    /// <summary>
    /// __Internal binds to functions linked into the app binary itself rather than to a separate
    /// library, so these calls only resolve in builds that include those functions.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void KYLogin();

    [DllImport("__Internal")]
    private static extern void KyPay(string sid, string openuid, string agentid, string app_extra1, string app_extra2, string app_callback_url, int charge_multiple);
    /// <summary>
    /// SDK登陆调用
    /// </summary>
    public static void KaiyingLogin()
    {
        KYLogin();
    }
  
    /// <summary>
    /// SDK支付调用
    /// </summary>
    /// <param name="sid">服务器编号</param>
    /// <param name="openuid">游戏内部表示用户Id</param>
    /// <param name="agentid">对于该接口 固定写"applestore_tw"</param>
    /// <param name="app_extra1">充值CP订单号</param>
    /// <param name="app_extra2">充值CP订单号</param>
    /// <param name="app_callback_url">通知CP充值结果的回调</param>
    /// <param name="charge_multiple">默认可以传1</param>
    public static void KaiyingPay(string sid, string openuid, string agentid, string app_extra1, string app_extra2, string app_callback_url, int charge_multiple)
    {
        KyPay(sid, openuid, agentid, app_extra1, app_extra2, app_callback_url, charge_multiple);
    }

    /// <summary>
    /// SDK登录成功回调
    /// </summary>
    /// <param name="idKy">SDK返回登陆用户id</param>
    public void KyLoginSuccessCallBack(string idKy)
    {
        Debuger.Log("KyLoginSuccessCallBack idKy = " + idKy);
        Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE(PlatLengJingSubEnum.PlatKaiYing, idKy);
    }
}
