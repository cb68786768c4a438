// Stands in for Unity's AssetBundle, in the stand-in's format: a zip whose entries are assets named as in Resources (MyPrefabs.prefab, AddPrefabs.bytes).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        Dictionary<string, byte[]> entries;
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        /// <summary>Names of the bundles loaded and not yet unloaded.</summary>
        internal static readonly HashSet<string> open = new HashSet<string>();

        AssetBundle() { }

        /// <summary>
        /// The bundle in these bytes, or null (with an error logged) when they are no bundle or a
        /// bundle of that name is loaded and not unloaded.
        /// </summary>
        internal static AssetBundle FromBytes(byte[] data, string name)
        {
            if (open.Contains(name))
            {
                Debug.LogError("The AssetBundle '" + name + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            try
            {
                using var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read);
                var bundle = new AssetBundle { name = name, entries = new Dictionary<string, byte[]>() };
                foreach (var e in zip.Entries.Where(e => e.Name.Length > 0))
                {
                    using var s = e.Open();
                    var m = new MemoryStream();
                    s.CopyTo(m);
                    bundle.entries[e.FullName] = m.ToArray();
                }
                open.Add(name);
                return bundle;
            }
            catch (InvalidDataException)
            {
                Debug.LogError("Failed to read data for the AssetBundle '" + name + "'.");
                return null;
            }
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (File.Exists(path)) return FromBytes(File.ReadAllBytes(path), Path.GetFileName(path));
            Debug.LogError("Unable to open archive file: " + path);
            return null;
        }

        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));

        /// <summary>
        /// The asset whose entry name (or path) without extension is name, the same object on every load; a component type gives the prefab root's component.
        /// </summary>
        public Object LoadAsset(string name, Type type)
        {
            string key = entries?.Keys.FirstOrDefault(k => string.Equals(Path.ChangeExtension(k, null), name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.GetFileNameWithoutExtension(k), name, StringComparison.OrdinalIgnoreCase));
            if (key == null) return null;
            if (!loaded.TryGetValue(key, out Object asset)) loaded[key] = asset = Resources.Asset(Path.GetFileName(key), entries[key]);
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// Frees (destroys) the bundle; with true the assets loaded from it are destroyed too.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var o in loaded.Values) DestroyImmediate(o, true);
            if (entries != null) open.Remove(name);
            entries = null;
            loaded.Clear();
            DestroyImmediate(this, true);
        }
    }
}
