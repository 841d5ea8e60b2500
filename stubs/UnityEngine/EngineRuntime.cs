// Stand-in for the Unity engine: the player loop that the Player and the tests drive (objects, life cycle, frames, scenes).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineRuntime
    {
        /// <summary>Scene table: Application.LoadLevel(name) builds a scene by calling Scenes[name]().</summary>
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Counts only a scene holds: "TypeName.fieldName" = array length, "ObjectName:ComponentType" = children found.</summary>
        public static Dictionary<string, int> Counts = new Dictionary<string, int>();
        /// <summary>What UnityPlayer.currentActivity wraps for the Android bridge.</summary>
        public static object AndroidActivity;
        public static RuntimePlatform Platform = RuntimePlatform.WindowsEditor;
        /// <summary>The key pressed for the next frame (Input.GetKeyDown); released when that frame ends.</summary>
        public static KeyCode KeyDown = KeyCode.None;

        static string sResourcesPath;
        public static string ResourcesPath
        {
            get { return sResourcesPath ?? (sResourcesPath = FindResources()); }
            set { sResourcesPath = value; }
        }

        static readonly List<GameObject> sObjects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<string, AsyncOperation>> sLoads = new List<KeyValuePair<string, AsyncOperation>>();
        internal static int suspended;      // > 0 while a tree is built: its life cycle starts when it is whole
        internal static bool inFrame, endOfFrame;

        public static void Reset(string dataRoot)
        {
            foreach (GameObject go in LiveObjects()) if (go.transform.parent == null) DestroyNow(go);
            sObjects.Clear(); sDestroys.Clear(); sLoads.Clear();
            Coroutines.Clear(); Invokes.Clear(); Resources.ClearCache();
            Scenes.Clear(); Counts.Clear();
            Application.loadedLevelName = "";
            Time.Reset();
            Application.dataPath = Path.Combine(dataRoot, "data");
            Application.persistentDataPath = Path.Combine(dataRoot, "persistent");
            Directory.CreateDirectory(Application.persistentDataPath);
            PlayerPrefs.Load();
        }

        public static GameObject CreatePlaceholder(string name, params Type[] components)
        {
            return Placeholders.Build(name, components, false);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        static void Frame()
        {
            inFrame = true; endOfFrame = false;
            Time.Advance();
            RunLoads();
            foreach (MonoBehaviour mb in Running()) if (!mb.started && Alive(mb)) Begin(mb);
            // FixedUpdate runs exactly once per frame in this stub, just before Update, whereas
            // Unity runs it on its fixed timestep, so a Unity frame may get no call or several.
            foreach (MonoBehaviour mb in Running()) if (Alive(mb)) Messages.CallHook(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in Running())
            {
                if (!Alive(mb)) continue;
                if (!mb.started) Begin(mb);
                if (Alive(mb)) Messages.CallHook(mb, "Update");
            }
            Coroutines.Tick(false);
            Invokes.Tick();
            foreach (MonoBehaviour mb in Running()) if (mb.started && Alive(mb)) Messages.CallHook(mb, "LateUpdate");
            endOfFrame = true;
            Coroutines.Tick(true);
            // Due destroys are carried out here, after the end-of-frame coroutines have run,
            // whereas Unity carries out Destroy after the Update loop and before rendering, so a
            // WaitForEndOfFrame coroutine in Unity already finds those objects gone.
            RunDestroys();
            KeyDown = KeyCode.None;
            inFrame = false; endOfFrame = false;
        }

        /// <summary>The host sends the app to the background (true) or brings it back (false): every active script gets OnApplicationPause.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in Running())
            {
                System.Reflection.MethodInfo m = Messages.FindMethod(mb.GetType(), "OnApplicationPause");
                if (m != null && Alive(mb)) Messages.Call(mb, m, paused);
            }
        }

        static void Begin(MonoBehaviour mb)
        {
            mb.started = true;
            // As a script starts, after Awake, Unity calls OnApplicationPause(false).
            Messages.CallHook(mb, "OnApplicationPause");
            object r = Messages.CallHook(mb, "Start");
            if (r is System.Collections.IEnumerator) mb.StartCoroutine((System.Collections.IEnumerator)r);
        }

        static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.liveActive && !mb.gameObject.destroyed; }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in sObjects)
                if (!go.destroyed && go.liveActive)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour && !c.destroyed && ((MonoBehaviour)c).enabled) list.Add((MonoBehaviour)c);
            return list;
        }

        // Objects
        internal static void Register(GameObject go) { sObjects.Add(go); }
        internal static List<GameObject> LiveObjects() { return sObjects.FindAll(go => !go.destroyed); }

        internal static List<Object> FindObjects(Type type, bool activeOnly)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in sObjects)
            {
                if (go.destroyed || (activeOnly && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) { found.Add(go); continue; }
                foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found;
        }

        /// <summary>GameObject.Find: an active object by name, or by a path "a/b/c" (leading '/' = from a root).</summary>
        internal static GameObject FindByPath(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in sObjects)
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.gameObject.name == parts[i];
                }
                if (match && path.StartsWith("/") && t.parent != null) match = false;
                if (match) return go;
            }
            return null;
        }

        // Life cycle
        internal static Component AddComponent(GameObject go, Type type, bool fill)
        {
            if (go == null || type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
            {
                Debug.LogError("AddComponent: cannot add " + type);
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (need != null && !need.IsAbstract && !Has(go, need)) AddComponent(go, need, fill);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(go);
            go.components.Add(c);
            if (fill) Placeholders.Fill(c);
            if (!go.isAsset && go.liveActive) Activate(c);
            return c;
        }

        internal static bool Has(GameObject go, Type type)
        {
            foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) return true;
            return false;
        }

        static void Activate(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) { c.awoken = true; return; }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.CallHook(mb, "Awake");
            }
            if (!mb.destroyed && mb.enabled && mb.gameObject.liveActive) Messages.CallHook(mb, "OnEnable");
        }

        static void Deactivate(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            if (mb.awoken && mb.enabled) Messages.CallHook(mb, "OnDisable");
            Coroutines.Stop(mb, co => true);
        }

        /// <summary>Runs Awake/OnEnable/OnDisable for the objects below go whose activeInHierarchy changed.</summary>
        internal static void RefreshActive(GameObject go)
        {
            if (go == null || go.isAsset || suspended > 0) return;
            foreach (Transform t in go.transform.Subtree())
            {
                GameObject g = t.gameObject;
                if (g.destroyed) continue;
                bool now = g.activeInHierarchy;
                if (now == g.liveActive) continue;
                g.liveActive = now;
                foreach (Component c in g.components.ToArray())
                    if (!c.destroyed && g.liveActive == now) { if (now) Activate(c); else Deactivate(c); }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.destroyed || mb.gameObject == null || !mb.gameObject.liveActive || !mb.awoken) return;
            Messages.CallHook(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        // Destroy
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            sDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        /// <summary>Input comes in during a frame (NGUI reads it in an Update): what it destroyed is gone at that frame's end, before the next.</summary>
        public static void EndInput() { RunDestroys(); }

        static void RunDestroys()
        {
            List<KeyValuePair<Object, float>> due = sDestroys.FindAll(d => d.Value <= Time.time + 1e-4f);
            sDestroys.RemoveAll(d => d.Value <= Time.time + 1e-4f);
            foreach (KeyValuePair<Object, float> d in due) if (!d.Key.destroyed) DestroyNow(d.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<Transform> tree = new List<Transform>(go.transform.Subtree());
                foreach (Transform t in tree)
                    if (t.gameObject.liveActive) { t.gameObject.liveActive = false; foreach (Component c in t.gameObject.components.ToArray()) Deactivate(c); }
                foreach (Transform t in tree)
                {
                    foreach (Component c in t.gameObject.components.ToArray()) DestroyComponent(c);
                    t.gameObject.destroyed = true;
                }
                go.transform.Detach();
                sObjects.RemoveAll(o => o.destroyed);
                return;
            }
            Component comp = obj as Component;
            if (comp is Transform) { DestroyNow(comp.gameObject); return; }
            if (comp != null)
            {
                if (comp.gameObject.liveActive) Deactivate(comp);
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Coroutines.Stop(mb, co => true);
                Invokes.Cancel(mb, null);
                if (mb.awoken) Messages.CallHook(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        // Scenes
        internal static void LoadScene(string name)
        {
            Action build;
            if (!Scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the scene table");
                return;
            }
            foreach (GameObject go in LiveObjects())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            Application.loadedLevelName = name;
            HashSet<GameObject> before = new HashSet<GameObject>(LiveObjects());
            suspended++;
            try { build(); }
            finally { suspended--; }
            foreach (GameObject go in LiveObjects()) if (!before.Contains(go)) RefreshActive(go);
        }

        internal static AsyncOperation QueueLoad(string name)
        {
            AsyncOperation op = new AsyncOperation();
            sLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            return op;
        }

        static void RunLoads()
        {
            List<KeyValuePair<string, AsyncOperation>> loads = new List<KeyValuePair<string, AsyncOperation>>(sLoads);
            sLoads.Clear();
            foreach (KeyValuePair<string, AsyncOperation> l in loads) { LoadScene(l.Key); l.Value.done = true; }
        }

        /// <summary>src/Resources above the program, above the working folder, or in the repository this stand-in was built from.</summary>
        static string FindResources()
        {
            List<string> starts = new List<string> { AppContext.BaseDirectory, Directory.GetCurrentDirectory() };
            foreach (System.Reflection.AssemblyMetadataAttribute m in typeof(EngineRuntime).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyMetadataAttribute), false))
                if (m.Key == "RepoRoot") starts.Add(m.Value);
            foreach (string start in starts)
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string p = Path.Combine(d.FullName, "src", "Resources");
                    if (Directory.Exists(p)) return p;
                }
            return Path.Combine(AppContext.BaseDirectory, "Resources");
        }
    }
}
