// Stands in for NGUI's UIInput (the typed text, shown in its label, and whether it has focus).
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public bool selected;

    string mText = "";

    // The label is found on the input's object or under it when none was set.
    public string text
    {
        get { return mText; }
        set
        {
            mText = value;
            if (label == null) label = GetComponentInChildren<UILabel>();
            if (label != null) label.text = value;
        }
    }
}
