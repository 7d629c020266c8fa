// A plain stand-in for the Unity engine: colliders, rigidbodies and ray casts, without simulation.
using System;
using System.Linq;

namespace UnityEngine;

public class Collider : Component
{
    public bool enabled = true;
    public Vector3 size = Vector3.one, center;
    // An axis-aligned box of the collider's size around the object's world position.
    public Bounds bounds => new Bounds(transform.position + center, size);
}

public class BoxCollider : Collider
{
}

public class CapsuleCollider : Collider
{
}

public class MeshCollider : Collider
{
}

public enum RigidbodyConstraints
{
    FreezePositionY = 4,
    FreezeRotationY = 32,
    FreezeRotationZ = 64,
    FreezeRotation = 112
}

public class Rigidbody : Component
{
    public Vector3 velocity, angularVelocity;
    public bool isKinematic;
    public float mass = 1, drag;
    public RigidbodyConstraints constraints;
    public Vector3 position { get => transform.position; set => transform.position = value; }
    /// <summary>
    /// The move takes effect at once, whereas Unity applies it during the next physics step.
    /// </summary>
    public void MovePosition(Vector3 position) => transform.position = position;
}

public static class Physics
{
    // The nearest enabled collider of a live object whose box the ray enters within maxDistance.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = new RaycastHit();
        bool found = false;
        foreach (Collider c in GameObject.AllLive().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled))
        {
            Bounds b = c.bounds;
            // Since near starts at zero, a ray whose origin lies inside a box hits it at distance
            // 0, whereas Unity's ray casts do not detect a collider the origin is inside.
            float near = 0, far = maxDistance;
            for (int i = 0; i < 3 && near <= far; i++)
            {
                float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(b.min, i), hi = Axis(b.max, i);
                if (d == 0)
                {
                    if (o < lo || o > hi) near = float.PositiveInfinity;
                    continue;
                }
                float t0 = (lo - o) / d, t1 = (hi - o) / d;
                near = Math.Max(near, Math.Min(t0, t1));
                far = Math.Min(far, Math.Max(t0, t1));
            }
            if (near <= far && (!found || near < hitInfo.distance))
            {
                found = true;
                hitInfo.distance = near;
                hitInfo.point = ray.origin + ray.direction * near;
                hitInfo.collider = c;
            }
        }
        return found;
    }

    static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
}
