// Stand-in for the Unity engine: SystemInfo and Network.player describing this machine.
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel { get { return "Stand-in"; } }
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
        public static string graphicsDeviceName { get { return "None"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    public static class Network
    {
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }

    public struct NetworkPlayer
    {
        public string ipAddress { get { return "127.0.0.1"; } }
        public string externalIP { get { return "127.0.0.1"; } }
        public string guid { get { return Environment.MachineName; } }
    }
}
