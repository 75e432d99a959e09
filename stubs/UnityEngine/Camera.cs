// Stands in for Unity's UnityEngine.Camera: no rendering, just its settings.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // The first enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    if (go.destroyed || go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }
}
