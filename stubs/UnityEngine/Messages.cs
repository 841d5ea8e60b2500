// Stand-in for the Unity engine: calls script methods by name (life-cycle hooks, SendMessage, Invoke).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> sCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        /// <summary>The instance method of that name (any access, base classes included) taking at most one argument.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo found;
            if (sCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0)) found = m;
            sCache[key] = found;
            return found;
        }

        /// <summary>Calls a life-cycle hook if the script has it; an exception is logged as Unity does and the frame goes on.</summary>
        internal static object CallHook(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            return m == null ? null : Call(mb, m, null);
        }

        internal static object Call(object target, MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogError("Failed to call function " + m.Name + " of class " + m.DeclaringType.Name + ": " + e.Message); }
            return null;
        }

        static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            try { return System.Convert.ChangeType(value, type); }
            catch (Exception) { return value; }
        }

        internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            int receivers = 0;
            foreach (GameObject go in targets)
            {
                if (go == null || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour) || c.destroyed) continue;
                    MethodInfo m = FindMethod(c.GetType(), name);
                    if (m == null) continue;
                    receivers++;
                    Call(c, m, value);
                }
            }
            if (receivers == 0 && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }
}
