// The host's part that the Unity player does: builds the scenes the game names, runs frames in
// real time, delivers input and the Android app's messages from standard input, prints the screen.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builders registered here are keyed by scene name; SceneManager.LoadScene and later scene changes
/// run the matching builder to create that scene's objects.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Registers one builder per scene the code names: each makes the scene's objects.
    /// </summary>
    public static void RegisterAll()
    {
        // The Game scene gets a UI root canvas, the shared camera and EventSystem, and the GameApp
        // object.
        StandIn.RegisterScene("Game", () =>
        {
            New("UIRoot", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster));
            Common("Main Camera");
            New("GameApp", typeof(GameApp));
        });
        StandIn.RegisterScene("Loading", () =>
        {
            Common("Main Camera");
            // The manager object starts with no component, so its two child widgets can be
            // parented under it before LoadingSceneMgr is added with both fields already set.
            GameObject mgr = new GameObject("LoadingSceneMgr");
            Image image = New("imageProgress", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
            Text text = New("textProgress", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
            image.transform.SetParent(mgr.transform, false);
            text.transform.SetParent(mgr.transform, false);
            Add<LoadingSceneMgr>(mgr, m => { m.imageProgress = image; m.textProgress = text; });
        });
        StandIn.RegisterScene("MainUI", () =>
        {
            Common("Main Camera");
            New("MainUISceneMgr", typeof(MainUISceneMgr));
            New("PlatformHelper", typeof(PlatformHelper));
            GameObject canvas = New("Canvas", typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster));
            GameObject panel = New("PanelInvincible", typeof(RectTransform));
            // The panel is deactivated before anything is added beneath it, so InvincibleModel,
            // added later on it, does not Awake until the panel is shown; its three fields are set
            // by then without going through Add.
            panel.SetActive(false);
            panel.transform.SetParent(canvas.transform, false);
            GameObject input = New("InputField", typeof(RectTransform), typeof(Image));
            input.transform.SetParent(panel.transform, false);
            Text inputText = Child(input, "Text").AddComponent<Text>();
            Text placeholder = Child(input, "Placeholder").AddComponent<Text>();
            InputField field = input.AddComponent<InputField>();
            field.textComponent = inputText;
            field.placeholder = placeholder;
            InvincibleModel model = panel.AddComponent<InvincibleModel>();
            model.inputField = field;
            model.inputText = inputText;
            model.placeholderText = placeholder;
            GameObject button = Child(canvas, "ButtonInvincible");
            button.AddComponent<Image>();
            // Add keeps InvincibleEvent's Awake from running before invincibleModelGo points at
            // the hidden panel.
            Add<InvincibleEvent>(button, e => e.invincibleModelGo = panel);
        });
        StandIn.RegisterScene("AREarth", () =>
        {
            // Common tags the camera MainCamera and hands it back, so AREarthMgr gets the same
            // camera that Camera.main finds.
            Camera camera = Common("ARCamera");
            GameObject target = New("ImageTarget", typeof(AREarthRecoTrackableEventHandler));
            Add<AREarthMgr>(new GameObject("AREarthMgr"), m => { m.objectTarget = target.transform; m.camera = camera; });
        });
        StandIn.RegisterScene("Begin", () => New("Begin", typeof(BeginController), typeof(LoadAssetBundle)));
        StandIn.RegisterScene("Main", () =>
        {
            New("UI Root", typeof(RectTransform), typeof(Canvas));
            New("MainController", typeof(MainController));
        });
    }

    /// <summary>
    /// A new object with these components, added in order.
    /// </summary>
    public static GameObject New(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        // On an active object, AddComponent runs each component's Awake at once, so a component's
        // Awake sees only the components listed before it.
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = New(name, typeof(RectTransform));
        // Passing false keeps the child's local position, rotation and scale instead of preserving
        // its world placement.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// An EventSystem and a camera, as every scene has; returns the camera.
    /// </summary>
    static Camera Common(string cameraName)
    {
        New("EventSystem", typeof(EventSystem));
        GameObject camera = New(cameraName, typeof(Camera));
        camera.tag = "MainCamera";
        return camera.GetComponent<Camera>();
    }

    /// <summary>
    /// Adds T with its fields set before its Awake, as a scene file does.
    /// </summary>
    static T Add<T>(GameObject go, Action<T> init) where T : Component
    {
        // Deactivating the object holds back the new component's Awake until init has filled its
        // fields; restoring activeSelf then runs Awake. An object that was already inactive stays
        // inactive, and Awake waits for its later activation.
        bool active = go.activeSelf;
        go.SetActive(false);
        T component = go.AddComponent<T>();
        init(component);
        go.SetActive(active);
        return component;
    }
}

