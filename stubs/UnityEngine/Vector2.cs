// Stands in for Unity's UnityEngine.Vector2.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }

        /// <summary>
        /// Unity also converts a Vector2 to a Vector3 implicitly; only this direction exists here.
        /// </summary>
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }
}
