// Stand-in for the Unity engine: coroutines, resumed by EngineRuntime.Step after Update (WaitForEndOfFrame: at the frame's end).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal float waitUntil;
        internal bool waitThisFrameEnd;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner; this.methodName = methodName;
            stack.Push(routine);
        }

        internal bool Runs(IEnumerator routine) { foreach (IEnumerator e in stack) if (ReferenceEquals(e, routine)) return true; return false; }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> sRunning = new List<Coroutine>();

        internal static void Clear() { sRunning.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, methodName);
            sRunning.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in sRunning.FindAll(c => ReferenceEquals(c.owner, owner) && which(c))) c.finished = true;
            sRunning.RemoveAll(c => c.finished);
        }

        internal static void Tick(bool endOfFrame)
        {
            foreach (Coroutine c in sRunning.ToArray())
                if (!c.finished && !c.owner.destroyed && Ready(c, endOfFrame)) Advance(c);
            sRunning.RemoveAll(c => c.finished || c.owner.destroyed);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.wait is WaitForEndOfFrame)
                return endOfFrame && (Time.frameCount > c.waitFrame || c.waitThisFrameEnd);
            if (endOfFrame || Time.frameCount <= c.waitFrame) return false;
            if (c.wait is WaitForSeconds) return Time.time >= c.waitUntil - 1e-4f;
            if (c.wait is AsyncOperation) return ((AsyncOperation)c.wait).isDone;
            if (c.wait is WWW) return ((WWW)c.wait).isDone;
            if (c.wait is Coroutine) return ((Coroutine)c.wait).finished;
            return true;
        }

        static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; c.stack.Clear(); break; }
                if (c.finished) return;
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                c.wait = y;
                c.waitFrame = Time.frameCount;
                c.waitThisFrameEnd = EngineRuntime.inFrame && !EngineRuntime.endOfFrame;
                if (y is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
            c.finished = true;
        }
    }
}
