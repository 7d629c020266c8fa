// A plain stand-in for the Unity engine: components, behaviours and the messages Unity sends them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Component : Object
{
    internal GameObject go;

    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public override string name { get => go.name; set => go.name = value; }
    public Collider collider => GetComponent<Collider>();
    public Renderer renderer => GetComponent<Renderer>();

    public T GetComponent<T>() where T : Component => go.GetComponent<T>();
    public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();

    internal virtual Component Dup(GameObject owner)
    {
        Component c = (Component)MemberwiseClone();
        c.go = owner;
        return c;
    }

    internal virtual void Kill()
    {
        go.components.Remove(this);
        destroyed = true;
    }
}

// A component that can be enabled and that receives Unity's messages (Awake, OnEnable, Start, Update ...).
public class Behaviour : Component
{
    static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
    bool wanted = true;
    internal bool awake, on, started;

    public bool enabled { get => wanted; set { wanted = value; Refresh(); } }

    // Awake once the object is first live, then OnEnable/OnDisable as "enabled and live" changes; held during a scene build.
    internal void Refresh()
    {
        if (PlayerLoop.building || destroyed) return;
        bool live = go.IsLive;
        if (live && !awake)
        {
            awake = true;
            Send("Awake");
        }
        if (on == (live && wanted)) return;
        on = !on;
        Send(on ? "OnEnable" : "OnDisable");
    }

    // Calls the named method, private ones included, as Unity delivers messages; an exception is logged and the caller goes on.
    internal bool Send(string message, object value = null)
    {
        Type type = GetType();
        if (!methods.TryGetValue((type, message), out MethodInfo m))
        {
            for (Type t = type; m == null && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
            methods[(type, message)] = m;
        }
        if (m == null) return false;
        try
        {
            m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }
        catch (Exception e)
        {
            Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
        }
        return true;
    }

    internal override Component Dup(GameObject owner)
    {
        Behaviour b = (Behaviour)base.Dup(owner);
        b.awake = b.on = b.started = false;
        return b;
    }

    internal override void Kill()
    {
        if (on)
        {
            on = false;
            Send("OnDisable");
        }
        if (awake) Send("OnDestroy");
        base.Kill();
        PlayerLoop.behaviours.Remove(this);
    }
}

public class MonoBehaviour : Behaviour
{

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        PlayerLoop.invokes.Add(new PlayerLoop.Call { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    public Type m_Type0;

    public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
}

public enum SendMessageOptions
{
    RequireReceiver,
    DontRequireReceiver
}
