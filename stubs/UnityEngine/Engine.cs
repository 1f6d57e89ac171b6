// Stands in for the Unity engine: the player loop, run by the host and the tests.
//   Engine.Step(deltaTime): one frame: advances Time, runs Start (for new components),
//     FixedUpdate, physics and its messages, Update, coroutines, animators and audio, raises
//     TweenStep with the scaled delta, runs LateUpdate, the pending Destroys, rendering (trails,
//     UI meshes, cameras with OnRenderImage), then a pending scene load.
//   Engine.Reset(): destroys every object, clears Time, Input, the scene registry and the other
//     engine state, then raises Resetting so other stand-ins clear theirs.
// Unity messages are found by name on the component's class and its bases, private ones included.
// An exception thrown by a message is logged and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

// The tests may read the stand-in's internal state (what was drawn, velocities, ...).
[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine
{
    public static class Engine
    {
        public static event Action<float> TweenStep;
        public static event Action Resetting;

        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static bool inFrame;

        public static void Step(float deltaTime)
        {
            inFrame = true;
            try
            {
                Time.Advance(deltaTime);
                Input.BeginFrame();
                RunStarts();
                ForEachBehaviour("FixedUpdate");
                Physics.Simulate(Time.deltaTime);
                RunStarts();
                ForEachBehaviour("Update");
                // Coroutines go on while their behaviour is disabled, as in Unity; an inactive object stops them.
                foreach (var mb in LiveComponents().OfType<MonoBehaviour>()) if (mb.coroutines.Count > 0) mb.RunCoroutines();
                foreach (var c in LiveComponents()) c.Tick(Time.deltaTime);
                TweenStep?.Invoke(Time.deltaTime);
                ForEachBehaviour("LateUpdate");
                while (pendingDestroy.Count > 0)
                {
                    var o = pendingDestroy[0];
                    pendingDestroy.RemoveAt(0);
                    DestroyNow(o);
                }
                foreach (var c in LiveComponents()) c.Render();
                SceneManagement.SceneManager.LoadPending();
                Input.EndFrame();
            }
            finally { inFrame = false; }
        }

        public static void Reset()
        {
            foreach (var go in sceneObjects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(go);
            sceneObjects.Clear();
            pendingDestroy.Clear();
            inFrame = false;
            Time.Reset();
            Input.Reset();
            Random.Reset();
            LayerMask.Reset();
            Application.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            Physics.Reset();
            SceneManagement.SceneManager.Reset();
            Shader.Reset();
            LightmapSettings.lightmaps = new LightmapData[0];
            RenderSettings.fogColor = Color.gray;
            AudioListener.pause = false;
            Graphics.screen.drawnWith = null;
            Resetting?.Invoke();
        }

        // Components on active objects, each checked when it is reached, since a script run
        // before it may have destroyed, disabled or deactivated it.
        static IEnumerable<Component> LiveComponents()
        {
            foreach (var go in sceneObjects.ToArray())
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed && go.activeInHierarchy) yield return c;
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            return LiveComponents().OfType<MonoBehaviour>().Where(mb => mb.enabled && mb.awoken);
        }

        static void RunStarts()
        {
            foreach (var mb in LiveBehaviours())
                if (!mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
        }

        static void ForEachBehaviour(string message)
        {
            foreach (var mb in LiveBehaviours())
                if (mb.started) Send(mb, message);
        }

        // Sends a message to every live behaviour (OnApplicationPause and the like).
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (var mb in LiveBehaviours()) Send(mb, message, args);
        }

        static MethodInfo[] Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition));
            return methods[(type, name)] = list.ToArray();
        }

        // Calls the named method on the component; false when it has none. A coroutine method is started.
        internal static bool Send(Component c, string name, params object[] args)
        {
            var all = Find(c.GetType(), name);
            var m = all.FirstOrDefault(x => x.GetParameters().Length == args.Length) ?? all.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) return false;
            try
            {
                var result = m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException, c); }
            return true;
        }

        // Awake (once) and, for an enabled behaviour, OnEnable, when its object becomes active.
        internal static void Activate(Component c)
        {
            if (!(c is Behaviour b) || c.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.go.activeInHierarchy)
            {
                b.OnBecameEnabled();
                Send(b, "OnEnable");
            }
        }

        static void Deactivate(Component c)
        {
            if (!(c is Behaviour b) || !b.awoken || !b.enabled) return;
            Send(b, "OnDisable");
            b.OnBecameDisabled(true);
        }

        static void Tree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var child in go.transform.children) Tree(child.gameObject, list);
        }

        // Applies a change that may activate or deactivate go's tree, then runs the messages.
        internal static void ChangeActivation(GameObject go, Action change)
        {
            var tree = new List<GameObject>();
            Tree(go, tree);
            var before = tree.Select(g => g.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (now == before[i]) continue;
                foreach (var c in tree[i].components.ToArray())
                {
                    if (tree[i].activeInHierarchy != now) break;
                    if (now) Activate(c); else Deactivate(c);
                }
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!inFrame) DestroyNow(obj);
            else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var tree = new List<GameObject>();
                Tree(go, tree);
                foreach (var g in tree) if (g.activeInHierarchy) foreach (var c in g.components.ToArray()) Deactivate(c);
                foreach (var g in tree)
                    foreach (var c in g.components.ToArray())
                        if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
                go.transform.parent?.children.Remove(go.transform);
                foreach (var g in tree)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) { c.destroyed = true; (c as MonoBehaviour)?.StopAllCoroutines(); }
                    sceneObjects.Remove(g);
                }
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                if (c.go.activeInHierarchy) Deactivate(c);
                if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
                c.destroyed = true;
                (c as MonoBehaviour)?.StopAllCoroutines();
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1;
        internal static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0;
            timeScale = 1;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        internal static void LogException(Exception e, Object context) { LogError(e); }
    }
}
