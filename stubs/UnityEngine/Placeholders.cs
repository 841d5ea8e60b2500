// Stand-in for the Unity engine: placeholders for the scene and prefab content that is not written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        const int MaxDepth = 4;

        /// <summary>A placeholder root carrying the given components; its life cycle starts once it is whole.</summary>
        internal static GameObject Build(string name, Type[] components, bool asset)
        {
            EngineRuntime.suspended++;
            GameObject go;
            try
            {
                go = new GameObject(name, asset);
                go.placeholder = true;
                foreach (Type t in components)
                    if (t != null && !EngineRuntime.Has(go, t)) EngineRuntime.AddComponent(go, t, true);
            }
            finally { EngineRuntime.suspended--; }
            EngineRuntime.RefreshActive(go);
            return go;
        }

        internal static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name, parent.isAsset);
            go.placeholder = true;
            go.placeholderDepth = parent.placeholderDepth + 1;
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>A placeholder asked for a component it lacks gets one.</summary>
        internal static Component Answer(GameObject go, Type type)
        {
            if (!Fillable(type) || type == typeof(GameObject) || type == typeof(Transform)) return null;
            return EngineRuntime.AddComponent(go, type, true);
        }

        /// <summary>Makes GetComponentsInChildren find the count that the scene table holds ("ObjectName:ComponentType").</summary>
        internal static void FillCount(GameObject go, Type type)
        {
            int n;
            if (!EngineRuntime.Counts.TryGetValue(go.name + ":" + type.Name, out n) || !Fillable(type)) return;
            int have = go.GetComponentsInChildrenRaw(type);
            for (int i = have; i < n; i++) EngineRuntime.AddComponent(Child(go, type.Name + i), type, true);
        }

        static bool Fillable(Type type)
        {
            return type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Component)
                && type != typeof(Behaviour) && type != typeof(MonoBehaviour));
        }

        /// <summary>Unity's serializer never leaves a field null: unset object fields get placeholder children, arrays their counted length.</summary>
        internal static void Fill(Component c)
        {
            GameObject go = c.gameObject;
            if (c.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (FieldInfo f in Serialized(c.GetType(), false))
            {
                Type ft = f.FieldType;
                object value = f.GetValue(c);
                if (Fillable(ft))
                {
                    if ((value as Object) == null && go.placeholderDepth < MaxDepth && ft != c.GetType() && !Unset(c.GetType(), f))
                    {
                        // A popup's own script is made when its prefab is loaded: a scene or another prefab holds none of it.
                        object v = (object)Above(go, ft) ?? (Resources.IsPopupScript(ft) ? null : Make(go, f.Name, ft));
                        if (v != null) f.SetValue(c, v);
                    }
                }
                else if (ft.IsArray && ft.GetArrayRank() == 1)
                {
                    int n = Count(c.GetType(), f);
                    Type et = ft.GetElementType();
                    if (value != null && (n < 0 || ((Array)value).Length == n))
                    {
                        // An array the script sizes itself (new UISprite[4]): the prefab sets each element; a count in the scene table is the prefab's own length.
                        Array have = (Array)value;
                        for (int i = 0; i < have.Length; i++)
                            if (Fillable(et) && (have.GetValue(i) as Object) == null && go.placeholderDepth < MaxDepth) have.SetValue(Make(go, f.Name + i, et), i);
                        continue;
                    }
                    Array a = Array.CreateInstance(et, Math.Max(n, 0));
                    for (int i = 0; i < a.Length; i++)
                        if (Fillable(et) && go.placeholderDepth < MaxDepth) a.SetValue(Make(go, f.Name + i, et), i);
                        else if (et == typeof(string)) a.SetValue("", i);
                    f.SetValue(c, a);
                }
                else if (value == null && ft == typeof(string)) f.SetValue(c, "");
                else if (value == null && ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
            }
        }

        static object Make(GameObject parent, string name, Type type)
        {
            GameObject child = Child(parent, name);
            if (type == typeof(GameObject)) return child;
            return type == typeof(Transform) ? (object)child.transform : EngineRuntime.AddComponent(child, type, true);
        }

        /// <summary>The array's length in the scene table, or -1 when it holds none.</summary>
        static int Count(Type type, FieldInfo f)
        {
            int n;
            for (Type t = type; t != null; t = t.BaseType)
                if (EngineRuntime.Counts.TryGetValue(t.Name + "." + f.Name, out n)) return n;
            return -1;
        }

        /// <summary>A prefab's back-reference: a field of the type of a component above the object points at that component.</summary>
        static Component Above(GameObject go, Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Transform)) return null;
            for (Transform t = go.transform.parent; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>A field the prefab leaves empty (count 0 in the scene table): the script fills it itself.</summary>
        static bool Unset(Type type, FieldInfo f)
        {
            int n;
            for (Type t = type; t != null; t = t.BaseType)
                if (EngineRuntime.Counts.TryGetValue(t.Name + "." + f.Name, out n)) return n == 0;
            return false;
        }

        /// <summary>The fields Unity would serialize (public or [SerializeField], not [NonSerialized]); with engineState also
        /// the state of engine components and the backing fields of public auto-properties.</summary>
        internal static List<FieldInfo> Serialized(Type type, bool engineState)
        {
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), true)) continue;
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), true);
                    if (!serialized && engineState) serialized = engine || (f.Name.EndsWith(">k__BackingField") && PublicProperty(t, f.Name));
                    if (serialized) list.Add(f);
                }
            }
            return list;
        }

        static bool PublicProperty(Type t, string backingField)
        {
            PropertyInfo p = t.GetProperty(backingField.Substring(1, backingField.IndexOf('>') - 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            return p != null && p.GetSetMethod() != null;
        }
    }
}
