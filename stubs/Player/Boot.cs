// The start program standing in for the Unity player: boots the client (boot scene, scene table) and applies typed commands.
using System;
using UnityEngine;

namespace Player
{
    public static class Boot
    {
        /// <summary>The user id the 91 SDK stand-in signs in (--sdk-user); used on Android only.</summary>
        public static string SdkUser = "91000001";

        /// <summary>The names of the objects the platform SDKs send their messages to, with the script on each.</summary>
        static readonly Type[] SdkReceivers =
        {
            typeof(SdkConector), typeof(TbtSdkCallBack), typeof(MiSdkAPI), typeof(XMCallbackMessage), typeof(KaiYingConnect)
        };

        /// <summary>Resets the engine under dataRoot, fills the scene table and builds the boot scene. Frames run by Run("wait N") or EngineRuntime.Step.</summary>
        public static void Start(string dataRoot, string platform = null)
        {
            EngineRuntime.Reset(dataRoot);
            ResetSingletons();
            EngineRuntime.Platform = ParsePlatform(platform);
            EngineRuntime.AndroidActivity = EngineRuntime.Platform == RuntimePlatform.Android ? new Sdk.Nd91Activity(SdkUser) : null;
            SceneTable.Fill();
            BuildBootScene();
        }

        /// <summary>A new start of the program: the game's singletons (Singleton&lt;T&gt;.Instance) are made anew, as in a new process.</summary>
        static void ResetSingletons()
        {
            foreach (Type t in typeof(GlobalModule).Assembly.GetTypes())
            {
                if (!t.IsClass || t.IsAbstract || t.ContainsGenericParameters) continue;
                System.Reflection.FieldInfo f = typeof(Singleton<>).MakeGenericType(t).GetField("mInstance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
                if (f != null) f.SetValue(null, null);
            }
        }

        static RuntimePlatform ParsePlatform(string platform)
        {
            RuntimePlatform p;
            if (!string.IsNullOrEmpty(platform) && Enum.TryParse(platform, true, out p))
                return p;
            return RuntimePlatform.WindowsEditor;
        }

        /// <summary>The first scene: "GlobalModule" (kept across loads by its own Awake) with the SDK receivers under it.</summary>
        static void BuildBootScene()
        {
            GameObject global = EngineRuntime.CreatePlaceholder("GlobalModule",
                typeof(AudioSource), typeof(AudioManager), typeof(DownLoadDataManger), typeof(GlobalModule));
            foreach (Type t in SdkReceivers)
            {
                GameObject receiver = EngineRuntime.CreatePlaceholder(t.Name, t);
                receiver.transform.parent = global.transform;
            }
        }

        /// <summary>Applies one typed command: click PATH, type PATH TEXT, drag PATH TARGETPATH, key NAME, pause, resume, show, wait N. Returns what it prints.</summary>
        public static string Run(string command)
        {
            if (command == null) return string.Empty;
            string line = command.Trim();
            if (line.Length == 0) return string.Empty;
            int sp = line.IndexOf(' ');
            string verb = sp < 0 ? line : line.Substring(0, sp);
            string rest = sp < 0 ? string.Empty : line.Substring(sp + 1).Trim();
            switch (verb)
            {
                case "show":
                    return Terminal.Show();
                case "click":
                    return Terminal.Click(rest);
                case "drag":
                    {
                        string[] paths = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        return paths.Length == 2 ? Terminal.Drag(paths[0], paths[1]) : "usage: drag PATH TARGETPATH";
                    }
                case "type":
                    {
                        int p = rest.IndexOf(' ');
                        string path = p < 0 ? rest : rest.Substring(0, p);
                        string text = p < 0 ? string.Empty : rest.Substring(p + 1);
                        return Terminal.Type(path, text);
                    }
                case "wait":
                    {
                        int n;
                        if (!int.TryParse(rest, out n) || n < 0) return "usage: wait N";
                        EngineRuntime.Step(n);
                        return string.Empty;
                    }
                case "key":
                    {
                        KeyCode key;
                        if (!Enum.TryParse(rest, true, out key)) return "usage: key NAME (Escape …)";
                        EngineRuntime.KeyDown = key;
                        EngineRuntime.Step(1);
                        return "pressed " + key;
                    }
                case "pause":
                case "resume":
                    // The host sends the app to the background and back (OnApplicationPause).
                    EngineRuntime.ApplicationPause(verb == "pause");
                    return verb == "pause" ? "paused" : "resumed";
                case "quit":
                    return string.Empty;
                default:
                    return "unknown command: " + verb + " (click PATH, type PATH TEXT, drag PATH TARGETPATH, key NAME, pause, resume, show, wait N, quit)";
            }
        }
    }
}
