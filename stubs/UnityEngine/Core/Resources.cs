// Stands in for Unity's engine (UnityEngine): Resources read from files beside the assemblies, TextAsset, Sprite and SpriteRenderer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        /// <summary>
        /// Only files with one of these extensions are found, the first match in this order
        /// winning; Unity loads an asset of any imported type from a Resources folder.
        /// </summary>
        static readonly string[] Extensions = { ".prefab", ".json", ".txt", ".bytes", ".wav" };

        /// <summary>Loads Resources/&lt;path&gt;.&lt;ext&gt;; the same path gives the same asset until UnloadUnusedAssets.</summary>
        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object cached)) return cached;
            string file = Extensions.Select(e => Path.Combine(AppContext.BaseDirectory, "Resources", path + e)).FirstOrDefault(File.Exists);
            if (file == null) return null;
            return cache[path] = Asset(Path.GetFileName(file), File.ReadAllBytes(file));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o = Load(path);
            if (o is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
            return systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static AsyncOperation UnloadUnusedAssets()
        {
            cache.Clear();
            // The operation is already done when returned; in Unity it completes later, after the
            // unload runs.
            return new AsyncOperation { m_IsDone = true, m_Progress = 1f };
        }

        /// <summary>The asset a file holds, by its extension: TextAsset, prefab GameObject (outline format) or AudioClip. AssetBundle uses it too.</summary>
        internal static Object Asset(string fileName, byte[] data)
        {
            string name = Path.GetFileNameWithoutExtension(fileName);
            switch (Path.GetExtension(fileName))
            {
                case ".prefab": return Prefab(Encoding.UTF8.GetString(data));
                case ".wav": return new AudioClip(name);
                default: return new TextAsset(data) { name = name };
            }
        }

        static readonly Regex Line = new Regex(@"^( *)(.+?)( \(inactive\))?:\s*(.*)$");

        /// <summary>Builds a prefab asset from the outline: one object a line, two spaces a level, "Name (inactive): Component, Component".</summary>
        internal static GameObject Prefab(string outline)
        {
            var stack = new List<GameObject>();
            Runtime.buildingAsset = true;
            try
            {
                foreach (string line in outline.Replace("\r", "").Split('\n'))
                {
                    Match m = Line.Match(line);
                    if (!m.Success) continue;
                    int depth = m.Groups[1].Length / 2;
                    var go = new GameObject(m.Groups[2].Value);
                    if (depth > 0) go.transform.Attach(stack[depth - 1].transform, false);
                    stack.RemoveRange(depth, stack.Count - depth);
                    stack.Add(go);
                    foreach (string c in m.Groups[4].Value.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
                    {
                        Type t = ComponentType(c);
                        if (t == null) { Debug.LogError($"Prefab component '{c}' not found"); continue; }
                        if (t == typeof(Transform)) continue;
                        Component added = go.AddComponent(t);
                        if (added is SpriteRenderer sr) sr.sprite = new Sprite { name = go.name };
                    }
                    if (m.Groups[3].Success) go.SetActive(false);
                }
            }
            finally { Runtime.buildingAsset = false; }
            return stack.FirstOrDefault();
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>A component type by name: the stand-in first, then Assembly-CSharp and any other loaded assembly.</summary>
        static Type ComponentType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            var assemblies = new[] { typeof(Object).Assembly }.Concat(AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name == "Assembly-CSharp" ? 0 : 1));
            foreach (var a in assemblies)
            {
                found = Types(a).FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));
                if (found != null) break;
            }
            return types[name] = found;
        }

        static Type[] Types(System.Reflection.Assembly a)
        {
            try { return a.GetTypes(); }
            catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text => new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF');
        public byte[] bytes => m_Bytes;
        public override string ToString() => text;
    }

    /// <summary>Placeholder art: a blank 100x100 sprite.</summary>
    public sealed class Sprite : Object
    {
        internal Sprite() { }
        public Rect rect => new Rect(0, 0, 100, 100);
    }

    public class Renderer : Component { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }
}
