// Stand-in for the Unity engine (UnityEngine), not the engine itself: objects, game objects,
// components and the transform hierarchy, written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

public class Object
{
    string objectName;
    internal int state; // 0 alive, 1 being destroyed, 2 destroyed (== null from then on)

    public virtual string name
    {
        get { return objectName; }
        set { objectName = value; }
    }

    internal static bool IsNull(Object o) => o is null || o.state == 2;

    public static bool operator ==(Object a, Object b)
    {
        bool an = IsNull(a), bn = IsNull(b);
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !IsNull(o);
    /// <summary>
    /// Plain reference equality here. Unity's Equals goes through the same check as ==, so there a
    /// destroyed object equals null, while here it equals only itself.
    /// </summary>
    public override bool Equals(object other) => ReferenceEquals(this, other);
    public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
    /// <summary>
    /// Gives the bare name. Unity's ToString adds the type in parentheses, as in "Cube
    /// (UnityEngine.GameObject)".
    /// </summary>
    public override string ToString() => name;

    public static void Destroy(Object obj) => Engine.Destroy(obj, false);

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, true, position, rotation);
    public static Object Instantiate(Object original) => Clone(original, false, Vector3.zero, Quaternion.identity);

    // The engine's own bookkeeping lives on these types; their fields are not copied as script state.
    static readonly HashSet<Type> engineTypes = new HashSet<Type>
    {
        typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject)
    };

    // Copies the whole hierarchy as a new root; references into it point at the copies.
    static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
    {
        if (IsNull(original))
            throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject src = original as GameObject ?? (original as Component)?.gameObject;
        if (src is null)
        {
            Object o = (Object)original.MemberwiseClone();
            o.name = original.name + "(Clone)";
            return o;
        }
        var map = new Dictionary<Object, Object>();
        GameObject copy = CopyTree(src, null, map);
        copy.name = src.name + "(Clone)";
        foreach (var pair in map)
            if (pair.Key is Component)
                CopyFields(pair.Key, pair.Value, map);
        copy.transform.localPosition = place ? position : src.transform.position;
        copy.transform.localRotation = place ? rotation : src.transform.rotation;
        Engine.Refresh(copy);
        Object result;
        return map.TryGetValue(original, out result) ? result : copy;
    }

    static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
    {
        var g = new GameObject(s.name, parent is null);
        g.tag = s.tag;
        g.layer = s.layer;
        g.activeField = s.activeField;
        Transform st = s.transform, gt = g.transform;
        gt.localPosition = st.localPosition;
        gt.localRotation = st.localRotation;
        gt.localScale = st.localScale;
        if (parent is object)
        {
            gt.parentField = parent;
            parent.children.Add(gt);
        }
        map[s] = g;
        map[st] = gt;
        foreach (var c in s.components.ToArray())
        {
            if (c is Transform || c.state != 0)
                continue;
            var n = (Component)Activator.CreateInstance(c.GetType(), true);
            n.go = g;
            g.components.Add(n);
            map[c] = n;
            if (c is Behaviour b)
                ((Behaviour)n).enabledField = b.enabledField;
        }
        foreach (var child in st.children.ToArray())
            CopyTree(child.go, gt, map);
        return g;
    }

    /// <summary>
    /// Copies every instance field of the script's own classes, private and unserialized ones
    /// included. Unity's Instantiate copies only serialized fields and leaves the rest at what the
    /// new instance's initializers give, so here a copy can share an object, such as a dictionary,
    /// that Unity would not carry over.
    /// </summary>
    static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
    {
        for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            if (!engineTypes.Contains(t))
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, MapValue(f.GetValue(from), map));
    }

    static object MapValue(object v, Dictionary<Object, Object> map)
    {
        if (v is Object o)
            return map.TryGetValue(o, out var m) ? m : o;
        if (v is Array a)
        {
            var r = (Array)a.Clone();
            if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                for (int i = 0; i < r.Length; i++)
                    r.SetValue(MapValue(r.GetValue(i), map), i);
            return r;
        }
        if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
        {
            var src = (IList)v;
            var list = (IList)Activator.CreateInstance(v.GetType(), src.Count);
            foreach (var e in src)
                list.Add(e is Object ? MapValue(e, map) : e);
            return list;
        }
        return v;
    }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool activeField = true;
    internal bool isTemplate; // made by a resource builder: outside every scene, never awoken
    public string tag = "Untagged";
    public int layer;

    public Transform transform { get; private set; }

    public GameObject(string name) : this(name, true)
    {
    }

    internal GameObject(string name, bool root)
    {
        this.name = name;
        isTemplate = Engine.mode == 2;
        transform = new Transform { go = this };
        components.Add(transform);
        if (root)
            Engine.RootList(this).Add(this);
    }

    public bool activeSelf => activeField;

    public bool activeInHierarchy
    {
        get
        {
            for (var t = transform; t is object; t = t.parentField)
                if (!t.go.activeField || t.go.state != 0)
                    return false;
            return !isTemplate;
        }
    }

    public void SetActive(bool value)
    {
        if (activeField == value || state != 0)
            return;
        activeField = value;
        Engine.Refresh(this);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        var c = (Component)Activator.CreateInstance(type, true);
        c.go = this;
        components.Add(c);
        if (c is MonoBehaviour mb)
            Engine.RefreshScript(mb);
        return c;
    }

    public T GetComponent<T>()
    {
        foreach (var c in components)
            if (c is T found)
                return found;
        return default(T);
    }

    // host/test: calls the named method (any access) on every script of this object, with value
    // when it takes one parameter; how a test delivers OnCollisionEnter / OnTriggerEnter.
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var c in components.ToArray())
            if (c is MonoBehaviour mb && mb.state == 0)
                Engine.Send(mb, methodName, value);
    }
}

