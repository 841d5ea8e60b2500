/*
 * Converts between Unix seconds, server-corrected time and display strings. SetTimeSynServer
 * stores the offset between the server and local clocks, GetEpochSyn applies it, and the countdown
 * and "time ago" helpers measure against that synced time.
 */
using System;
using UnityEngine;

public class TimeManager {
	/// <summary>
	/// Server seconds minus local seconds, so server 1000 and local 990 give 10; it stays zero
	/// until SetTimeSynServer is called.
	/// </summary>
	private static int gapTimeWithServer = 0;

	/// <summary>
	/// 获取当前时间戳
	/// </summary>
	/// <returns>当前秒数</returns>
	public static int GetEpoch()
	{
		TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1);
		int t = (int)ts.TotalSeconds;
		return t;
	}

	public static double GetEpochMill() {
		return (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
	}

	// 获取同步的时间
	public static int GetEpochSyn()
	{
		return GetEpoch () + gapTimeWithServer;
	}
	// 设置与服务器时间差
	public static int SetTimeSynServer(int timeServer)
	{
		int t = GetEpoch ();

		gapTimeWithServer = timeServer - t;
		return gapTimeWithServer;
	}

	public static int GetFitureSyn(int time)
	{
		// Seconds left until the synced clock reaches time, clamped to zero once that moment has
		// passed.
		int fitureTime = time - GetEpochSyn ();
		if (fitureTime < 0) {
			fitureTime = 0;
		}
		return fitureTime;
	}

	/// <summary>
	/// 获取时间的具体格式
	/// </summary>
	/// <param name="time">从1970开始的时间 秒为单位 可以通过GetEpochSyn函数获取当前服务器的时间 秒为单位</param>
	/// <param name="type">转换之后的格式 一共8位 分别为 dd:HH:mm:ss 表示天时分秒</param>
	/// <returns></returns>
	public static string GetTimeString(int time, string type = "HH:mm:ss")
	{
		DateTime dt = new DateTime (1970, 1, 1).AddSeconds (time);
		// A type whose length is not 8 is used as a plain DateTime format. An 8-character type
		// only selects the total-hours layout, and its content is not read.
		if (type.Length != 8) {
			return dt.ToString (type);
		}

		string sTime = dt.ToString ("dd:HH:mm:ss");
		char[] kChar = {':'};
		string[] sTimeSplit = sTime.Split (kChar);
		int i = 0;
		// The whole-day count is the day of the month minus one. For example, 90061 s is Jan 2
		// 01:01:01, which gives 25:01:01, so this holds for spans under 31 days.
		int day = int.Parse (sTimeSplit [i ++]) - 1;
		int hour= int.Parse (sTimeSplit [i ++]);
		hour += day * 24;
		int min = int.Parse (sTimeSplit [i ++]);
		int sec = int.Parse (sTimeSplit [i ++]);
		string s = hour.ToString ("00") + ":" + min.ToString ("00") + ":" + sec.ToString ("00");
		return s;
	}

	/// <summary>
	/// 获取时间的具体格式 可以自定义用什么样的字符来表示是天 不够一天的用 time参数规则进行设置 比如HH:mm:ss 表示几 几 几
	/// </summary>
	/// <param name="time">从1970开始的时间 秒为单位 可以通过GetEpochSyn函数获取当前服务器的时间 秒为单位</param>
	/// <param name="typeDay">用来表示天的字符串</param>
	/// <returns></returns>
	public static string GetTimeString(int time, string typeDay, string type)
	{
		string sTime = string.Empty;
		int day = time / (24 * 3600);
		if (day > 0) {
			sTime += day.ToString ();
			sTime += typeDay;
		}
		time -= day *  (24 * 3600);

		sTime += GetTimeString(time, type);
		return sTime;
	}

	/// <summary>
	/// /获取时间格式
	/// </summary>
	/// <param name="timeStamp">时间戳</param>
	/// <returns></returns>
	public static DateTime GetTime(string timeStamp)
	{
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		// The seven appended zeros turn seconds into 100-nanosecond ticks; the base is 1970
		// converted to local time, so the result is local.
		long lTime = long.Parse(timeStamp + "0000000");
		TimeSpan toNow = new TimeSpan(lTime);
		return dtStart.Add(toNow);
	}
	/// <summary>
	/// 获取之前时间后多少 用差值表示
	/// </summary>
	/// <returns>The time before.</returns>
	/// <param name="timeBefore">Time before.</param>
	public static string GetTimeBeforeStr(int timeBefore) {
		int cur = GetEpochSyn ();

		int gap = cur - timeBefore;
		int day = gap / (3600 * 24);
		if (day > 0) {
			return day.ToString () + "天前";
		}
		gap = gap % (3600 * 24);

		int hour = gap / 3600;
		if (hour > 0) {
			return hour.ToString () + "小时前";
		}
		gap = gap % 3600;

		// This value counts whole minutes, so a gap of 150 s gives 2 and returns "2分钟前".
		int second = gap / 60;
		if (second > 0) {
			return second.ToString () + "分钟前";
		}

		return (gap % 60).ToString () + "秒前";
	}
}
