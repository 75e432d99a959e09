// Stands in for NGUI's UIButtonColor and UIButton.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
    public Color pressed = new Color(0.5f, 0.5f, 0.5f, 1f);

    bool mInit;
    Color mColor;

    // The widget colored by the button (tweenTarget, or the button's own object).
    protected UIWidget targetWidget
    {
        get { GameObject go = tweenTarget != null ? tweenTarget : gameObject; return go.GetComponent<UIWidget>(); }
    }

    // Taken from the widget's color the first time it is needed.
    public Color defaultColor
    {
        get { Init(); return mColor; }
        set { Init(); mColor = value; }
    }

    void Init()
    {
        if (mInit) return;
        mInit = true;
        UIWidget w = targetWidget;
        mColor = w != null ? w.color : Color.white;
    }

    protected void OnPress(bool isPressed)
    {
        UIWidget w = targetWidget;
        if (enabled && w != null) w.color = isPressed ? pressed : defaultColor;
    }
}

public class UIButton : UIButtonColor
{
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    // Enabled means clickable: the button's collider is on.
    public bool isEnabled
    {
        get { Collider c = collider; return c != null && c.enabled; }
        set
        {
            Collider c = collider;
            if (c == null) return;
            c.enabled = value;
            UpdateColor(value, false);
        }
    }

    public void UpdateColor(bool shouldBeEnabled, bool immediate)
    {
        UIWidget w = targetWidget;
        if (w != null) w.color = shouldBeEnabled ? defaultColor : disabledColor;
    }
}
