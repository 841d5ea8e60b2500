// Stand-in for the Unity engine: the base of engine objects; a destroyed object compares equal to null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int sNextId;
        int mId = ++sNextId;
        internal bool destroyed;
        string mName = "";

        public virtual string name { get { return mName; } set { mName = value ?? ""; } }

        internal void NewId() { mId = ++sNextId; }
        public int GetInstanceID() { return mId; }
        public override int GetHashCode() { return mId; }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object x, Object y)
        {
            if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineRuntime.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineRuntime.DestroyNow(obj); }
        public static void DestroyObject(Object obj) { Destroy(obj); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            // Unity applies DontDestroyOnLoad only to root objects and warns for a nested one.
            // Here the root of the object's hierarchy is kept instead, with no warning.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Cloner.Clone(original, null);
            Transform t = copy is GameObject ? ((GameObject)copy).transform : copy is Component ? ((Component)copy).transform : null;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in EngineRuntime.FindObjects(type, true)) return o;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type) { return EngineRuntime.FindObjects(type, true).ToArray(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return EngineRuntime.FindObjects(typeof(T), true).ConvertAll(o => (T)o).ToArray(); }
    }
}
