// Stands in for NGUI's UICheckbox (with a radio button root, one of a group of tabs) and
// UICheckboxControlledObject (the object shown while its checkbox is checked).
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public bool startsChecked = true;
    public Transform radioButtonRoot;

    bool mChecked = true;
    bool mStarted;

    public bool isChecked
    {
        get { return mChecked; }
        set { if (radioButtonRoot == null || value || !mStarted) Set(value); }
    }

    void Start()
    {
        mChecked = !startsChecked;
        mStarted = true;
        Set(startsChecked);
    }

    void OnClick()
    {
        if (enabled) isChecked = !isChecked;
    }

    // Checking one of a radio group unchecks the others; the object hears of each change (OnActivate).
    void Set(bool state)
    {
        if (!mStarted)
        {
            mChecked = startsChecked = state;
        }
        else if (mChecked != state)
        {
            if (radioButtonRoot != null && state)
                foreach (UICheckbox cb in radioButtonRoot.gameObject.GetComponentsInChildren<UICheckbox>(true))
                    if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
            mChecked = state;
            gameObject.SendMessage("OnActivate", mChecked);
        }
    }
}

public class UICheckboxControlledObject : MonoBehaviour
{
    public GameObject target;

    void OnEnable()
    {
        UICheckbox chk = GetComponent<UICheckbox>();
        if (chk != null) OnActivate(chk.isChecked);
    }

    void OnActivate(bool isActive)
    {
        if (enabled && target != null) target.SetActive(isActive);
    }
}
