/*
 * Static logging gate over UnityEngine.Debug; EnableLog is one shared switch, true by default,
 * checked on every Log call.
 */
using UnityEngine;

/// <summary>
/// 日志  EnableLog 打开时才输出普通日志  错误日志总是输出
/// </summary>
public class Debuger
{
    public static bool EnableLog = true;

    public static void Log(object message)
    {
        if (EnableLog)
        {
            Debug.Log(message);
        }
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
