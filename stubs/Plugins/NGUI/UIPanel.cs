// Stands in for NGUI 2's UIPanel and UIDraggablePanel (clipped, scrollable list; headless, so no dragging input).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public Vector4 clipRange;   // center x, y and size x, y in the panel's local space; size 0 = no clipping

    // The offset that brings the content box [min, max] back into the clipped area: content larger than
    // the area must cover it, smaller content sits at the area's left/top edge.
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        if (clipRange.z <= 0f || clipRange.w <= 0f) return Vector3.zero;
        float hx = clipRange.z * 0.5f, hy = clipRange.w * 0.5f;
        return new Vector3(
            Fit(min.x, max.x, clipRange.x - hx, clipRange.x + hx, false),
            Fit(min.y, max.y, clipRange.y - hy, clipRange.y + hy, true), 0f);
    }

    static float Fit(float min, float max, float amin, float amax, bool toMax)
    {
        if (max - min > amax - amin)
        {
            if (min > amin) return amin - min;
            if (max < amax) return amax - max;
            return 0f;
        }
        return toMax ? amax - max : amin - min;
    }
}

public class UIDraggablePanel : IgnoreTimeScale
{
    public delegate void OnDragFinished();

    public OnDragFinished onDragFinished;
    public bool repositionClipping;   // when set, the next frame scrolls back to the start

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    // Box around the widgets under the panel, in the panel's space (a widget's size is its scale).
    public Bounds bounds
    {
        get
        {
            bool any = false;
            Vector3 lo = Vector3.zero, hi = Vector3.zero;
            foreach (UIWidget w in gameObject.GetComponentsInChildren<UIWidget>())
            {
                Vector3 p = Vector3.zero, s = Vector3.one;
                for (Transform t = w.transform; t != null && t != transform; t = t.parent)
                {
                    p = Vector3.Scale(p, t.localScale) + t.localPosition;
                    s = Vector3.Scale(s, t.localScale);
                }
                Vector3 h = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)) * 0.5f;
                Vector3 a = p - h, b = p + h;
                if (!any) { lo = a; hi = b; any = true; }
                lo = new Vector3(Mathf.Min(lo.x, a.x), Mathf.Min(lo.y, a.y), Mathf.Min(lo.z, a.z));
                hi = new Vector3(Mathf.Max(hi.x, b.x), Mathf.Max(hi.y, b.y), Mathf.Max(hi.z, b.z));
            }
            Bounds r = new Bounds(Vector3.zero, Vector3.zero);
            r.SetMinMax(lo, hi);
            return r;
        }
    }

    // Scrolls so that (0,0) shows the content's left/top and (1,1) its right/bottom; the clip area
    // moves against the panel so it stays in place on screen.
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel p = panel;
        if (p == null) return;
        Bounds b = bounds;
        Vector4 c = p.clipRange;
        Vector3 off = Vector3.zero;
        if (c.z > 0f && b.size.x > c.z) off.x = c.x - c.z * 0.5f - b.min.x - x * (b.size.x - c.z);
        if (c.w > 0f && b.size.y > c.w) off.y = c.y + c.w * 0.5f - b.max.y + y * (b.size.y - c.w);
        transform.localPosition = transform.localPosition + off;
        c.x -= off.x;
        c.y -= off.y;
        p.clipRange = c;
    }

    void LateUpdate()
    {
        if (repositionClipping)
        {
            repositionClipping = false;
            SetDragAmount(0f, 0f, false);
        }
    }
}
