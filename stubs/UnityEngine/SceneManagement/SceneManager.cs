// Stands in for the Unity engine: UnityEngine.SceneManagement.
// The host (or a test) says what a scene holds: SceneManager.RegisterScene(name, build), where
// build creates the scene's objects. LoadScene destroys the objects of the scene (not the
// DontDestroyOnLoad ones) and runs the builder; called during a frame, it happens at the frame's end.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active = "", pending;

        public static void RegisterScene(string sceneName, Action build) { builders[sceneName] = build; }

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (Engine.inFrame) pending = sceneName;
            else Load(sceneName);
        }

        public static void LoadSceneAsync(string sceneName) { LoadScene(sceneName); }

        internal static void LoadPending()
        {
            if (pending == null) return;
            var name = pending;
            pending = null;
            Load(name);
        }

        static void Load(string sceneName)
        {
            foreach (var go in Engine.sceneObjects.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToArray())
                Engine.DestroyNow(go);
            active = sceneName;
            builders[sceneName]();
        }

        internal static void Reset() { builders.Clear(); active = ""; pending = null; }
    }
}
