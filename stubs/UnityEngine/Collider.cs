// Stands in for Unity's UnityEngine.Collider and UnityEngine.BoxCollider: boxes checked for trigger overlap each frame.
namespace UnityEngine
{
    public class Collider : Component
    {
        bool on = true;
        public bool enabled { get { return on; } set { on = value; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }
}
