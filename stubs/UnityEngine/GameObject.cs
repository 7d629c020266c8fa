// A plain stand-in for the Unity engine: a scene object holding a Transform and other components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal List<Component> components = new List<Component>();
    internal bool keep, prefab;
    bool own = true;

    public string tag = "Untagged";
    public Transform transform { get; private set; }

    public GameObject(string name = "New Game Object")
    {
        this.name = name;
        components.Add(transform = new Transform { go = this });
        PlayerLoop.objects.Add(this);
    }

    // Its own flag; the object is live only when its parents are active too.
    public bool active { get => own; set { own = value; Refresh(); } }

    internal bool IsLive => !destroyed && !prefab && own && (transform.parent == null || transform.parent.gameObject.IsLive);

    // Every scene object that is live, in creation order.
    internal static IEnumerable<GameObject> AllLive() => PlayerLoop.objects.Where(g => g.IsLive).ToArray();

    public void SetActiveRecursively(bool state)
    {
        foreach (GameObject g in Tree(true)) g.own = state;
        Refresh();
    }

    public Animation animation => GetComponent<Animation>();

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

    // Inactive objects and their children are left out, as in Unity.
    public T[] GetComponentsInChildren<T>() where T : Component => Tree(false).SelectMany(g => g.components.OfType<T>()).ToArray();

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
        Component c = (Component)Activator.CreateInstance(type, true);
        c.go = this;
        components.Add(c);
        if (c is Behaviour b)
        {
            PlayerLoop.behaviours.Add(b);
            b.Refresh();
        }
        return c;
    }

    public void SendMessage(string methodName, object value = null)
    {
        if (Deliver(methodName, value) == 0) Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }

    public void SendMessageUpwards(string methodName, SendMessageOptions options)
    {
        int n = 0;
        for (Transform t = transform; t != null; t = t.parent) n += t.gameObject.Deliver(methodName, null);
        if (n == 0 && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }

    int Deliver(string methodName, object value) => components.OfType<MonoBehaviour>().ToArray().Count(b => b.Send(methodName, value));

    // By name breadth-first from the roots, or along a path "/A/B/C"; live objects only.
    public static GameObject Find(string name)
    {
        GameObject[] roots = PlayerLoop.objects.Where(g => g.transform.parent == null && g.IsLive).ToArray();
        if (name.Contains('/'))
        {
            string[] path = name.TrimStart('/').Split('/', 2);
            foreach (GameObject r in roots.Where(g => g.name == path[0]))
            {
                Transform t = path.Length == 1 ? r.transform : r.transform.Find(path[1]);
                if (t != null && t.gameObject.IsLive) return t.gameObject;
            }
            return null;
        }
        Queue<Transform> queue = new Queue<Transform>(roots.Select(g => g.transform));
        while (queue.Count > 0)
        {
            Transform t = queue.Dequeue();
            if (t.name == name) return t.gameObject;
            foreach (Transform c in t.children) if (c.gameObject.own) queue.Enqueue(c);
        }
        return null;
    }

    public static GameObject FindGameObjectWithTag(string tag) => AllLive().FirstOrDefault(g => g.tag == tag);

    // This object and its children, depth-first; without all, inactive ones and their children are left out.
    internal IEnumerable<GameObject> Tree(bool all)
    {
        if (!all && !own) yield break;
        yield return this;
        foreach (Transform t in transform.children.ToArray())
            foreach (GameObject g in t.gameObject.Tree(all)) yield return g;
    }

    // Wakes, enables or disables the behaviours below after a change of activity or parent.
    internal void Refresh()
    {
        foreach (Behaviour b in Tree(true).SelectMany(g => g.components.OfType<Behaviour>()).ToArray()) b.Refresh();
    }

    internal GameObject Dup(Transform parent)
    {
        GameObject g = (GameObject)MemberwiseClone();
        g.keep = g.prefab = false;
        g.components = components.Select(c => c.Dup(g)).ToList();
        g.transform = (Transform)g.components[0];
        g.transform.parentTransform = parent;
        PlayerLoop.objects.Add(g);
        PlayerLoop.behaviours.AddRange(g.components.OfType<Behaviour>());
        g.transform.children = transform.children.Select(t => t.gameObject.Dup(g.transform).transform).ToList();
        return g;
    }

    // OnDisable and OnDestroy to its behaviours, then its children go too.
    internal void Kill()
    {
        foreach (Behaviour b in components.OfType<Behaviour>().ToArray()) b.Kill();
        foreach (Transform t in transform.children.ToArray()) t.gameObject.Kill();
        transform.parent?.children.Remove(transform);
        foreach (Component c in components) c.destroyed = true;
        destroyed = true;
        PlayerLoop.objects.Remove(this);
    }
}
