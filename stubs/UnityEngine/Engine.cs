// Stand-in for the Unity engine (UnityEngine), not the engine itself: the frame loop, lifecycle
// calls, scenes and resources, time, input, coroutines and the immediate GUI.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

// host/test: the engine's frame loop and the host's registration of scenes and resources.
public static class Engine
{
    record Scene(string name, int index, Action build);

    class Timer
    {
        public MonoBehaviour owner;
        public string method;
        public double due;
        public float rate;
        public bool repeat, dead;
    }

    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static readonly List<GameObject> roots = new List<GameObject>(), templates = new List<GameObject>();
    static readonly Dictionary<string, Scene> scenes = new Dictionary<string, Scene>();
    static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
    static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    static readonly List<Coroutine> coroutines = new List<Coroutine>();
    static readonly List<Timer> timers = new List<Timer>();
    static readonly List<KeyValuePair<Scene, AsyncOperation>> pending = new List<KeyValuePair<Scene, AsyncOperation>>();
    static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
    internal static int mode; // 0 none, 1 building a scene, 2 building a resource
    internal static int frame;

    public static float FrameStep = 0.02f; // host/test: game seconds a frame at timeScale 1
    public static bool QuitRequested; // host/test: set by Application.Quit
    public static readonly IList<GameObject> Roots = roots.AsReadOnly(); // host/test: scene roots in order

    // host/test
    public static void RegisterScene(string name, int buildIndex, Action build)
    {
        scenes[name] = new Scene(name, buildIndex, build);
    }

    // host/test
    public static void RegisterResource(string path, Func<GameObject> build)
    {
        builders[path] = build;
        prefabs.Remove(path);
    }

