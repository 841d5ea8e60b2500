// Stand-in for the Unity engine: Object.Instantiate, copying the object tree and its components' fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly MethodInfo sMemberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (go == null)
            {
                // Anything that is neither a GameObject nor a Component is copied field by field
                // here, so any array, list or nested class instance it holds stays shared with the
                // original, whereas Unity's Instantiate copies its serialized data.
                Object copy = (Object)sMemberwise.Invoke(original, null);
                copy.NewId();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root;
            EngineRuntime.suspended++;
            try
            {
                root = CopyTree(go, parent, map);
                root.name = go.name + "(Clone)";
                if (parent == null)
                {
                    root.transform.position = go.transform.position;
                    root.transform.rotation = go.transform.rotation;
                }
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            finally { EngineRuntime.suspended--; }
            EngineRuntime.RefreshActive(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name, false);
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.tag = src.tag;
            dst.placeholder = src.placeholder; dst.placeholderDepth = src.placeholderDepth;
            dst.SetActiveQuiet(src.activeSelf);
            if (parent != null) dst.transform.SetParent(parent, false);
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(dst);
                dst.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
                if (!child.destroyed) CopyTree(child.gameObject, dst.transform, map);
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour) ((Behaviour)dst).SetEnabledQuiet(((Behaviour)src).enabled);
            foreach (FieldInfo f in Placeholders.Serialized(src.GetType(), true))
                f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            Object mapped;
            if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out mapped) ? mapped : value;
            Array a = value as Array;
            if (a != null)
            {
                Array copy = (Array)a.Clone();
                if (a.Rank == 1) for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // A [Serializable] class held by value (NGUI's EventDelegate): copied, its object references pointing at the copies.
            if (value != null && value.GetType().IsClass && value.GetType().IsSerializable && !(value is string) && !(value is Delegate))
            {
                // Only fields that hold engine objects are remapped here, so other reference
                // fields of the copy, such as lists or nested classes, still point at the
                // original's, whereas Unity's serializer copies them too.
                object copy = sMemberwise.Invoke(value, null);
                foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(copy, Remap(f.GetValue(value), map));
                return copy;
            }
            return value;
        }
    }
}
