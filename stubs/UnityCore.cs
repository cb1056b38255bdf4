// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour), written for this project from the scripts' calls; it is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>Base of engine objects; a destroyed one compares equal to null.</summary>
public class Object
{
    internal bool destroyed;
    public virtual string name { get; set; } = "";

    static bool IsNull(Object o) => (object)o == null || o.destroyed;

    public static implicit operator bool(Object o) => !IsNull(o);

    public static bool operator ==(Object a, Object b)
    {
        bool an = IsNull(a), bn = IsNull(b);
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object o) => o is Object ? this == (Object)o : o == null && IsNull(this);
    public override int GetHashCode() => base.GetHashCode();

    /// <summary>Takes effect at the end of the frame.</summary>
    public static void Destroy(Object obj)
    {
        if ((object)obj != null) Engine.destroyQueue.Add(obj);
    }

    public static void DontDestroyOnLoad(Object target)
    {
        GameObject go = target as GameObject ?? ((Component)target).gameObject;
        if (go.transform.parent != null)
            Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
        else
            go.persistent = true;
    }

    public static T FindObjectOfType<T>() where T : Object
    {
        foreach (GameObject go in Engine.objects)
            if (go.activeInHierarchy)
                foreach (Component c in go.components)
                    if (c is T) return (T)(Object)c;
        return null;
    }
}

public class ScriptableObject : Object { }

public sealed class GameObject : Object
{
    internal List<Component> components = new();
    internal bool persistent;
    bool active = true;
    /// <summary>
    /// Any string is accepted as a tag here, unlike Unity, which throws when a tag is set that is
    /// not defined in the project's tag list.
    /// </summary>
    public string tag = "Untagged";
    public Transform transform { get; private set; }

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform();
        transform.gameObject = this;
        components.Add(transform);
        Engine.objects.Add(this);
    }

    public bool activeSelf => active;

    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (value != active) Engine.ChangeActivation(this, () => active = value);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (!components.Exists(r.type.IsInstanceOfType)) AddComponent(r.type);
        Component c = (Component)Activator.CreateInstance(type, true);
        c.gameObject = this;
        components.Add(c);
        MonoBehaviour mb = c as MonoBehaviour;
        if (mb != null)
        {
            Engine.behaviours.Add(mb);
            if (activeInHierarchy) Engine.Activate(mb);
        }
        return c;
    }

    public T GetComponent<T>()
    {
        foreach (Component c in components)
            if (c is T) return (T)(object)c;
        return default(T);
    }

    public T[] GetComponents<T>()
    {
        return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
    }

    public T GetComponentInChildren<T>()
    {
        T[] all = GetComponentsInChildren<T>();
        return all.Length > 0 ? all[0] : default(T);
    }

    /// <summary>This object and its children, depth first; inactive objects are left out.</summary>
    public T[] GetComponentsInChildren<T>()
    {
        List<T> list = new();
        Collect(this, list);
        return list.ToArray();
    }

    static void Collect<T>(GameObject go, List<T> list)
    {
        if (!go.activeInHierarchy) return;
        foreach (Component c in go.components)
            if (c is T) list.Add((T)(object)c);
        foreach (Transform child in go.transform.children)
            Collect(child.gameObject, list);
    }

    public void SendMessage(string methodName, object value = null)
    {
        bool received = false;
        foreach (Component c in components.ToArray())
            if (c is MonoBehaviour)
                received |= Engine.Call((MonoBehaviour)c, methodName, value, true);
        if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }

    public static GameObject Find(string name)
    {
        foreach (GameObject go in Engine.objects)
            if (go.activeInHierarchy && go.name == name) return go;
        return null;
    }

    public static GameObject FindGameObjectWithTag(string tag)
    {
        GameObject[] all = FindGameObjectsWithTag(tag);
        return all.Length > 0 ? all[0] : null;
    }

    /// <summary>
    /// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) =>
        Engine.objects.FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag { get => gameObject.tag; set => gameObject.tag = value; }
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
}

public class Behaviour : Component
{
    bool isEnabled = true;

    /// <summary>Disabled behaviours get no Update or OnGUI; the change sends OnEnable/OnDisable.</summary>
    public bool enabled
    {
        get { return isEnabled; }
        set
        {
            if (isEnabled == value) return;
            isEnabled = value;
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null && mb.awoken && !destroyed && gameObject.activeInHierarchy)
                Engine.Call(mb, value ? "OnEnable" : "OnDisable");
        }
    }
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    /// <summary>Runs the first step now; the rest is stepped once per frame after Update.</summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine c = new() { routine = routine, owner = this };
        Engine.Step(c);
        if (!c.done) Engine.coroutines.Add(c);
        return c;
    }
}

public sealed class Coroutine
{
    internal IEnumerator routine;
    internal MonoBehaviour owner;
    internal object waitFor;
    internal int frame;
    internal bool done;
}

/// <summary>Position and rotation relative to the parent; no scale.</summary>
public class Transform : Component
{
    internal List<Transform> children = new();
    Transform parentTransform;

    internal Transform() { }

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;

    public Vector3 position
    {
        get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
        set
        {
            localPosition = parentTransform == null ? value
                : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }
    }

    public Quaternion rotation
    {
        get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
        set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
    }

    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 forward => rotation * Vector3.forward;

    /// <summary>Moves along the object's own axes.</summary>
    public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

    /// <summary>Turns about the object's own axes (Z, then X, then Y).</summary>
    public void Rotate(float x, float y, float z) => localRotation *= Quaternion.Euler(x, y, z);

    /// <summary>Setting it keeps the world position and rotation.</summary>
    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            if (ReferenceEquals(value, parentTransform)) return;
            Vector3 p = position;
            Quaternion r = rotation;
            Engine.ChangeActivation(gameObject, () =>
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            });
            position = p;
            rotation = r;
        }
    }

    /// <summary>A direct child by name, or a "a/b" path.</summary>
    public Transform Find(string n)
    {
        Transform t = this;
        foreach (string part in n.Split('/'))
        {
            t = t.children.Find(c => c.gameObject.name == part);
            if (t == null) return null;
        }
        return t;
    }
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

[AttributeUsage(AttributeTargets.Field)]
public sealed class HideInInspector : Attribute { }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    internal Type type;
    /// <summary>
    /// Takes one required type only, unlike Unity's attribute, which also has constructors for two
    /// and three types.
    /// </summary>
    public RequireComponent(Type requiredComponent) { type = requiredComponent; }
}