    // host/test: one frame.
    public static void Frame()
    {
        frame++;
        Input.BeginFrame();
        GUI.BeginFrame();
        try
        {
            LoadPending();
            // Each frame advances a fixed FrameStep scaled by timeScale, so with the defaults
            // deltaTime is 0.02 every frame. Unity instead measures deltaTime from the real time
            // between frames.
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.now += Time.deltaTime;
            foreach (var mb in Live())
                StartOnce(mb);
            foreach (var mb in Live())
            {
                StartOnce(mb);
                if (mb.live)
                    Call(mb, "Update");
            }
            RunTimers();
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.Ready())
                    Advance(c);
            coroutines.RemoveAll(c => c.done);
            LoadPending();
            GUI.Drawn.Clear();
            // OnGUI runs once a frame here. Unity may call it several times a frame, once for each
            // GUI event such as layout, repaint and input.
            foreach (var mb in Live())
                if (mb.live && mb.started)
                    Call(mb, "OnGUI");
        }
        finally
        {
            Input.EndFrame();
            GUI.EndFrame();
        }
    }

    // host/test: back to a fresh engine (PlayerPrefs untouched).
    public static void Reset()
    {
        foreach (var g in roots.Concat(templates).ToArray())
            DestroyTree(g, true);
        coroutines.Clear();
        timers.Clear();
        pending.Clear();
        scenes.Clear();
        builders.Clear();
        prefabs.Clear();
        mode = frame = 0;
        QuitRequested = false;
        Time.now = 0;
        Time.deltaTime = 0;
        Time.timeScale = 1;
        Input.Clear();
        GUI.Clear();
        Screen.width = 960;
        Screen.height = 540;
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    internal static List<GameObject> RootList(GameObject g) => g.isTemplate ? templates : roots;

    static void StartOnce(MonoBehaviour mb)
    {
        if (mb.live && !mb.started)
        {
            mb.started = true;
            Call(mb, "Start");
        }
    }

    // Live scripts in hierarchy order: roots, then each object's components, then its children.
    static List<MonoBehaviour> Live()
    {
        var list = new List<MonoBehaviour>();
        foreach (var r in roots)
            Collect(r, list);
        return list;
    }

    static void Collect(GameObject g, List<MonoBehaviour> list)
    {
        if (!g.activeField || g.state != 0)
            return;
        foreach (var c in g.components)
            if (c is MonoBehaviour mb && mb.live)
                list.Add(mb);
        foreach (var t in g.transform.children)
            Collect(t.go, list);
    }

    // Brings the scripts of g and its subtree in line with their activation.
    internal static void Refresh(GameObject g)
    {
        if (mode != 0 || g.isTemplate || g.state != 0)
            return;
        foreach (var c in g.components.ToArray())
            if (c is MonoBehaviour mb)
                RefreshScript(mb);
        if (!g.activeInHierarchy)
            foreach (var c in g.components)
                if (c is MonoBehaviour mb)
                    StopCoroutines(mb);
        foreach (var t in g.transform.children.ToArray())
            Refresh(t.go);
    }

    internal static void RefreshScript(MonoBehaviour mb)
    {
        GameObject g = mb.go;
        if (mode != 0 || mb.state != 0 || g is null || g.isTemplate || g.state != 0)
            return;
        if (!mb.awoken && g.activeInHierarchy)
        {
            mb.awoken = true;
            Call(mb, "Awake");
        }
        bool want = mb.enabledField && mb.state == 0 && g.activeInHierarchy;
        if (want != mb.live)
        {
            mb.live = want;
            Call(mb, want ? "OnEnable" : "OnDisable");
        }
    }

    // The script's own method (any access), declared below MonoBehaviour.
    static MethodInfo Find(Type type, string name)
    {
        MethodInfo m;
        if (methods.TryGetValue((type, name), out m))
            return m;
        for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            m = t.GetMethod(name, All, null, Type.EmptyTypes, null);
        return methods[(type, name)] = m;
    }

    internal static void Call(MonoBehaviour mb, string name)
    {
        MethodInfo m = Find(mb.GetType(), name);
        if (m != null)
            Run(mb, m, null);
    }

    static void Run(MonoBehaviour mb, MethodInfo m, object[] args)
    {
        // A method written as a coroutine (IEnumerator Start, ...) runs as one.
        if (m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
            StartCoroutine(mb, routine);
    }

    internal static void Send(MonoBehaviour mb, string name, object arg)
    {
        for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var m in t.GetMethods(All))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != name || ps.Length > 1)
                    continue;
                if (ps.Length == 0)
                {
                    Run(mb, m, null);
                    return;
                }
                if (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))
                {
                    Run(mb, m, new[] { arg });
                    return;
                }
            }
    }

    /// <summary>
    /// The object goes at once, and unless silent its OnDisable and OnDestroy run inside this call.
    /// Unity's Object.Destroy waits until after the current Update loop.
    /// </summary>
    internal static void Destroy(Object obj, bool silent)
    {
        if (obj is null || obj.state != 0)
            return;
        if (obj is GameObject go)
        {
            DestroyTree(go, silent);
            return;
        }
        var c = obj as Component;
        if (c is null || c.go is null)
            obj.state = 2;
        if (c is null || c.go is null || c is Transform)
            return; // a Transform goes only with its GameObject
        c.state = 1;
        if (!silent && c is MonoBehaviour mb)
            Unwind(mb);
        c.go.components.Remove(c);
        Finish(c);
    }

    static void Unwind(MonoBehaviour mb)
    {
        if (mb.live)
        {
            mb.live = false;
            Call(mb, "OnDisable");
        }
        if (mb.awoken)
            Call(mb, "OnDestroy");
    }

    static void Gather(GameObject g, List<GameObject> all)
    {
        all.Add(g);
        foreach (var t in g.transform.children)
            Gather(t.go, all);
    }

    // The whole subtree at once: OnDisable for live scripts, OnDestroy for awoken ones, then gone.
    static void DestroyTree(GameObject go, bool silent)
    {
        var all = new List<GameObject>();
        Gather(go, all);
        var scripts = new List<MonoBehaviour>();
        foreach (var g in all)
        {
            g.state = 1;
            foreach (var c in g.components)
            {
                c.state = 1;
                if (c is MonoBehaviour mb)
                    scripts.Add(mb);
            }
        }
        if (!silent)
        {
            foreach (var mb in scripts)
                if (mb.live)
                {
                    mb.live = false;
                    Call(mb, "OnDisable");
                }
            foreach (var mb in scripts)
                if (mb.awoken)
                    Call(mb, "OnDestroy");
        }
        Transform p = go.transform.parentField;
        if (p is null)
            RootList(go).Remove(go);
        else
            p.children.Remove(go.transform);
        go.transform.parentField = null;
        foreach (var g in all)
        {
            foreach (var c in g.components)
                Finish(c);
            g.state = 2;
        }
    }

    static void Finish(Component c)
    {
        c.state = 2;
        if (c is MonoBehaviour mb)
        {
            mb.live = false;
            StopCoroutines(mb);
            CancelInvokes(mb, null);
        }
    }

    // Runs at once up to the first yield; none on an inactive object, as in Unity.
    internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
    {
        if (routine == null)
            throw new ArgumentNullException("routine");
        var c = new Coroutine { owner = mb, routine = routine };
        c.done = mb.state != 0 || mb.go is null || !mb.go.activeInHierarchy;
        if (!c.done)
        {
            coroutines.Add(c);
            Advance(c);
        }
        return c;
    }

    static void Advance(Coroutine c)
    {
        bool more = false;
        try
        {
            more = c.owner.state == 0 && c.routine.MoveNext();
        }
        finally
        {
            if (!more || c.owner.state != 0)
                c.done = true;
        }
        if (c.done)
            return;
        c.frame = frame;
        object y = c.routine.Current;
        if (y is WaitForSeconds w)
            c.until = Time.now + w.seconds;
        else if (y is IEnumerator nested)
            y = StartCoroutine(c.owner, nested);
        c.wait = y;
    }

    internal static bool Due(double until) => Time.now + 1e-5 >= until;

    internal static void StopCoroutines(MonoBehaviour mb)
    {
        foreach (var c in coroutines)
            if (ReferenceEquals(c.owner, mb))
                c.done = true;
    }

    internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float rate, bool repeat)
    {
        if (mb.state == 0)
            timers.Add(new Timer { owner = mb, method = method, due = Time.now + delay, rate = rate, repeat = repeat });
    }

    internal static void CancelInvokes(MonoBehaviour mb, string method)
    {
        foreach (var t in timers)
            if (ReferenceEquals(t.owner, mb) && (method == null || t.method == method))
                t.dead = true;
    }

    static void RunTimers()
    {
        foreach (var t in timers.Where(x => !x.dead && Due(x.due)).OrderBy(x => x.due).ToList())
        {
            if (t.dead)
                continue;
            t.dead = !t.repeat || t.owner.state != 0;
            t.due += t.rate;
            if (t.owner.state == 0)
                Call(t.owner, t.method);
        }
        timers.RemoveAll(x => x.dead);
    }

    static Scene FindScene(string name, int index)
    {
        Scene s = null;
        if (name == null)
            s = scenes.Values.FirstOrDefault(x => x.index == index);
        else
            scenes.TryGetValue(name, out s);
        if (s == null)
            Console.Error.WriteLine("Level '" + (name ?? index.ToString()) + "' couldn't be loaded: it is not registered.");
        return s;
    }

    internal static void LoadLevel(string name, int index)
    {
        Scene s = FindScene(name, index);
        if (s == null)
            return;
        foreach (var r in roots.ToArray())
            Destroy(r, false);
        Build(s);
    }

    internal static AsyncOperation LoadAdditive(string name)
    {
        Scene s = FindScene(name, -1);
        if (s == null)
            return null;
        var op = new AsyncOperation();
        pending.Add(new KeyValuePair<Scene, AsyncOperation>(s, op));
        return op;
    }

    static void LoadPending()
    {
        while (pending.Count > 0)
        {
            var p = pending[0];
            pending.RemoveAt(0);
            Build(p.Key);
            p.Value.isDone = true;
        }
    }

    // The scene is built whole, then Awake/OnEnable run for what is active in it.
    static void Build(Scene s)
    {
        int old = mode;
        mode = 1;
        try
        {
            s.build();
        }
        finally
        {
            mode = old;
        }
        if (mode == 0)
            foreach (var r in roots.ToArray())
                Refresh(r);
    }

    internal static GameObject LoadResource(string path)
    {
        GameObject go = null;
        Func<GameObject> build;
        if (path == null || prefabs.TryGetValue(path, out go) || !builders.TryGetValue(path, out build))
            return go;
        int old = mode;
        mode = 2;
        try
        {
            go = build();
        }
        finally
        {
            mode = old;
        }
        if (go is object)
            prefabs[path] = go;
        return go;
    }
}

