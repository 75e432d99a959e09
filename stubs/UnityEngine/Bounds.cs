// Stands in for Unity's UnityEngine.Bounds.
namespace UnityEngine
{
    public struct Bounds
    {
        Vector3 c, e;

        public Bounds(Vector3 center, Vector3 size) { c = center; e = size * 0.5f; }

        public Vector3 size { get { return e * 2f; } set { e = value * 0.5f; } }
        public Vector3 min { get { return c - e; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return c + e; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 min, Vector3 max) { e = (max - min) * 0.5f; c = min + e; }
    }
}
