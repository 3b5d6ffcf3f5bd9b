// Stand-in for the Unity engine (UnityEngine): Host (the calls a program makes to play the engine) and the engine loop behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public static class Host
{
    static string prefsFile;

    // Exceptions thrown by engine-called messages (Awake, Update, triggers, invokes, coroutines):
    // kept here and printed to stderr in one line; the frame goes on, as in Unity.
    public static readonly List<Exception> Errors = new List<Exception>();
    // What Gizmos drew since the last DrawGizmos().
    public static readonly List<string> Drawn = new List<string>();

    // Setting it loads the prefs from it; PlayerPrefs.Save writes there.
    public static string PrefsFile
    {
        get { return prefsFile; }
        set { prefsFile = value; PlayerPrefs.Load(); }
    }

    public static void Reset()
    {
        foreach (GameObject go in Engine.objects)
        {
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
        }
        Engine.objects.Clear();
        Engine.behaviours.Clear();
        Engine.invokes.Clear();
        Engine.coroutines.Clear();
        Engine.doomed.Clear();
        Engine.levels.Clear();
        Engine.pendingLevel = -1;
        Triggers.Clear();
        Input.Clear();
        Time.deltaTime = Time.unscaledDeltaTime = Time.time = Time.timeSinceLevelLoad = Time.realtimeSinceStartup = 0f;
        Time.frameCount = 0;
        Time.timeScale = 1f;
        Application.loadedLevel = 0;
        Application.loadedLevelName = "";
        Application.isEditor = false;
        RenderSettings.skybox = null;
        Random.InitState(0);
        Errors.Clear();
        Drawn.Clear();
        PlayerPrefs.Load();
    }

    public static void RegisterLevel(int index, string name, Action build) { Engine.levels[index] = new KeyValuePair<string, Action>(name, build); }

    // At once (Application.LoadLevel waits for the next frame).
    public static void LoadLevel(int index) { Engine.Load(index); }

    public static void Frame(float dt = 0.02f) { Engine.Frame(dt); }

    public static void Run(float seconds, float dt = 0.02f)
    {
        int n = Mathf.CeilToInt(seconds / dt - 0.001f);
        for (int i = 0; i < n; i++) Engine.Frame(dt);
    }

    // An asset: it and everything under it never run and are not found; Instantiate's copies are scene objects.
    public static GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        go.asset = true;
        return go;
    }

    public static void Press(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }
    public static void Release(KeyCode key) { Input.held.Remove(key); Input.up.Add(key); }

    public static void Mouse(int button, bool down)
    {
        if (down && !Input.mouseHeld[button]) Input.mouseDown[button] = true;
        Input.mouseHeld[button] = down;
    }

    // Unity's application messages, to every enabled behaviour on active objects.
    public static void ApplicationPause(bool paused) { Engine.Broadcast("OnApplicationPause", true, paused); }
    public static void ApplicationFocus(bool focused) { Engine.Broadcast("OnApplicationFocus", true, focused); }

    // OnDrawGizmos to every behaviour on active objects, enabled or not.
    public static void DrawGizmos()
    {
        Drawn.Clear();
        Engine.Broadcast("OnDrawGizmos", false);
    }
}

static class Engine
{
    internal static readonly List<GameObject> objects = new List<GameObject>();
    // Behaviours that have run Awake, in that order.
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static readonly List<Invocation> invokes = new List<Invocation>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<Object> doomed = new List<Object>();
    internal static readonly Dictionary<int, KeyValuePair<string, Action>> levels = new Dictionary<int, KeyValuePair<string, Action>>();
    internal static int pendingLevel = -1;
    static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

    internal class Invocation
    {
        public MonoBehaviour owner;
        public string method;
        public float at, repeat;
        public bool dead;
    }

    internal static void Frame(float dt)
    {
        if (pendingLevel >= 0) Load(pendingLevel);
        Time.unscaledDeltaTime = dt;
        Time.deltaTime = dt * Time.timeScale;
        Time.time += Time.deltaTime;
        Time.timeSinceLevelLoad += Time.deltaTime;
        // Advanced by the simulated dt, unlike Unity, where it follows the wall clock, so a run of
        // frames here takes no real time.
        Time.realtimeSinceStartup += dt;
        Time.frameCount++;
        Starts();
        // Runs exactly once a frame here, with the frame's dt; Unity runs FixedUpdate at the fixed
        // timestep, zero or more times a frame, and Time.deltaTime reads fixedDeltaTime inside it.
        Each("FixedUpdate");
        Triggers.Step();
        Starts();
        Each("Update");
        RunInvokes();
        RunCoroutines();
        Each("LateUpdate");
        foreach (var d in doomed.ToArray())
        {
            doomed.Remove(d);
            Kill(d);
        }
        behaviours.RemoveAll(b => b.destroyed);
        Input.EndFrame();
    }

    internal static void Load(int index)
    {
        pendingLevel = -1;
        foreach (GameObject go in objects.ToArray())
        {
            if (!go.destroyed && go.transform.parent == null && !go.kept && !go.asset) Kill(go);
        }
        Application.loadedLevel = index;
        Application.loadedLevelName = levels[index].Key;
        Time.timeSinceLevelLoad = 0f;
        levels[index].Value();
    }

