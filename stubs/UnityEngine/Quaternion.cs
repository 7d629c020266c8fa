// A plain stand-in for the Unity engine: rotations as unit quaternions, Euler angles in degrees
// applied Z, then X, then Y, as in Unity.
using System;

namespace UnityEngine;

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    public static Quaternion Euler(float x, float y, float z)
    {
        double r = Math.PI / 360;
        double cx = Math.Cos(x * r), sx = Math.Sin(x * r), cy = Math.Cos(y * r), sy = Math.Sin(y * r), cz = Math.Cos(z * r), sz = Math.Sin(z * r);
        return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
            (float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
    }
    public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

    public Vector3 eulerAngles
    {
        get
        {
            // From the rotation matrix R = Ry * Rx * Rz: m12 = -sin x, (m02, m22) = cos x (sin y, cos y),
            // (m10, m11) = cos x (sin z, cos z). Near cos x = 0 only y + z or y - z is known: z is 0 then.
            double m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y), cx = Math.Sqrt(m02 * m02 + m22 * m22), ey, ez = 0;
            double ex = Math.Atan2(-2 * (y * z - w * x), cx);
            if (cx > 3e-4)
            {
                ey = Math.Atan2(m02, m22);
                ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
            }
            else ey = Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
            return new Vector3(Deg(ex), Deg(ey), Deg(ez));
        }
    }
    // Radians in [-pi, pi] to degrees in [0, 360).
    static float Deg(double rad)
    {
        double d = rad * 180 / Math.PI;
        float f = (float)(d < 0 ? d + 360 : d);
        return f >= 360 ? 0 : f + 0f;
    }

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        // v + 2w (q x v) + 2 q x (q x v), with q the vector part.
        float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
        return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
    }
}
