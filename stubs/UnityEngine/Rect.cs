// Stands in for Unity's UnityEngine.Rect.
namespace UnityEngine
{
    /// <summary>
    /// Unity's Rect also has position, center, xMax, yMax and Contains, and none of them exist
    /// here.
    /// </summary>
    public struct Rect
    {
        public float x, y;
        float w, h;

        public Rect(float left, float top, float width, float height) { x = left; y = top; w = width; h = height; }

        public float width { get { return w; } set { w = value; } }
        public float height { get { return h; } set { h = value; } }
    }
}
