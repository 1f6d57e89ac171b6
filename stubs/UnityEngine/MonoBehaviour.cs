// Stands in for the Unity engine: MonoBehaviour and its coroutines.
// Coroutines run after Update; they yield null (next frame), WaitForSeconds (scaled time),
// WaitForSecondsRealtime, a nested IEnumerator or a Coroutine (both run to their end first).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// Takes only an IEnumerator; Unity's StartCoroutine also accepts a method name.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.MoveNext();
            return co;
        }

        /// <summary>
        /// Takes only a Coroutine; Unity's StopCoroutine also accepts the IEnumerator or the method
        /// name.
        /// </summary>
        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.done = true;
            coroutines.Remove(routine);
        }

        /// <summary>
        /// Internal here, though Unity's StopAllCoroutines is public, so scripts cannot call it.
        /// </summary>
        internal void StopAllCoroutines()
        {
            foreach (var co in coroutines) co.done = true;
            coroutines.Clear();
        }

        internal void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
                if (!co.done && co.Ready()) co.MoveNext();
            coroutines.RemoveAll(c => c.done);
        }

        internal override void OnBecameDisabled(bool objectInactive) { if (objectInactive) StopAllCoroutines(); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        int frame;
        float until = -1, realUntil = -1;
        Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool Ready()
        {
            if (Time.frameCount <= frame) return false;
            if (waitFor != null && !waitFor.done) return false;
            return Time.time >= until && Time.realtimeSinceStartup >= realUntil;
        }

        // Runs the routine until its next yield that waits.
        internal void MoveNext()
        {
            until = realUntil = -1;
            waitFor = null;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (System.Exception e) { Debug.LogException(e, owner); done = true; return; }
                if (!more) { stack.Pop(); continue; }
                frame = Time.frameCount;
                switch (top.Current)
                {
                    case IEnumerator nested: stack.Push(nested); continue;
                    case WaitForSeconds w: until = Time.time + w.seconds; return;
                    case WaitForSecondsRealtime w: realUntil = Time.realtimeSinceStartup + w.seconds; return;
                    case Coroutine c: waitFor = c; return;
                    default: return;
                }
            }
            done = true;
            owner.coroutines.Remove(this);
        }
    }
}