    static bool Runs(MonoBehaviour b) { return !b.destroyed && b.live; }

    // Start, once, for every running behaviour that has not had it (also those made by a Start).
    static void Starts()
    {
        bool again = true;
        while (again)
        {
            again = false;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    again = true;
                    Send(b, "Start");
                }
            }
        }
    }

    static void Each(string message)
    {
        foreach (MonoBehaviour b in behaviours.ToArray())
        {
            if (Runs(b) && b.started) Send(b, message);
        }
    }

    internal static void Broadcast(string message, bool enabledOnly, params object[] args)
    {
        foreach (MonoBehaviour b in behaviours.ToArray())
        {
            if (!b.destroyed && (enabledOnly ? b.live : b.gameObject.activeInHierarchy)) Send(b, message, args);
        }
    }

    // Awake when the object is first active in the level; OnEnable/OnDisable as enabled-and-active changes.
    internal static void Refresh(MonoBehaviour b)
    {
        if (b.destroyed || b.gameObject.IsAsset) return;
        if (!b.awoken && b.gameObject.activeInHierarchy)
        {
            b.awoken = true;
            behaviours.Add(b);
            Send(b, "Awake");
        }
        bool on = b.awoken && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        if (on && !b.live)
        {
            b.live = true;
            Send(b, "OnEnable");
        }
        else if (!on && b.live)
        {
            b.live = false;
            Send(b, "OnDisable");
        }
    }

    internal static void Refresh(GameObject go)
    {
        if (go.IsAsset) return;
        foreach (Component c in go.components.ToArray())
        {
            if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
        }
        foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
    }

    static MethodInfo Method(Type type, string name)
    {
        MethodInfo m;
        if (methods.TryGetValue((type, name), out m)) return m;
        for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
            }
        }
        methods[(type, name)] = m;
        return m;
    }

    // Calls the named method (private or public) with or without its parameter; a returned
    // IEnumerator runs as a coroutine.
    internal static void Send(MonoBehaviour b, string name, params object[] args)
    {
        MethodInfo m = Method(b.GetType(), name);
        if (m == null) return;
        ParameterInfo[] ps = m.GetParameters();
        var a = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            Type t = ps[i].ParameterType;
            a[i] = i < args.Length ? args[i] : (t.IsValueType ? Activator.CreateInstance(t) : null);
        }
        try
        {
            var r = m.Invoke(b, a) as IEnumerator;
            if (r != null) b.StartCoroutine(r);
        }
        catch (Exception e)
        {
            Report(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e, b.GetType().Name + "." + name);
        }
    }

    internal static void SendAll(GameObject go, string name, object arg)
    {
        foreach (Component c in go.components.ToArray())
        {
            var b = c as MonoBehaviour;
            if (b != null && b.awoken && !b.destroyed) Send(b, name, arg);
        }
    }

    static void Report(Exception e, string where)
    {
        Host.Errors.Add(e);
        string trace = (e.StackTrace ?? "").Trim();
        int nl = trace.IndexOf('\n');
        // Only the first line of the stack trace is printed, where Unity's console keeps the whole
        // trace.
        Console.Error.WriteLine("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message + " " + (nl < 0 ? trace : trace.Substring(0, nl)).Trim());
    }

    internal static void AddInvoke(MonoBehaviour b, string method, float time, float repeat)
    {
        invokes.Add(new Invocation { owner = b, method = method, at = Time.time + time, repeat = repeat });
    }

    internal static void CancelInvoke(MonoBehaviour b, string method)
    {
        foreach (var i in invokes)
        {
            if (i.owner == b && (method == null || i.method == method)) i.dead = true;
        }
    }

    // Scaled time; at most once a frame each; they go on while the behaviour is disabled.
    static void RunInvokes()
    {
        foreach (var i in invokes.ToArray())
        {
            if (i.dead || i.owner.destroyed)
            {
                i.dead = true;
                continue;
            }
            if (Time.time < i.at) continue;
            if (i.repeat > 0f) i.at += i.repeat;
            else i.dead = true;
            Send(i.owner, i.method);
        }
        invokes.RemoveAll(i => i.dead);
    }

    static void RunCoroutines()
    {
        foreach (Coroutine co in coroutines.ToArray())
        {
            if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
            {
                co.done = true;
                continue;
            }
            if (Time.frameCount < co.resumeFrame) continue;
            Step(co);
        }
        coroutines.RemoveAll(c => c.done);
    }

    // Runs the coroutine to its next yield; a yielded IEnumerator runs nested.
    internal static void Step(Coroutine co)
    {
        while (!co.done)
        {
            IEnumerator top = co.stack.Peek();
            bool more;
            try
            {
                more = top.MoveNext();
            }
            catch (Exception e)
            {
                Report(e, co.owner.GetType().Name + " coroutine");
                co.done = true;
                return;
            }
            if (!more)
            {
                co.stack.Pop();
                co.done = co.stack.Count == 0;
                continue;
            }
            object cur = top.Current;
            if (cur is IEnumerator)
            {
                co.stack.Push((IEnumerator)cur);
                continue;
            }
            // Any yielded value that is not an IEnumerator resumes the coroutine on the next
            // frame, whatever it is; in Unity, WaitForFixedUpdate and WaitForEndOfFrame resume at
            // other points of the frame, and WaitForSeconds only after its time.
            co.resumeFrame = Time.frameCount + 1;
            return;
        }
    }

    internal static void DestroyLater(Object obj)
    {
        if (obj != null) doomed.Add(obj);
    }

    // Destroys now: a GameObject with its children and components, a Component alone.
    internal static void Kill(Object obj)
    {
        if (obj == null) return;
        var go = obj as GameObject;
        if (go != null)
        {
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
            foreach (Component c in go.components.ToArray()) KillComponent(c);
            go.destroyed = true;
            go.transform.Detach();
            objects.Remove(go);
        }
        else if (obj is Transform)
        {
            Debug.LogError("Destroying the transform component is not permitted");
        }
        else if (obj is Component)
        {
            KillComponent((Component)obj);
            ((Component)obj).gameObject.components.Remove((Component)obj);
        }
        else
        {
            obj.destroyed = true;
        }
    }

    static void KillComponent(Component c)
    {
        var b = c as MonoBehaviour;
        if (b != null && b.live)
        {
            b.live = false;
            Send(b, "OnDisable");
        }
        if (b != null && b.awoken) Send(b, "OnDestroy");
        c.destroyed = true;
    }

    internal static List<Object> Find(Type type, bool first)
    {
        var found = new List<Object>();
        foreach (GameObject go in objects)
        {
            if (go.destroyed || !go.activeInHierarchy || go.IsAsset) continue;
            if (type.IsInstanceOfType(go)) found.Add(go);
            foreach (Component c in go.components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
            }
            if (first && found.Count > 0) break;
        }
        return found;
    }
}

