// Stand-in for the Unity engine: a named, tagged object in the hierarchy holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;        // DontDestroyOnLoad
        internal bool isAsset;           // a loaded prefab: outside the scene, no life cycle
        internal bool placeholder;       // stands for scene/prefab content that is not written
        internal int placeholderDepth;
        internal bool liveActive;        // the activeInHierarchy the life cycle last saw
        bool mActiveSelf = true;
        Transform mTransform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            mTransform = new Transform();
            mTransform.Attach(this);
            components.Add(mTransform);
            if (!asset) EngineRuntime.Register(this);
            liveActive = !asset && EngineRuntime.suspended == 0 && activeInHierarchy;
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return mTransform; } }
        /// <summary>
        /// Any string can be set as the tag in this stub, while Unity throws when the tag is not
        /// defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get { return mActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return mActiveSelf && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        internal void SetActiveQuiet(bool value) { mActiveSelf = value; }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            mActiveSelf = value;
            EngineRuntime.RefreshActive(this);
        }

        // Components
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        // A component added at run time keeps its fields' defaults, as in Unity.
        public Component AddComponent(Type type) { return EngineRuntime.AddComponent(this, type, false); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // A placeholder object that lacks the component gets one made on the spot through
            // Placeholders.Answer, unlike Unity, which returns null.
            return placeholder ? Placeholders.Answer(this, type) : null;
        }

        public T[] GetComponents<T>() { return FindIn(typeof(T), false, true).ConvertAll(c => (T)(object)c).ToArray(); }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public Component GetComponentInChildren(Type type)
        {
            List<Component> found = FindIn(type, true, false);
            if (found.Count > 0) return found[0];
            // An active placeholder with no match in its subtree likewise gains the component on
            // itself instead of answering null as Unity does.
            return placeholder && activeInHierarchy ? Placeholders.Answer(this, type) : null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).ConvertAll(c => (T)(object)c).ToArray();
        }
        internal List<Component> GetComponentsInChildren(Type type, bool includeInactive)
        {
            // On a placeholder, children carrying the component are first created up to the
            // scene-table count, so this call can add objects, which Unity's never does.
            if (placeholder) Placeholders.FillCount(this, type);
            return FindIn(type, true, includeInactive);
        }

        internal int GetComponentsInChildrenRaw(Type type) { return FindIn(type, true, true).Count; }

        List<Component> FindIn(Type type, bool children, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            IEnumerable<Transform> scope = children ? mTransform.Subtree() : new[] { mTransform };
            foreach (Transform t in scope)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list;
        }

        // Unity 4 shortcuts
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

        // Messages
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Messages.Send(new[] { this }, methodName, value, options);
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            List<GameObject> targets = new List<GameObject>();
            foreach (Transform t in mTransform.Subtree()) targets.Add(t.gameObject);
            Messages.Send(targets, methodName, value, options);
        }

        // Finding
        public static GameObject Find(string name) { return EngineRuntime.FindByPath(name); }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineRuntime.LiveObjects()) if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}

