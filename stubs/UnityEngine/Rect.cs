// Stands in for Unity's UnityEngine.Rect.
namespace UnityEngine
{
    public struct Rect
    {
        public float x, y;
        float w, h;

        public Rect(float left, float top, float width, float height) { x = left; y = top; w = width; h = height; }

        public float width { get { return w; } set { w = value; } }
        public float height { get { return h; } set { h = value; } }

        public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, w, h); }
    }
}
