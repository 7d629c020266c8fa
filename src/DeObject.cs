/*
 * Gives pooled scene objects GameObject access and position edits along one axis at a time, all
 * through the wrapped transform. Once a subclass's Dispose clears transform, any call here throws
 * NullReferenceException.
 */
using UnityEngine;
using System;

/// <summary>
/// Base of the pooled scene objects: wraps the Transform taken from a pool. A subclass's Dispose
/// gives the object back and may clear transform, which then stays null.
/// </summary>
public abstract class DeObject : IDisposable
{
    public Transform transform;

    public DeObject(Transform trans)
    {
        transform = trans;
    }

    /// <summary>
    /// Reads this object's own active flag, not whether its parents are active.
    /// </summary>
    public bool active
    {
        get { return transform.gameObject.active; }
    }

    /// <summary>
    /// With the default recursively = true, the whole subtree changes; with false, only this object
    /// changes.
    /// </summary>
    public virtual void SetActiveRecursively(bool value, bool recursively = true)
    {
        if (recursively)
        {
            transform.gameObject.SetActiveRecursively(value);
        }
        else
        {
            transform.gameObject.active = value;
        }
    }

    public T GetComponent<T>() where T : Component
    {
        return transform.GetComponent<T>();
    }

    public T AddComponent<T>() where T : Component
    {
        return transform.gameObject.AddComponent<T>();
    }

    /// <summary>
    /// With local true the value is relative to the parent; otherwise it is in world space.
    /// </summary>
    public float GetX(bool local)
    {
        return local ? transform.localPosition.x : transform.position.x;
    }

    public float GetZ(bool local)
    {
        return local ? transform.localPosition.z : transform.position.z;
    }

    public void SetX(float x, bool local)
    {
        // Vector3 is a struct, so the copy is changed and then written back; setting pos.x on the
        // property itself would not compile.
        Vector3 pos = local ? transform.localPosition : transform.position;
        pos.x = x;
        if (local)
            transform.localPosition = pos;
        else
            transform.position = pos;
    }

    public void SetY(float y, bool local)
    {
        Vector3 pos = local ? transform.localPosition : transform.position;
        pos.y = y;
        if (local)
            transform.localPosition = pos;
        else
            transform.position = pos;
    }

    public void SetZ(float z, bool local)
    {
        Vector3 pos = local ? transform.localPosition : transform.position;
        pos.z = z;
        if (local)
            transform.localPosition = pos;
        else
            transform.position = pos;
    }

    public abstract void Dispose();
}