public static class Program
{
    /// <summary>
    /// One frame is 1/30 s, about 0.0333 s, for both real-time pacing and the frame that touch and
    /// key commands ask for.
    /// </summary>
    const float FrameTime = 1f / 30;
    /// <summary>
    /// The reader thread adds standard input lines here and the main loop takes them without
    /// blocking, so frames keep running while no input has arrived.
    /// </summary>
    static readonly BlockingCollection<string> lines = new BlockingCollection<string>();

    public static void Main(string[] args)
    {
        // Invariant culture makes float parsing and printing use '.' on every machine, for
        // commands and for the tree output alike.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = Encoding.UTF8;
        Scenes.RegisterAll();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Game");
        // A background thread does not keep the process alive after Main returns. CompleteAdding
        // at end of input lets the loop see IsCompleted and exit once every line is taken.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        // The start scene loads at the end of the first frame, before the first command.
        float waitLeft = FrameTime;
        var clock = System.Diagnostics.Stopwatch.StartNew();
        double last = 0;
        while (true)
        {
            // Commands run only after the previous command's frames are spent. Zero-time commands
            // chain within one pass, while a positive result breaks out to run frames. For
            // example, "wait 0.1" runs about three 1/30 s frames before the next line is read.
            while (waitLeft <= 0)
            {
                // With no line ready, the loop goes on to run a frame anyway. Only a closed and
                // empty queue ends the program.
                if (!lines.TryTake(out string line))
                {
                    if (lines.IsCompleted)
                    {
                        return;
                    }
                    break;
                }
                float? frames = Run(line.Trim());
                if (frames == null)
                {
                    return;
                }
                waitLeft = frames.Value;
                if (waitLeft > 0)
                {
                    break;
                }
            }
            // The loop sleeps for whatever is left of 1/30 s since the last step, so frames come
            // no faster than real time.
            double now = clock.Elapsed.TotalSeconds;
            if (now - last < FrameTime)
            {
                Thread.Sleep(TimeSpan.FromSeconds(FrameTime - (now - last)));
                now = clock.Elapsed.TotalSeconds;
            }
            // The step is capped at 0.1 s, so a stall of 0.5 s advances the game by 0.1 s instead
            // of skipping ahead.
            float delta = (float)Math.Min(now - last, 0.1);
            last = now;
            StandIn.Step(delta);
            // The actual step is subtracted from the wait, so a wait ends after the real time it
            // names, rounded up to whole frames.
            waitLeft -= delta;
        }
    }

