// Stands in for Unity's engine (UnityEngine.SceneManagement): scenes built by host-registered builders, loaded at the end of the frame.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Scene builders, the active scene and the loads waiting for the end of the frame.</summary>
    internal static class Scenes
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string active = "";
        static string pending;
        static readonly List<(AsyncOperation op, string name)> loading = new List<(AsyncOperation, string)>();

        internal static bool Known(string name)
        {
            if (builders.ContainsKey(name)) return true;
            Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        internal static void Request(string name) { if (Known(name)) pending = name; }

        internal static AsyncOperation RequestAsync(string name)
        {
            if (!Known(name)) return null;
            var op = new AsyncOperation();
            loading.Add((op, name));
            return op;
        }

        /// <summary>Each frame an async load climbs 0.3 towards 0.9.</summary>
        internal static void Tick()
        {
            foreach (var l in loading) l.op.m_Progress = Math.Min(0.9f, l.op.m_Progress + 0.3f);
        }

        internal static void EndOfFrame()
        {
            if (pending != null) { string name = pending; pending = null; Load(name); }
            foreach (var l in loading.ToArray())
            {
                if (l.op.m_Progress < 0.9f) continue;
                loading.Remove(l);
                Load(l.name);
                l.op.m_Progress = 1f;
                l.op.m_IsDone = true;
            }
        }

        /// <summary>Destroys every root not kept by DontDestroyOnLoad, then builds the scene.</summary>
        static void Load(string name)
        {
            foreach (GameObject go in Runtime.RootObjects())
                if (!go.dontDestroy) Runtime.DestroyNow(go);
            active = name;
            try { builders[name](); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Reset()
        {
            builders.Clear();
            active = "";
            pending = null;
            loading.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the current frame.</summary>
        public static void LoadScene(string sceneName) => Scenes.Request(sceneName);

        /// <summary>Progress climbs to 0.9 over a few frames, then the scene loads and isDone turns true.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) => Scenes.RequestAsync(sceneName);
    }
}
