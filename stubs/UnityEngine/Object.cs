// Stand-in for Unity's Object, GameObject, Component, Transform and MonoBehaviour: the members
// that the scripts call, with no rendering or physics. Engine runs their frames.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
    public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !Gone(o);
    public override bool Equals(object o) => this == o as Object;
    public override int GetHashCode() => base.GetHashCode();

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject clone = original.Clone(null);
        clone.name = original.name + "(Clone)";
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        Engine.Awake(clone.Tree().SelectMany(g => g.components));
        return clone;
    }

    public static void Destroy(Object obj) => Engine.doomed.Add(obj);
    public static void DestroyImmediate(Object obj) => Engine.Kill(obj);
    /// <summary>
    /// A component passed here throws an invalid cast, whereas Unity keeps that component's
    /// GameObject.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

    public static T FindObjectOfType<T>() where T : Component =>
        Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform { get; }
    internal bool active = true, kept;
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => active = value;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T GetComponentInChildren<T>() => Tree().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    /// <summary>
    /// This matches the whole name only, whereas Unity reads a name containing '/' as a path
    /// through the hierarchy.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component component in components.ToList())
            Engine.Call(component, methodName, value);
    }

    internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

    internal GameObject Clone(Transform parent)
    {
        GameObject clone = new GameObject(name) { tag = tag, active = active };
        clone.transform.parent = parent;
        clone.transform.localPosition = transform.localPosition;
        clone.transform.rotation = transform.rotation;
        foreach (Component component in components)
            clone.components.Add(component.CopyTo(clone));
        foreach (Transform child in transform.children)
            child.gameObject.Clone(clone.transform);
        return clone;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal virtual Component CopyTo(GameObject owner)
    {
        // The copy is shallow: fields that reference objects inside the copied hierarchy still
        // point at the originals, whereas Unity's Instantiate points them at the clones.
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class Transform : Component
{
    internal Vector3 localPosition;
    internal readonly List<Transform> children = new List<Transform>();
    Transform parentTransform;
    public Quaternion rotation = Quaternion.identity;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    // As in Unity, a new parent keeps the world position.
    public Transform parent
    {
        get => parentTransform;
        set
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = world;
        }
    }

    public Transform GetChild(int index) => children[index];
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));
    public static void print(object message) => Debug.Log(message);

    internal override Component CopyTo(GameObject owner)
    {
        MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
        copy.awoken = copy.started = false;
        return copy;
    }
}
