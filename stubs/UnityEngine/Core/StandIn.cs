// Stands in for Unity's engine (UnityEngine): the host side of the player (the Player and tests drive the engine through it).
using System;

namespace UnityEngine
{
    public static partial class StandIn
    {
        /// <summary>Registers the builder that creates a scene's objects when the scene loads.</summary>
        public static void RegisterScene(string name, Action build) => Scenes.builders[name] = build;

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Step(float deltaTime) => Runtime.Frame(deltaTime);

        /// <summary>Destroys every object and clears scenes, time, input, loaded assets and the PlayerPrefs cache.</summary>
        public static void Reset() => Runtime.Reset();

        /// <summary>The environment variable name, or defaultValue when it is unset.</summary>
        public static string Setting(string name, string defaultValue) => Environment.GetEnvironmentVariable(name) ?? defaultValue;

        /// <summary>The touches Input reports during the next frame.</summary>
        public static void SetTouches(params Touch[] touches) => Input.m_Touches = touches;

        /// <summary>The key goes down during the next frame.</summary>
        public static void PressKey(KeyCode key) => Input.keysDown.Add(key);

        /// <summary>The active scene's root objects in order, then those kept by DontDestroyOnLoad.</summary>
        public static GameObject[] Roots() => Runtime.RootObjects();
    }
}
