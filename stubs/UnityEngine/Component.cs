// Stands in for Unity's UnityEngine.Component and UnityEngine.Behaviour: parts attached to a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public override string name { get { return go?.name; } set { if (go != null) go.name = value; } }
        public string tag { get { return go?.tag; } set { go.tag = value; } }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : Component { return go?.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return go?.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;

        // Switching a MonoBehaviour on an active object calls its OnEnable / OnDisable.
        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value) return;
                enabledSelf = value;
                if (this is MonoBehaviour mb && go != null && go.live && !Engine.building)
                {
                    if (value) Engine.Activate(mb); else Engine.Deactivate(mb);
                }
            }
        }
    }
}
