/*
 * Invokes named Java methods on Unity's current Android activity. BdInit and BdLogin each pass a
 * fixed method name with no arguments to AndroidCall, which looks up UnityPlayer.currentActivity
 * again on every call.
 */
using UnityEngine;


public class BdySdkApi
{
    public static void BdInit()
    {
        AndroidCall("bdInit");
    }

    public static void BdLogin()
    {
        AndroidCall("bdLogin");
    }

    /// <summary>
    /// Generic variant that returns the Java method's result converted to T; both Java references
    /// are disposed when the using blocks exit, including when the call throws.
    /// </summary>
    private static T AndroidCall<T>(string methodName, params object[] param)
    {
        using (AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = jo.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return activity.Call<T>(methodName, param);
            }
        }
    }

    private static void AndroidCall(string methodName, params object[] param)
    {
        using (AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = jo.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call(methodName, param);
            }
        }
    }
}
