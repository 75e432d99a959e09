// Stands in for NGUI 2's UISlider (value 0..1).
using UnityEngine;

public class UISlider : IgnoreTimeScale
{
    float mValue = 1f;

    public float sliderValue
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}
