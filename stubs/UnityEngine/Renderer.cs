// Stands in for Unity's UnityEngine.Renderer: only its on/off switch (nothing is drawn).
namespace UnityEngine
{
    public class Renderer : Component
    {
        bool on = true;
        public bool enabled { get { return on; } set { on = value; } }
    }
}
