// A plain stand-in for the Unity engine: boxes, rectangles, rays and ray hits.
namespace UnityEngine;

public struct Bounds
{
    public Vector3 center, extents;
    public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
    public Vector3 size => extents * 2;
    public Vector3 min => center - extents;
    public Vector3 max => center + extents;
    public bool Intersects(Bounds b) => min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
}

public struct Rect
{
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public struct Ray
{
    public Vector3 origin, direction;
    /// <summary>
    /// A zero direction gives NaN components here, whereas Unity's normalizing gives a zero vector.
    /// </summary>
    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction / direction.magnitude; }
}

public struct RaycastHit
{
    public Vector3 point;
    public float distance;
    public Collider collider;
    public Transform transform => collider.transform;
}

// Only aliased by the scripts.
public struct Matrix4x4
{
}
