/*
 * Holds UC SDK settings and status flags as mutable static fields shared by all callers. Enum
 * options are stored as their int values, and inited, initRetryTimes and logined start at false or
 * zero.
 */
using UnityEngine;

public static class UCConfig
{
    public static bool debugMode = false;

    public static bool enablePayHistory = false;

    public static bool enableLogout = false;

    public static int cpid = 0; //开发者id
    public static int gameid = 0;//游戏id



    public static int serverid = 1333;

    public static string servername = "test1";

    public static string notifyUrl = string.Empty;
    public static int logLevel = (int)UCLoggingLevel.LOGGING_LEVEL_INFO; // 日志等级，参见UCLoggingLevel

    public static int orientation = (int)UCGameOrientation.GAME_ORIENTATION_VERTICAL; // 支持横竖屏，注，这个参数只有iPhone平台才有用，Android平台无效

    public static int loginUISwitch = (int)UCUILoginUISwitch.LOGIN_UI_SWITCH; // 展示状态栏，注，这个参数只有iPhone平台有用，Android平台无效

    public static bool inited = false; // 是否已经初始化成功

    public static int initRetryTimes = 0; // 初始化重试次数

    public static bool logined = false; // 是否已经登陆
}