    /// <summary>
    /// Carries out one command; returns the seconds of frames to run before the next, or null to quit.
    /// </summary>
    static float? Run(string line)
    {
        // Blank lines and lines starting with '#' cost no frame; the next command runs at once.
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return 0;
        }
        // Only the first space splits the line, so the rest can hold spaces: "type
        // Canvas/InputField hello world" leaves "Canvas/InputField hello world" for the verb to
        // split.
        string[] parts = line.Split(' ', 2);
        string rest = parts.Length > 1 ? parts[1] : string.Empty;
        try
        {
            switch (parts[0])
            {
                case "wait":
                    // A malformed number throws; the catch below prints it, and the command counts
                    // as taking no time.
                    return float.Parse(rest, CultureInfo.InvariantCulture);
                case "click":
                    StandIn.Click(Find(rest));
                    return 0;
                case "down":
                    StandIn.PointerDown(Find(rest));
                    return 0;
                case "up":
                    StandIn.PointerUp(Find(rest));
                    return 0;
                case "type":
                    // The first word is the object path, so that path cannot contain spaces.
                    // Everything after it, spaces included, becomes the field's text, and a
                    // missing text clears the field.
                    string[] typed = rest.Split(' ', 2);
                    Find(typed[0]).GetComponent<InputField>().text = typed.Length > 1 ? typed[1] : string.Empty;
                    return 0;
                case "touch":
                    // Each finger is "x,y,dx,dy", and its position in the list becomes its
                    // fingerId. "touch 100,200,5,0" gives finger 0 at (100,200) with phase Moved,
                    // while a zero delta gives Stationary. The command then runs one frame with
                    // these touches.
                    StandIn.SetTouches(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select((finger, i) =>
                    {
                        float[] n = finger.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                        Vector2 delta = new Vector2(n[2], n[3]);
                        return new Touch { fingerId = i, position = new Vector2(n[0], n[1]), deltaPosition = delta,
                            phase = delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved };
                    }).ToArray());
                    return FrameTime;
                case "key":
                    // The name must match a KeyCode member exactly, such as "Space"; an unknown
                    // name throws and is printed.
                    StandIn.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
                    return FrameTime;
                case "send":
                    // The line holds an object path, a method name and an optional single string
                    // argument that may contain spaces. With no method name, message[1] throws and
                    // the error is printed.
                    string[] message = rest.Split(' ', 3);
                    GameObject target = Find(message[0]);
                    if (message.Length > 2)
                    {
                        target.SendMessage(message[1], message[2]);
                    }
                    else
                    {
                        target.SendMessage(message[1]);
                    }
                    return 0;
                case "track":
                    StandIn.Track();
                    return 0;
                case "lost":
                    StandIn.Lost();
                    return 0;
                case "tree":
                    Console.Write(Tree());
                    return 0;
                case "quit":
                    return null;
            }
            // Only verbs that no case matched reach this line.
            Console.WriteLine("[player] unknown command: " + line);
        }
        catch (Exception e)
        {
            // A failed command prints its line and the exception's message, and the script goes on
            // with the next line.
            Console.WriteLine("[player] " + line + ": " + e.Message);
        }
        return 0;
    }

    static GameObject Find(string path)
    {
        // GameObject.Find matches only active objects, by name or by a '/'-separated hierarchy
        // path, so hidden targets fail here with the message below.
        GameObject go = GameObject.Find(path);
        if (go == null)
        {
            throw new ArgumentException("no active object at " + path);
        }
        return go;
    }

    /// <summary>
    /// The screen: the active hierarchy with what each object shows.
    /// </summary>
    public static string Tree()
    {
        var text = new StringBuilder();
        foreach (GameObject root in StandIn.Roots())
        {
            Print(root.transform, 0, text);
        }
        return text.ToString();
    }

    static void Print(Transform t, int depth, StringBuilder text)
    {
        // An inactive UI object is left out entirely; an inactive non-UI object prints one line.
        // In both cases its children are skipped.
        if (!t.gameObject.activeSelf)
        {
            // A hidden 3D object (e.g. the AR model before tracking) shows as one line.
            if (!(t is RectTransform))
            {
                text.Append(new string(' ', depth * 2)).Append(t.name).Append(" (inactive)\n");
            }
            return;
        }
        text.Append(new string(' ', depth * 2)).Append(t.name);
        // Components are listed in the object's order. The MonoBehaviour case comes last so the UI
        // cases before it match first, and components matching no case, such as Transform or
        // Camera, add nothing.
        foreach (Component c in t.GetComponents<Component>())
        {
            switch (c)
            {
                case Text label:
                    text.Append(" [Text \"").Append(label.text).Append("\"]");
                    break;
                case Image image:
                    text.Append(" [Image ").Append(image.sprite != null ? image.sprite.name : "-").Append("]");
                    break;
                case Slider slider:
                    // The slider value is shown with up to three decimals: 0.33333 prints as
                    // "0.333" and 0.5 as "0.5".
                    text.Append(" [Slider ").Append(slider.value.ToString("0.###", CultureInfo.InvariantCulture)).Append("]");
                    break;
                case Canvas canvas:
                    text.Append(" [Canvas order ").Append(canvas.sortingOrder).Append("]");
                    break;
                case InputField field:
                    text.Append(" [InputField \"").Append(field.text).Append("\"]");
                    break;
                case AudioSource audio:
                    text.Append(" [AudioSource ").Append(audio.clip != null ? audio.clip.name : "-")
                        .Append(audio.isPlaying ? " playing" : " stopped").Append("]");
                    break;
                case MonoBehaviour behaviour:
                    text.Append(" [").Append(behaviour.GetType().Name).Append("]");
                    break;
            }
        }
        // Only non-UI objects get world position, Euler rotation and lossy scale.
        if (!(t is RectTransform))
        {
            text.Append(" pos ").Append(V(t.position)).Append(" rot ").Append(V(t.eulerAngles)).Append(" scale ").Append(V(t.lossyScale));
        }
        text.Append('\n');
        // Each level of depth indents a child by two more spaces.
        for (int i = 0; i < t.childCount; i++)
        {
            Print(t.GetChild(i), depth + 1, text);
        }
    }

    static string V(Vector3 v)
    {
        // Each axis gets at most three decimals with no trailing zeros: (1.23456, 0, -2) prints as
        // "(1.235,0,-2)".
        return string.Format(CultureInfo.InvariantCulture, "({0:0.###},{1:0.###},{2:0.###})", v.x, v.y, v.z);
    }
}
