// Stands in for Unity's UnityEngine.Object: base of every engine object; destroyed objects compare equal to null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objName;
        internal bool destroyed;
        static int count;
        internal readonly int id = ++count;

        public virtual string name { get { return objName; } set { objName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null, bn = (object)b == null;
            if (an && bn) return true;
            if (bn) return a.destroyed;
            if (an) return b.destroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        // Done at the end of the current frame (at once outside a frame).
        public static void Destroy(Object obj) { Engine.Destroy(obj, false); }
        public static void DestroyImmediate(Object obj) { Engine.Destroy(obj, true); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.Root.gameObject.keepOnLoad = true;
        }

        // First object of the type on an active game object.
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        // Every object of the type on an active game object (GameObject itself too).
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }

        public static Object Instantiate(Object original) { return Engine.Clone(original); }
    }
}
