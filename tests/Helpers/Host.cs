using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine and the game's singletons are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the Unity player's part in tests: a fresh engine and game state, fixed-delta frames,
/// the pet API stand-in in-process, and the log lines the run printed.
/// </summary>
public static class Host
{
    public const float Frame = 1f / 30;
    public const string Menu = "UIRoot/MainUIView/MainUI(Clone)/Parent/";
    public const string Tiles = Menu + "ScrollView/Viewport/Content/SlideObject/GameObjectLevelParent/";
    static readonly StringWriter text = new StringWriter();
    static readonly TextWriter log = TextWriter.Synchronized(text);
    static string petData;

    /// <summary>
    /// A fresh engine (new persistent data path, no objects, no scenes loaded) and fresh game
    /// singletons; the Player's scene builders registered; settings cleared. Returns the data path.
    /// </summary>
    public static string Fresh()
    {
        StandIn.Reset();
        ResetStatics();
        foreach (string name in new[] { "STANDIN_OFFLINE", "STANDIN_PET_ID", "STANDIN_PET_TOKEN", "STANDIN_URL_MAP",
            "STANDIN_LANGUAGE", "STANDIN_STREAMING_PATH", "STANDIN_DATA_DIR", "STANDIN_SCREEN" })
        {
            Environment.SetEnvironmentVariable(name, null);
        }
        string data = Path.Combine(Path.GetTempPath(), "arpet-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("STANDIN_DATA_PATH", data);
        Environment.SetEnvironmentVariable("STANDIN_LANGUAGE", "English");
        Scenes.RegisterAll();
        lock (log)
        {
            text.GetStringBuilder().Clear();
        }
        Console.SetOut(log);
        return data;
    }

    /// <summary>Loads a scene as the Player's start does and runs a frame.</summary>
    public static void Start(string scene)
    {
        SceneManager.LoadScene(scene);
        Frames(1);
    }

    /// <summary>Starts the Game scene and runs until the main menu view is built.</summary>
    public static void StartToMenu()
    {
        Start("Game");
        Assert.True(RunUntil(() => GameObject.Find("UIRoot/MainUIView") != null));
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            StandIn.Step(Frame);
        }
    }

    /// <summary>Runs frames for the given game seconds.</summary>
    public static void Run(float seconds)
    {
        Frames((int)Math.Ceiling(seconds / Frame));
    }

    /// <summary>Runs frames until the condition holds (network replies come in real time); false on timeout.</summary>
    public static bool RunUntil(Func<bool> condition, float realSeconds = 10)
    {
        DateTime end = DateTime.Now.AddSeconds(realSeconds);
        while (!condition())
        {
            if (DateTime.Now > end)
            {
                return false;
            }
            StandIn.Step(Frame);
            Thread.Sleep(5);
        }
        return true;
    }

    /// <summary>What the run printed so far ([log], [android], ... lines).</summary>
    public static string Log
    {
        get
        {
            lock (log)
            {
                return text.ToString();
            }
        }
    }

    /// <summary>How many times the run printed the text.</summary>
    public static int Count(string text)
    {
        return System.Text.RegularExpressions.Regex.Matches(Log, System.Text.RegularExpressions.Regex.Escape(text)).Count;
    }

    /// <summary>The text of the active Text at a path.</summary>
    public static string Text(string path)
    {
        return Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    /// <summary>The active object at a path, as the Player's click finds it.</summary>
    public static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no active object at " + path);
        return go;
    }

    /// <summary>
    /// Starts the pet API stand-in on a free loopback port with token T and points the settings
    /// at it (STANDIN_URL_MAP, STANDIN_PET_ID, STANDIN_PET_TOKEN). Returns its data file.
    /// </summary>
    public static string PetServer(string petId = "1", string token = "T", string pets = null)
    {
        int port = FreePort();
        petData = Path.Combine(Path.GetTempPath(), "arpet-tests", Guid.NewGuid().ToString("N") + ".json");
        Directory.CreateDirectory(Path.GetDirectoryName(petData));
        if (pets != null)
        {
            File.WriteAllText(petData, pets);
        }
        string[] args = { "--port", port.ToString(), "--token", "T", "--data", petData };
        new Thread(() => PetApi.Main(args)) { IsBackground = true }.Start();
        Map(port);
        Environment.SetEnvironmentVariable("STANDIN_PET_ID", petId);
        Environment.SetEnvironmentVariable("STANDIN_PET_TOKEN", token);
        for (int i = 0; i < 200; i++)
        {
            try
            {
                new TcpClient("127.0.0.1", port).Close();
                break;
            }
            catch (SocketException)
            {
                Thread.Sleep(25);
            }
        }
        return petData;
    }

    /// <summary>A loopback port that no one listens on now.</summary>
    public static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>Points the pet API's address at this port on this machine.</summary>
    public static void Map(int port)
    {
        Environment.SetEnvironmentVariable("STANDIN_URL_MAP", "https://pet-api.example/=http://127.0.0.1:" + port + "/");
    }

    /// <summary>The stored record of a pet in the stand-in server's file.</summary>
    public static System.Text.Json.Nodes.JsonNode Pet(string petId = "1")
    {
        return System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(petData))[petId];
    }

    /// <summary>
    /// Clears the game's lazily made singletons (fields named instance or _instance, also in the
    /// generic singleton bases closed over the game's types) so each test starts as a new process.
    /// </summary>
    static void ResetStatics()
    {
        Assembly game = typeof(GameApp).Assembly;
        var types = new HashSet<Type>(game.GetTypes().Where(t => !t.ContainsGenericParameters));
        foreach (Type t in game.GetTypes())
        {
            for (Type b = t.BaseType; b != null; b = b.BaseType)
            {
                if (b.IsGenericType && !b.ContainsGenericParameters)
                {
                    types.Add(b);
                }
            }
            foreach (Type i in t.GetInterfaces())
            {
                if (i.IsGenericType && !i.ContainsGenericParameters)
                {
                    types.Add(i);
                }
            }
        }
        foreach (Type t in types)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
            {
                if ((f.Name == "instance" || f.Name == "_instance") && !f.IsInitOnly && t.Name != "AssetBundlesManager")
                {
                    object fresh = f.FieldType == t && t.GetField(f.Name, BindingFlags.Static | BindingFlags.NonPublic) != null
                        && Eager.Contains(t.Name) ? Activator.CreateInstance(t, true) : null;
                    f.SetValue(null, fresh);
                }
            }
        }
    }

    /// <summary>Singletons made by their field's initializer rather than on first use.</summary>
    static readonly HashSet<string> Eager = new HashSet<string> { "UIManager" };
}
