// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, Coroutine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Object model shaped like UnityEngine's: objects register with Engine, components hang off
/// GameObjects, and lifecycle calls go through Engine.
/// </summary>
public class Object
{
    static int nextId;
    internal int id = ++nextId;
    internal bool destroyed;
    string objectName = "";

    public virtual string name { get { return objectName; } set { objectName = value; } }

    // A destroyed object compares equal to null, as in Unity.
    static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

    public static bool operator ==(Object a, Object b)
    {
        bool an = IsNull(a), bn = IsNull(b);
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public static implicit operator bool(Object o) { return !IsNull(o); }
    /// <summary>
    /// Compares references only, so a destroyed object is not Equals(null), unlike Unity, where
    /// Equals follows the same null rule as ==.
    /// </summary>
    public override bool Equals(object other) { return ReferenceEquals(this, other); }
    public override int GetHashCode() { return id; }

    internal Object CloneRaw()
    {
        var o = (Object)MemberwiseClone();
        o.id = ++nextId;
        o.destroyed = false;
        return o;
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation); }

    public static void Destroy(Object obj) { Engine.DestroyLater(obj); }
    public static void DestroyImmediate(Object obj) { Engine.Kill(obj); }

    public static void DontDestroyOnLoad(Object obj)
    {
        GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
        if (go != null)
        {
            // Marks the root of the hierarchy, while Unity accepts only root objects and warns for
            // a child.
            go.transform.root.gameObject.kept = true;
        }
    }

    public static T FindObjectOfType<T>() where T : Object { var l = Engine.Find(typeof(T), true); return l.Count > 0 ? (T)l[0] : null; }
    public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Find(typeof(T), false).ConvertAll(o => (T)o).ToArray(); }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool asset, kept;
    bool active = true;
    /// <summary>
    /// Any string can be assigned, while Unity throws for a tag that is not defined.
    /// </summary>
    public string tag = "Untagged";
    public int layer;
    public Transform transform { get; private set; }
    public GameObject gameObject { get { return this; } }

    public GameObject() : this("New Game Object") { }

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform();
        transform.go = this;
        this.components.Add(transform);
        Engine.objects.Add(this);
    }

    public bool activeSelf { get { return active; } }
    public bool activeInHierarchy { get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
    // A prefab built by the host, or anything under one: it never runs.
    internal bool IsAsset { get { return asset || (transform.parent != null && transform.parent.gameObject.IsAsset); } }

    public void SetActive(bool value)
    {
        if (active == value)
        {
            return;
        }
        active = value;
        Engine.Refresh(this);
    }

    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

    public Component AddComponent(Type type)
    {
        foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
        {
            // Only m_Type0 is read, while Unity also adds the types in m_Type1 and m_Type2.
            Type r = rc.m_Type0;
            if (GetComponent(r) == null)
            {
                AddComponent(r == typeof(Collider) ? typeof(BoxCollider) : r);
            }
        }
        var c = (Component)Activator.CreateInstance(type, true);
        c.go = this;
        components.Add(c);
        if (c is MonoBehaviour)
        {
            Engine.Refresh((MonoBehaviour)c);
        }
        return c;
    }

    public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }

    public T GetComponent<T>()
    {
        foreach (Component c in components)
        {
            if (c is T) return (T)(object)c;
        }
        return default(T);
    }

    public T[] GetComponents<T>() { var l = new List<T>(); Collect(l, 0, false); return l.ToArray(); }
    public T GetComponentInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(l, 1, includeInactive); return l.Count > 0 ? l[0] : default(T); }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(l, 1, includeInactive); return l.ToArray(); }
    /// <summary>
    /// Passes true, so inactive parents are searched, unlike Unity's default; the next line also
    /// ignores its includeInactive argument.
    /// </summary>
    public T GetComponentInParent<T>() { var l = new List<T>(); Collect(l, -1, true); return l.Count > 0 ? l[0] : default(T); }
    public T[] GetComponentsInParent<T>(bool includeInactive = false) { var l = new List<T>(); Collect(l, -1, true); return l.ToArray(); }

    // dir 0: this object; 1: this and children depth first (inactive children only if asked); -1: this and parents.
    void Collect<T>(List<T> list, int dir, bool inactive)
    {
        foreach (Component c in components)
        {
            if (c is T) list.Add((T)(object)c);
        }
        if (dir > 0)
        {
            foreach (Transform child in transform.children)
            {
                if (inactive || child.gameObject.activeSelf) child.gameObject.Collect(list, dir, inactive);
            }
        }
        else if (dir < 0 && transform.parent != null)
        {
            transform.parent.gameObject.Collect(list, dir, inactive);
        }
    }
}

public class Component : Object
{
    internal GameObject go;
    public GameObject gameObject { get { return go; } }
    public Transform transform { get { return go.transform; } }
    /// <summary>
    /// No getter here, unlike Unity's Component.tag.
    /// </summary>
    public string tag { set { go.tag = value; } }
    public override string name { get { return go.name; } set { go.name = value; } }

    public T GetComponent<T>() { return go.GetComponent<T>(); }
    public T[] GetComponents<T>() { return go.GetComponents<T>(); }
    public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
    public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
    public T[] GetComponentsInParent<T>(bool includeInactive = false) { return go.GetComponentsInParent<T>(includeInactive); }
}

public class Behaviour : Component
{
    bool on = true;

    public bool enabled
    {
        get { return on; }
        set
        {
            if (on == value) return;
            on = value;
            if (this is MonoBehaviour) Engine.Refresh((MonoBehaviour)this);
        }
    }
}

public class MonoBehaviour : Behaviour
{
    // awoken: Awake ran; live: OnEnable ran and OnDisable not since; started: Start ran.
    internal bool awoken, live, started;

    public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
    public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
    public void CancelInvoke() { Engine.CancelInvoke(this, null); }
    public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var co = new Coroutine { owner = this };
        co.stack.Push(routine);
        Engine.coroutines.Add(co);
        Engine.Step(co);
        return co;
    }
}

public sealed class Coroutine
{
    internal MonoBehaviour owner;
    internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal int resumeFrame;
    internal bool done;
}
