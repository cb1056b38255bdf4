// Stand-in for the Unity engine's player loop, written for this project; it is not Unity's code.
// Engine is NOT Unity API: it does the Unity editor's part for the host (example, tests):
// registering scenes built in code, loading them, running frames, feeding input, reading what the
// GUI drew, listing the objects and resetting everything. The whole engine is static.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public const float FrameTime = 1f / 30f;

    public class Control
    {
        public string Kind;
        public Rect Rect;
        public string Text;
    }

    internal static int frame;
    internal static List<GameObject> objects = new();
    internal static List<MonoBehaviour> behaviours = new();
    internal static List<Object> destroyQueue = new();
    internal static List<Coroutine> coroutines = new();
    static Dictionary<string, Action> scenes = new();
    static string pendingScene, typedNext;
    static HashSet<KeyCode> keysNext = new();
    static List<Event> queuedEvents = new();
    static Touch[] touchesNext;
    static Dictionary<string, float> axesNext = new();
    static Dictionary<(Type, string, int), MethodInfo> methods = new();

    public static event Action<string> SceneLoaded;
    public static List<Control> Drawn { get; private set; } = new();

    /// <summary>The live objects, in the order they were made (DontDestroyOnLoad ones included).</summary>
    public static IReadOnlyList<GameObject> Objects => objects;

    public static void RegisterScene(string name, Action builder) => scenes[LastPart(name)] = builder;

    static string LastPart(string path) => path.Substring(path.LastIndexOf('/') + 1);

    /// <summary>Loads now: destroys what is not kept by DontDestroyOnLoad, then builds the scene.</summary>
    public static void LoadScene(string name)
    {
        string scene = LastPart(name);
        if (!scenes.ContainsKey(scene))
        {
            LogUnknown(name);
            return;
        }
        foreach (GameObject go in objects.ToArray())
            if (!go.destroyed && go.transform.parent == null && !go.persistent) DestroyNow(go);
        Application.loadedLevelName = scene;
        scenes[scene]();
        if (SceneLoaded != null) SceneLoaded(scene);
    }

    static void LogUnknown(string name) =>
        Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");

    internal static void RequestScene(string name)
    {
        if (scenes.ContainsKey(LastPart(name))) pendingScene = name;
        else LogUnknown(name);
    }

    /// <summary>
    /// One frame: Time += 1/30; pending Starts; FixedUpdate; Update; coroutines; OnGUI once per
    /// queued event and once to Repaint; end-of-frame destroys; then a requested scene load.
    /// </summary>
    public static void RunFrame()
    {
        frame++;
        Input.heldBefore = Input.held;
        Input.held = new(keysNext);
        Input.touchList = touchesNext ?? new Touch[0];
        touchesNext = null;
        Input.axes = axesNext;
        axesNext = new();
        Input.mouseDown = false;
        List<Event> events = queuedEvents;
        queuedEvents = new();
        foreach (Event e in events)
        {
            Input.mouse = new Vector3(e.mousePosition.x, Screen.height - e.mousePosition.y, 0);
            if (e.type == EventType.MouseDown && !Input.mouseHeld) Input.mouseDown = Input.mouseHeld = true;
            if (e.type == EventType.MouseUp) Input.mouseHeld = false;
        }
        GUI.typed = typedNext;
        typedNext = null;

        for (bool more = true; more;)
        {
            more = false;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Live(b) && !b.started) more = StartNow(b);
        }
        Broadcast("FixedUpdate");
        Broadcast("Update");
        foreach (Coroutine c in coroutines.ToArray())
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
            else if (!c.done && c.frame < frame && !(c.waitFor is WWW w && !w.isDone || c.waitFor is Coroutine co && !co.done)) Step(c);
        }
        coroutines.RemoveAll(c => c.done);

        foreach (Event e in events) GUIPass(e);
        GUI.drawing = new();
        GUIPass(new Event { type = EventType.Repaint, mousePosition = new Vector2(Input.mouse.x, Screen.height - Input.mouse.y) });
        Drawn = GUI.drawing;
        GUI.drawing = null;
        GUI.typed = null;

        while (destroyQueue.Count > 0)
        {
            Object[] queue = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in queue) DestroyNow(o);
        }
        if (pendingScene != null)
        {
            string scene = pendingScene;
            pendingScene = null;
            LoadScene(scene);
        }
    }

    static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

    static bool StartNow(MonoBehaviour b)
    {
        b.started = true;
        Call(b, "Start");
        return true;
    }

    /// <summary>Starts a behaviour added this frame just before its first FixedUpdate or Update.</summary>
    static void Broadcast(string message)
    {
        foreach (MonoBehaviour b in behaviours.ToArray())
        {
            if (Live(b) && !b.started) StartNow(b);
            if (Live(b)) Call(b, message);
        }
    }

    static void GUIPass(Event e)
    {
        Vector2 mouse = e.mousePosition;
        foreach (MonoBehaviour b in behaviours.ToArray())
        {
            if (!Live(b) || !b.started) continue;
            e.mousePosition = mouse;
            Event.current = e;
            GUI.BeginCall();
            Call(b, "OnGUI");
        }
        Event.current = null;
    }

    internal static void Step(Coroutine c)
    {
        if (c.routine.MoveNext())
        {
            c.waitFor = c.routine.Current;
            c.frame = frame;
        }
        else c.done = true;
    }

    /// <summary>Awake once, then OnEnable if enabled: when added to or activated in an active hierarchy.</summary>
    internal static void Activate(MonoBehaviour b)
    {
        if (!b.awoken)
        {
            b.awoken = true;
            Call(b, "Awake");
        }
        if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
    }

    /// <summary>Applies a change to go's activity or parent, then sends OnEnable/OnDisable where it changed.</summary>
    internal static void ChangeActivation(GameObject go, Action change)
    {
        List<GameObject> tree = new();
        Collect(go, tree);
        bool[] before = tree.ConvertAll(g => g.activeInHierarchy).ToArray();
        change();
        for (int i = 0; i < tree.Count; i++)
        {
            bool now = tree[i].activeInHierarchy;
            if (now == before[i]) continue;
            foreach (Component c in tree[i].components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.destroyed) continue;
                if (now) Activate(b);
                else if (b.enabled && b.awoken) Call(b, "OnDisable");
            }
        }
    }

    static void Collect(GameObject go, List<GameObject> list)
    {
        list.Add(go);
        foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, list);
    }

    static void DestroyNow(Object o)
    {
        if (o.destroyed || o is Transform) return;
        if (o is GameObject go)
        {
            List<GameObject> tree = new();
            Collect(go, tree);
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    Disable(c);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                objects.Remove(g);
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
                }
            }
        }
        else if (o is Component comp)
        {
            Disable(comp);
            comp.destroyed = true;
            comp.gameObject.components.Remove(comp);
            if (comp is MonoBehaviour) behaviours.Remove((MonoBehaviour)comp);
        }
        else o.destroyed = true;
    }

    static void Disable(Component c)
    {
        MonoBehaviour b = c as MonoBehaviour;
        if (b != null && !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
    }

    /// <summary>Calls the named method, whatever its access, found on the type or a base class.</summary>
    internal static bool Call(MonoBehaviour b, string name, object arg = null, bool withArg = false)
    {
        MethodInfo m = withArg ? Find(b.GetType(), name, 1) : null;
        if (m != null && arg != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) m = null;
        if (m == null) m = Find(b.GetType(), name, 0);
        if (m == null) return false;
        m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { arg } : null, null);
        return true;
    }

    static MethodInfo Find(Type type, string name, int parameters)
    {
        MethodInfo m;
        if (methods.TryGetValue((type, name, parameters), out m)) return m;
        for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (candidate.Name == name && candidate.GetParameters().Length == parameters) m = candidate;
        return methods[(type, name, parameters)] = m;
    }

    /// <summary>
    /// Destroys everything at once (no messages), forgets scenes, pending loads and input, and
    /// puts Time, Drawn, Resources, Screen, GUI, loadedLevelName and event subscribers back.
    /// PlayerPrefs are kept.
    /// </summary>
    public static void Reset()
    {
        foreach (GameObject go in objects)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }
        objects.Clear();
        behaviours.Clear();
        destroyQueue.Clear();
        coroutines.Clear();
        scenes.Clear();
        pendingScene = null;
        frame = 0;
        keysNext.Clear();
        Input.held = new();
        Input.heldBefore = new();
        Input.mouseHeld = Input.mouseDown = false;
        Input.mouse = Vector3.zero;
        Input.touchList = new Touch[0];
        Input.axes = new();
        queuedEvents.Clear();
        touchesNext = null;
        axesNext.Clear();
        typedNext = null;
        Drawn = new();
        Resources.ClearCache();
        Screen.SetResolution(1280, 720, false);
        GUI.defaultSkin = new GUISkin();
        GUI.BeginCall();
        GUI.drawing = null;
        GUI.typed = null;
        Event.current = null;
        Application.loadedLevelName = "";
        Application.ClearEvents();
        Application.targetFrameRate = -1;
        QualitySettings.vSyncCount = 1;
        AudioListener.volume = 1f;
        SceneLoaded = null;
    }

    /// <summary>Held keys persist: GetKeyDown in the first frame held, GetKeyUp in the first after.</summary>
    public static void SetKey(KeyCode key, bool held)
    {
        if (held) keysNext.Add(key);
        else keysNext.Remove(key);
    }

    /// <summary>
    /// An event for the next frame's OnGUI; it also moves Input.mousePosition and holds
    /// (MouseDown) or releases (MouseUp) the left button.
    /// </summary>
    public static void QueueEvent(EventType type, Vector2 guiPosition, Vector2 delta = default(Vector2)) =>
        queuedEvents.Add(new Event { type = type, mousePosition = guiPosition, delta = delta });

    /// <summary>The touches of the next frame only.</summary>
    public static void SetTouches(params Touch[] touches) => touchesNext = touches;

    /// <summary>An axis value for the next frame only.</summary>
    public static void SetAxis(string name, float value) => axesNext[name] = value;

    /// <summary>Next frame, GUI.TextField gives back this text.</summary>
    public static void TypeText(string text) => typedNext = text;
}
