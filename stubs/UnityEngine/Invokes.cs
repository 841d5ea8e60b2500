// Stand-in for the Unity engine: Invoke / InvokeRepeating timers, run by EngineRuntime.Step.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Invokes
    {
        sealed class Entry { public MonoBehaviour owner; public string name; public float due, repeat; public bool cancelled; }

        static readonly List<Entry> sEntries = new List<Entry>();

        internal static void Clear() { sEntries.Clear(); }

        internal static void Add(MonoBehaviour owner, string name, float time, float repeat)
        {
            sEntries.Add(new Entry { owner = owner, name = name, due = Time.time + time, repeat = repeat });
        }

        internal static void Cancel(MonoBehaviour owner, string name)
        {
            foreach (Entry e in sEntries) if (ReferenceEquals(e.owner, owner) && (name == null || e.name == name)) e.cancelled = true;
            sEntries.RemoveAll(e => e.cancelled);
        }

        internal static void Tick()
        {
            foreach (Entry e in sEntries.ToArray())
            {
                if (e.cancelled || e.owner.destroyed) { e.cancelled = true; continue; }
                if (Time.time < e.due - 1e-4f || !e.owner.gameObject.activeInHierarchy) continue;
                if (e.repeat > 0f) e.due += e.repeat; else if (e.repeat < 0f) e.cancelled = true;
                MethodInfo m = Messages.FindMethod(e.owner.GetType(), e.name);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
                else Messages.Call(e.owner, m, null);
            }
            sEntries.RemoveAll(e => e.cancelled);
        }
    }
}
