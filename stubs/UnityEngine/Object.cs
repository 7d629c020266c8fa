// A plain stand-in for the Unity engine: the base of every engine object.
using System;
using System.Linq;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }

    // A destroyed object counts as null.
    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => o != null;

    // Copies a GameObject with its children and components; outside a scene build the copy wakes at once.
    public static Object Instantiate(Object original)
    {
        GameObject g = ((GameObject)original).Dup(null);
        g.name += "(Clone)";
        g.Refresh();
        return g;
    }

    // At the end of the frame.
    public static void Destroy(Object obj) => PlayerLoop.doomed.Add(obj);

    public static void DestroyImmediate(Object obj)
    {
        if (!obj) return;
        if (obj is GameObject g) g.Kill();
        else ((Component)obj).Kill();
    }

    // Components of live objects only, as Unity leaves out inactive objects and prefabs.
    public static Object[] FindObjectsOfType(Type type) => GameObject.AllLive().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
    public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

    public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).keep = true;
}
