// Stands in for Unity's UnityEngine.Transform: position, rotation and scale in the hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Transform also has SetParent, Rotate, LookAt, TransformPoint and sibling methods.
    /// Here only the local and world pose, parenting and lookup by name are kept, and each world
    /// value is recomputed through the parent chain on every read.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp = Vector3.zero, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentT == null ? lp : parentT.ToWorld(lp); }
            set { lp = parentT == null ? value : parentT.ToLocal(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? lr : parentT.rotation * lr; }
            set { lr = parentT == null ? value : Inverse(parentT.rotation) * value; }
        }
        internal Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }

        internal Transform Root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }

        // Setting the parent keeps the world position, rotation and scale (Unity's behaviour).
        public Transform parent
        {
            get { return parentT; }
            set
            {
                if (value == parentT) return;
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
                ls = value == null ? s : Divide(s, value.lossyScale);
                if (!Engine.building) Engine.Refresh(go);
            }
        }

        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException, where Unity throws
        /// a UnityException.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        // "a/b/c" below this transform, inactive children included.
        public Transform FindChild(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.go.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform Find(string name) { return FindChild(name); }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Translate(float x, float y, float z, Space relativeTo)
        {
            if (relativeTo == Space.World) position = position + new Vector3(x, y, z);
            else Translate(new Vector3(x, y, z));
        }

        internal Vector3 ToWorld(Vector3 p)
        {
            Vector3 q = lp + lr * Vector3.Scale(ls, p);
            return parentT == null ? q : parentT.ToWorld(q);
        }
        Vector3 ToLocal(Vector3 w)
        {
            Vector3 p = parentT == null ? w : parentT.ToLocal(w);
            return Divide(Inverse(lr) * (p - lp), ls);
        }
        static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }
    }
}
