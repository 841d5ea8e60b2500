/*
 * Static snapshot of device identity and hardware strings, read from SystemInfo once when the
 * class is first used.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.GZip;

public static class UserDeviceInfo  {
	
	public  static string DeviceId = SystemInfo.deviceUniqueIdentifier;
	
	public static string deviceModel = SystemInfo.deviceModel;
	public static string operatingSystem = SystemInfo.operatingSystem;
	public static string graphicsDeviceName = SystemInfo.graphicsDeviceName;
	
}
