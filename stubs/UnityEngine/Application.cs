// Stand-in for the Unity engine: Application (platform, level loading through EngineRuntime.Scenes, data folders).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string sDataPath, sPersistentDataPath;

        public static RuntimePlatform platform { get { return EngineRuntime.Platform; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.Chinese; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string loadedLevelName { get; internal set; } = "";

        public static string dataPath
        {
            get { return sDataPath ?? (sDataPath = Path.Combine(AppContext.BaseDirectory, "UnityData", "data")); }
            internal set { sDataPath = value; }
        }

        public static string persistentDataPath
        {
            get
            {
                if (sPersistentDataPath == null)
                {
                    sPersistentDataPath = Path.Combine(AppContext.BaseDirectory, "UnityData", "persistent");
                    Directory.CreateDirectory(sPersistentDataPath);
                }
                return sPersistentDataPath;
            }
            internal set { sPersistentDataPath = value; }
        }

        /// <summary>Destroys what DontDestroyOnLoad does not keep and builds the scene from EngineRuntime.Scenes.</summary>
        public static void LoadLevel(string name) { EngineRuntime.LoadScene(name); }

        /// <summary>The scene is built on the next frame; the operation is done then.</summary>
        public static AsyncOperation LoadLevelAsync(string name) { return EngineRuntime.QueueLoad(name); }

        /// <summary>As in the editor's play mode, quitting is ignored.</summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, Unknown
    }
}
