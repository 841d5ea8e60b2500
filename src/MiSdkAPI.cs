/*
 * Bridges the game to an Android login and payment plugin. Static calls forward a method name and
 * arguments to the current Unity activity. The login reply comes back as a '|'-separated string,
 * which fills the shared LoginId and session fields and then hands control to
 * PlatDataManager.LoginMi.
 */
using System;
using UnityEngine;

public class MiSdkAPI : MonoBehaviour
{
    /// <summary>
    /// Null or empty means not logged in, as IsLogined and PlatDataManager.LoginMi read it.
    /// </summary>
    public static string LoginId;

    public static string session;

    private void MiLoginCallBack(string msg)
    {
        if(string.IsNullOrEmpty(msg))
        {
            Debuger.Log("msg is empty");
            return;
        }

        // For example "123|abc" gives LoginId "123" and session "abc"; both are set before LoginMi
        // runs because it reads LoginId.
        string[] msgArray = msg.Split('|');

        LoginId = msgArray[0];
        session = msgArray[1];

        Debuger.Log("MI Login Success");
        GlobalModule.Instance.mPlatDataManager.LoginMi();
    }

    //登录
    public static void MiLogin()
    {
        Debuger.Log("unity Log");
        AndroidCall("MiLogin");
    }

    public static bool IsLogined()
    {
        if (string.IsNullOrEmpty(MiSdkAPI.LoginId))
        {
            return false;
        }
        return true;
    }


    //充值
    public static void MiPayAsyn(int money, int OrderId, string UserInfo)
    {
        AndroidCall("MiPayAsyn", OrderId, UserInfo);
    }

    #region 调用Android方法
    /// <summary>
    /// Finds Unity's current Android activity and calls the named Java method on it; the using
    /// blocks release both Java references after each call.
    /// </summary>
    static T AndroidCall<T>(string methodName, params object[] param)
    {
        using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return obj.Call<T>(methodName, param);
            }
        }
    }

    static void AndroidCall(string methodName, params object[] param)
    {
        using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj.Call(methodName, param);
            }
        }
    }
    #endregion
}