public sealed class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal bool done;
    internal object wait;
    internal int frame;
    internal double until;

    internal Coroutine()
    {
    }

    // Never in the frame it yielded; then as the yielded value says.
    internal bool Ready()
    {
        if (frame >= Engine.frame)
            return false;
        if (wait is WaitForSeconds)
            return Engine.Due(until);
        if (wait is AsyncOperation op)
            return op.isDone;
        return !(wait is Coroutine co) || co.done;
    }
}

public sealed class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class AsyncOperation
{
    internal AsyncOperation()
    {
    }

    public bool isDone { get; internal set; }
}

public static class Time
{
    internal static double now;
    public static float time => (float)now;
    public static float deltaTime { get; internal set; }
    public static float timeScale { get; set; } = 1f;
}

public static class Application
{
    public static void LoadLevel(string name) => Engine.LoadLevel(name, -1);
    public static void LoadLevel(int index) => Engine.LoadLevel(null, index);
    public static AsyncOperation LoadLevelAdditiveAsync(string levelName) => Engine.LoadAdditive(levelName);
    // Writes PlayerPrefs as the player does when it quits.
    public static void Quit()
    {
        PlayerPrefs.Save();
        Engine.QuitRequested = true;
    }
}

public static class Resources
{
    public static Object Load(string path) => Engine.LoadResource(path);
    /// <summary>
    /// Nothing is unloaded, and the returned operation is already done. Unity frees unused assets
    /// in the background and sets isDone later.
    /// </summary>
    public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
}