// Instantiate: copies the hierarchy, then points references into it at the copies.
static class Cloner
{
    static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
    static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

    internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
    {
        GameObject src = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        GameObject root = CopyTree(src, map);
        root.name = src.name + "(Clone)";
        root.asset = true; // held back from running until it is complete
        root.transform.position = position;
        root.transform.rotation = rotation;
        foreach (var kv in new List<KeyValuePair<object, object>>(map))
        {
            if (kv.Value is Component && !(kv.Value is Transform))
            {
                foreach (FieldInfo f in Fields(kv.Value.GetType())) f.SetValue(kv.Value, Fix(f.GetValue(kv.Value), map));
            }
        }
        root.asset = false;
        Engine.Refresh(root);
        return (Object)map[original];
    }

    static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
    {
        var go = new GameObject(src.name);
        go.asset = true;
        go.tag = src.tag;
        go.layer = src.layer;
        if (!src.activeSelf) go.SetActive(false);
        map[src] = go;
        Transform t = go.transform, st = src.transform;
        map[st] = t;
        t.localPosition = st.localPosition;
        t.localRotation = st.localRotation;
        t.localScale = st.localScale;
        foreach (Component c in src.components)
        {
            if (c is Transform) continue;
            var copy = (Component)c.CloneRaw();
            copy.go = go;
            var b = copy as MonoBehaviour;
            if (b != null) b.awoken = b.live = b.started = false;
            go.components.Add(copy);
            map[c] = copy;
        }
        foreach (Transform child in st.children)
        {
            GameObject cc = CopyTree(child.gameObject, map);
            cc.transform.SetParent(t, false);
        }
        go.asset = false;
        return go;
    }

    // Instance fields of the type and its bases, down to (not including) the engine's own classes.
    static List<FieldInfo> Fields(Type type)
    {
        List<FieldInfo> list;
        if (fieldCache.TryGetValue(type, out list)) return list;
        list = new List<FieldInfo>();
        for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum) list.Add(f);
            }
        }
        fieldCache[type] = list;
        return list;
    }

    // An engine object in the copied hierarchy becomes its copy; arrays, lists and the game's own
    // [Serializable] classes are copied (as Unity's serialization does) with their contents fixed.
    static object Fix(object v, Dictionary<object, object> map)
    {
        if (v == null || v is string || v.GetType().IsValueType) return v;
        object m;
        if (map.TryGetValue(v, out m)) return m;
        if (v is Object) return v;
        Type t = v.GetType();
        if (t.IsArray && t.GetArrayRank() == 1)
        {
            var a = (Array)((Array)v).Clone();
            map[v] = a;
            if (!t.GetElementType().IsValueType)
            {
                for (int i = 0; i < a.Length; i++) a.SetValue(Fix(a.GetValue(i), map), i);
            }
            return a;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            var l = (IList)Activator.CreateInstance(t);
            map[v] = l;
            foreach (object e in (IList)v) l.Add(Fix(e, map));
            return l;
        }
        if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && (t.Namespace == null || !t.Namespace.StartsWith("System")))
        {
            object c = memberwise.Invoke(v, null);
            map[v] = c;
            foreach (FieldInfo f in Fields(t)) f.SetValue(c, Fix(f.GetValue(c), map));
            return c;
        }
        return v;
    }
}
