// Stands in for Unity's UnityEngine.Bounds.
namespace UnityEngine
{
    public struct Bounds
    {
        Vector3 c, e;

        public Bounds(Vector3 center, Vector3 size) { c = center; e = size * 0.5f; }

        public Vector3 center { get { return c; } set { c = value; } }
        public Vector3 extents { get { return e; } set { e = value; } }
        public Vector3 size { get { return e * 2f; } set { e = value * 0.5f; } }
        public Vector3 min { get { return c - e; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return c + e; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 min, Vector3 max) { e = (max - min) * 0.5f; c = min + e; }

        public bool Intersects(Bounds o)
        {
            Vector3 a0 = min, a1 = max, b0 = o.min, b1 = o.max;
            return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
        }
    }
}
