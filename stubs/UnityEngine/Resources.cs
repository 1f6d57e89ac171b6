// Stands in for the Unity engine: Resources, TextAsset, and the art placeholders.
// Resources folder: the environment variable GAME_RESOURCES_DIR, else src/Resources found by
// walking up from the current directory. Load<TextAsset>(path) reads path.* there (null when
// missing); any other type (GameObject prefab, Sprite, AudioClip) loads as a blank placeholder
// named after the path's last part. A loaded asset is the same object until UnloadAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        static string Folder
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_RESOURCES_DIR");
                if (!string.IsNullOrEmpty(dir)) return dir;
                for (var d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources"))) return Path.Combine(d.FullName, "src", "Resources");
                return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
            }
        }

        public static T Load<T>(string path) where T : Object
        {
            if (loaded.TryGetValue((path, typeof(T)), out var cached)) return (T)cached;
            Object asset;
            string name = Path.GetFileName(path);
            if (typeof(T) == typeof(TextAsset))
            {
                var full = Path.Combine(Folder, path);
                var dir = Path.GetDirectoryName(full);
                var file = Directory.Exists(dir)
                    ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault() : null;
                if (file == null) return null;
                asset = new TextAsset(File.ReadAllBytes(file)) { name = name };
            }
            else if (typeof(T) == typeof(GameObject)) asset = new GameObject(name, true, false);
            else if (typeof(T).IsAbstract || typeof(Component).IsAssignableFrom(typeof(T))) return null;
            else { asset = (Object)Activator.CreateInstance(typeof(T), true); asset.name = name; }
            loaded[(path, typeof(T))] = asset;
            return (T)asset;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var key in loaded.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToList()) loaded.Remove(key);
        }

        internal static void Reset() { loaded.Clear(); }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] data) { this.data = data; }
        public byte[] bytes { get { return data; } }
        public string text
        {
            get
            {
                using (var reader = new StreamReader(new MemoryStream(data), true)) return reader.ReadToEnd();
            }
        }
    }

    public class Sprite : Object { internal Sprite() { } }
}