public class Component : Object
{
    internal GameObject go;

    public GameObject gameObject => go;
    public Transform transform => go?.transform;
    public T GetComponent<T>() => go is null ? default(T) : go.GetComponent<T>();

    public string tag
    {
        get { return go.tag; }
        set { go.tag = value; }
    }

    public override string name
    {
        get { return go is null ? base.name : go.name; }
        set
        {
            if (go is null)
                base.name = value;
            else
                go.name = value;
        }
    }
}

public class Behaviour : Component
{
    internal bool enabledField = true;

    public bool enabled
    {
        get { return enabledField; }
        set
        {
            if (enabledField == value)
                return;
            enabledField = value;
            if (this is MonoBehaviour mb)
                Engine.RefreshScript(mb);
        }
    }
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, live, started; // live: OnEnable called and no OnDisable since

    public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    public void StopAllCoroutines() => Engine.StopCoroutines(this);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate, true);
    public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);
}

public class Transform : Component
{
    internal Transform parentField;
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    // Setting keeps the local values; null makes it a scene root.
    public Transform parent
    {
        get { return parentField; }
        set { SetParent(value); }
    }

    /// <summary>
    /// Keeps the local position, rotation and scale. Unity's parent setter and SetParent(p) keep
    /// the world values instead and recompute the local ones.
    /// </summary>
    public void SetParent(Transform p)
    {
        if (ReferenceEquals(p, parentField) || go.state != 0 || (p is object && p.state != 0))
            return;
        for (var t = p; t is object; t = t.parentField)
            if (ReferenceEquals(t, this))
                return;
        if (parentField is null)
            Engine.RootList(go).Remove(go);
        else
            parentField.children.Remove(this);
        parentField = p;
        if (p is null)
            Engine.RootList(go).Add(go);
        else
            p.children.Add(this);
        Engine.Refresh(go);
    }

    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    // A child by name; "a/b" walks down.
    public Transform Find(string name)
    {
        Transform t = this;
        foreach (var part in name.Split('/'))
            if ((t = t.children.Find(c => c.go.name == part)) is null)
                return null;
        return t;
    }

    Vector3 ToWorld(Vector3 p)
    {
        Vector3 s = localScale;
        p = localRotation * new Vector3(s.x * p.x, s.y * p.y, s.z * p.z) + localPosition;
        return parentField is null ? p : parentField.ToWorld(p);
    }

    Vector3 ToLocal(Vector3 p)
    {
        if (parentField is object)
            p = parentField.ToLocal(p);
        p = Quaternion.Inverse(localRotation) * (p - localPosition);
        Vector3 s = localScale;
        return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
    }

    public Vector3 position
    {
        get { return parentField is null ? localPosition : parentField.ToWorld(localPosition); }
        set { localPosition = parentField is null ? value : parentField.ToLocal(value); }
    }

    public Quaternion rotation
    {
        get { return parentField is null ? localRotation : parentField.rotation * localRotation; }
    }

    public Vector3 up => rotation * Vector3.up;
    public Vector3 forward => rotation * Vector3.forward;

    // Local space: localRotation = localRotation * Euler(eulers).
    public void Rotate(Vector3 eulers) => localRotation = Quaternion.Normalize(localRotation * Quaternion.Euler(eulers));
    public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
}
