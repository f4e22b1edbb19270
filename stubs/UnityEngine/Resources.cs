// Stand-in for Unity's UnityEngine.Resources and TextAsset. Load(path) reads below Engine.ResourcesPath:
// <path>.prefab gives a GameObject (prefab data, see PrefabLoader), <path>.txt/.json/.bytes a TextAsset.
// Art (Sprite, Texture2D, Material, AudioClip...) is never on disk: asked for by type, it is a blank
// placeholder named after the path. A missing prefab, text or untyped load gives null, as in Unity.
// Loaded assets are cached by path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] bytes) { data = bytes; }

        public string text => Encoding.UTF8.GetString(data);
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static Dictionary<string, string> index;   // lower-case path without extension + extension -> file

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            path = path.Replace('\\', '/').Trim('/');
            bool wantsObject = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (wantsObject || type == typeof(Object))
            {
                string file = Find(path, ".prefab");
                if (file != null)
                {
                    var go = (GameObject)Cached("prefab:" + file, () => PrefabLoader.Load(file, path, g => cache["prefab:" + file] = g));
                    return go == null || type == typeof(GameObject) || type == typeof(Object) ? go : go.GetComponent(type);
                }
                if (wantsObject) return null;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = textExtensions.Select(e => Find(path, e)).FirstOrDefault(f => f != null);
                if (file == null) return null;
                return Cached("text:" + file, () => new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) });
            }
            if (type.IsAbstract) return null;
            return Cached(type.FullName + ":" + path.ToLowerInvariant(), () =>
            {
                var placeholder = (Object)Activator.CreateInstance(type, true);
                placeholder.name = path.Substring(path.LastIndexOf('/') + 1);
                return placeholder;
            });
        }

        static Object Cached(string key, Func<Object> make)
        {
            if (!cache.TryGetValue(key, out Object o)) cache[key] = o = make();
            return o;
        }

        // The file for a resource path, matched without regard to case, as Unity does.
        internal static string Find(string path, string extension)
        {
            string file = Path.Combine(Engine.ResourcesPath, path + extension);
            if (File.Exists(file)) return file;
            if (index == null)
            {
                index = new Dictionary<string, string>();
                if (Directory.Exists(Engine.ResourcesPath))
                    foreach (string f in Directory.EnumerateFiles(Engine.ResourcesPath, "*", SearchOption.AllDirectories))
                        index[Path.GetRelativePath(Engine.ResourcesPath, f).Replace('\\', '/').ToLowerInvariant()] = f;
            }
            return index.TryGetValue((path + extension).ToLowerInvariant(), out string found) ? found : null;
        }

        internal static void ClearCache()
        {
            foreach (Object o in cache.Values)
                if (o is GameObject go) foreach (GameObject g in go.Descendants()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            cache.Clear();
            index = null;
        }
    }
}
