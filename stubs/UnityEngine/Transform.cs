// A plain stand-in for the Unity engine: position, rotation and scale in a hierarchy.
// World position = parent's world position + local position; world rotation = parent's rotation * local rotation; scale is not inherited.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
    internal Transform parent0;
    internal List<Transform> children = new List<Transform>();

    internal Transform()
    {
    }

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    // Setting the parent keeps the world position and rotation.
    public Transform parent
    {
        get => parent0;
        set
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parent0?.children.Remove(this);
            parent0 = value;
            value?.children.Add(this);
            position = p;
            rotation = r;
            go.Refresh();
        }
    }

    public Vector3 position
    {
        get => parent0 == null ? localPosition : parent0.position + localPosition;
        set => localPosition = parent0 == null ? value : value - parent0.position;
    }

    public Quaternion rotation
    {
        get => parent0 == null ? localRotation : parent0.rotation * localRotation;
        set => localRotation = parent0 == null ? value : Quaternion.Inverse(parent0.rotation) * value;
    }

    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
    public Transform root => parent0 == null ? this : parent0.root;
    public int childCount => children.Count;

    // A child by name, or a descendant along a path "A/B".
    public Transform Find(string name)
    {
        Transform t = this;
        foreach (string part in name.Split('/'))
            if ((t = t.children.Find(c => c.name == part)) == null) return null;
        return t;
    }

    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

    // Turns about an axis in local space by an angle in radians.
    public void RotateAroundLocal(Vector3 axis, float angle)
    {
        Vector3 v = axis * (float)Math.Sin(angle / 2) / axis.magnitude;
        localRotation *= new Quaternion(v.x, v.y, v.z, (float)Math.Cos(angle / 2));
    }
}
