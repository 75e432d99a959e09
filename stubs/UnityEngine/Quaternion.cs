// Stands in for Unity's UnityEngine.Quaternion.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only identity, Euler, eulerAngles and the two products exist. Unity's Quaternion also has
    /// Inverse, Slerp, LookRotation, Angle and ==, so Transform here inverts rotations itself by
    /// negating x, y and z.
    /// </summary>
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        // Unity's order: rotate about z, then x, then y (degrees).
        public static Quaternion Euler(float ex, float ey, float ez)
        {
            double hx = ex * Math.PI / 360.0, hy = ey * Math.PI / 360.0, hz = ez * Math.PI / 360.0;
            Quaternion qx = new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx));
            Quaternion qy = new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy));
            Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
            return qy * qx * qz;
        }
        public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

        public Vector3 eulerAngles
        {
            get
            {
                // Rotation matrix entries, then angles in the same z-x-y order, each in [0, 360).
                double m12 = 2.0 * (y * z - w * x), m02 = 2.0 * (x * z + w * y), m22 = 1.0 - 2.0 * (x * x + y * y);
                double m10 = 2.0 * (x * y + w * z), m11 = 1.0 - 2.0 * (x * x + z * z);
                double m00 = 1.0 - 2.0 * (y * y + z * z), m20 = 2.0 * (x * z - w * y);
                double ax = Math.Asin(Math.Clamp(-m12, -1.0, 1.0)), ay, az;
                if (Math.Abs(m12) < 0.99999) { ay = Math.Atan2(m02, m22); az = Math.Atan2(m10, m11); }
                else { ay = Math.Atan2(-m20, m00); az = 0.0; }
                return new Vector3(Deg(ax), Deg(ay), Deg(az));
            }
            set { this = Euler(value); }
        }

        static float Deg(double r)
        {
            double d = r * 180.0 / Math.PI % 360.0;
            if (d < 0) d += 360.0;
            return (float)d;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v' = v + 2w(u x v) + 2u x (u x v), u = (x, y, z)
            float cx = q.y * v.z - q.z * v.y, cy = q.z * v.x - q.x * v.z, cz = q.x * v.y - q.y * v.x;
            return new Vector3(
                v.x + 2f * (q.w * cx + q.y * cz - q.z * cy),
                v.y + 2f * (q.w * cy + q.z * cx - q.x * cz),
                v.z + 2f * (q.w * cz + q.x * cy - q.y * cx));
        }
    }
}
