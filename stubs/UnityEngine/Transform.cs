// A plain stand-in for the Unity engine: position, rotation and scale in a hierarchy.
// World position = parent's world position + local position; world rotation = parent's rotation * local rotation; scale is not inherited.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
    internal Transform parentTransform;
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
        get => parentTransform;
        set
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = p;
            rotation = r;
            go.Refresh();
        }
    }

    public Vector3 position
    {
        get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
        set => localPosition = parentTransform == null ? value : value - parentTransform.position;
    }

    public Quaternion rotation
    {
        get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
        set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
    }

    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
    public Transform root => parentTransform == null ? this : parentTransform.root;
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