public enum KeyCode
{
    /// <summary>
    /// Only these keys are defined, numbered from zero in this order, so Space is 5 here. Unity
    /// gives KeyCode.Space the value 32, so a cast between int and KeyCode differs from Unity.
    /// </summary>
    None, Backspace, Tab, Return, Escape, Space, Menu, UpArrow, DownArrow, LeftArrow, RightArrow,
    Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
}

public static class Input
{
    static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), wentDown = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);

    // host/test: holds or releases a key; a key going down is GetKeyDown during the next frame only.
    public static void SetKey(KeyCode key, bool isHeld)
    {
        if (!isHeld)
            held.Remove(key);
        else if (held.Add(key))
            wentDown.Add(key);
    }

    internal static void BeginFrame()
    {
        down.UnionWith(wentDown);
        wentDown.Clear();
    }

    internal static void EndFrame() => down.Clear();

    internal static void Clear()
    {
        held.Clear();
        wentDown.Clear();
        down.Clear();
    }
}

public static class GUI
{
    static readonly List<string> clicked = new List<string>(), clicks = new List<string>();
    public static readonly List<string> Drawn = new List<string>(); // host/test: what OnGUI drew this frame

    /// <summary>
    /// The position is ignored and nothing is drawn: the text is only added to Drawn, unlike Unity,
    /// which renders the label in that rectangle.
    /// </summary>
    public static void Label(Rect position, string text) => Drawn.Add(text);

    public static bool Button(Rect position, string text)
    {
        Drawn.Add(text);
        // A button is clicked by matching its text, not by the mouse falling inside position as in
        // Unity. Each queued click is taken by the first button drawn with that text.
        return clicks.Remove(text);
    }

    // host/test: the button with this text returns true once, in the next frame.
    public static void Click(string text) => clicked.Add(text);

    internal static void BeginFrame()
    {
        clicks.AddRange(clicked);
        clicked.Clear();
    }

    internal static void EndFrame() => clicks.Clear();

    internal static void Clear()
    {
        Drawn.Clear();
        clicked.Clear();
        clicks.Clear();
    }
}

public static class GUILayout
{
    /// <summary>
    /// As with Label, the text is only recorded, where Unity draws a box placed by the layout.
    /// </summary>
    public static void Box(string text) => GUI.Drawn.Add(text);
}
