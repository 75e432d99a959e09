// Stands in for Unity's UnityEngine.GameObject: a named node of the hierarchy holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool live;          // activeInHierarchy as last announced to its behaviours
        internal bool keepOnLoad, dying;
        string objTag = "Untagged";
        readonly Transform tr;

        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            Engine.objects.Add(this);
            live = !Engine.building;
        }

        public Transform transform { get { return tr; } }
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in its tag manager.
        /// </summary>
        public string tag { get { return objTag; } set { objTag = value; } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = tr; t != null; t = t.parentT)
                    if (!t.go.activeSelf) return false;
                return true;
            }
        }
        // Unity 4's obsolete flag: reads activeInHierarchy, writes SetActive.
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return null;
        }

        // Self first, then children depth first; active objects only.
        public T GetComponentInChildren<T>() where T : Component
        {
            if (!activeInHierarchy) return null;
            T t = GetComponent<T>();
            if (t != null) return t;
            foreach (Transform child in tr.children)
            {
                t = child.go.GetComponentInChildren<T>();
                if (t != null) return t;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }
        void Collect<T>(List<T> found, bool includeInactive) where T : Component
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            foreach (Transform child in tr.children) child.go.Collect(found, includeInactive);
        }

        public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true); }

        // Active objects only; "a/b/c" matches an object named c under b under a ("/a/..." starts at a root).
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            bool rooted = name.StartsWith("/");
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.tr;
                int i = parts.Length - 1;
                while (i > 0 && t.parentT != null && t.parentT.go.name == parts[i - 1]) { t = t.parentT; i--; }
                if (i == 0 && (!rooted || t.parentT == null)) return go;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
                if (!go.destroyed && go.objTag == tag && go.activeInHierarchy) found.Add(go);
            return found.ToArray();
        }
    }
}
