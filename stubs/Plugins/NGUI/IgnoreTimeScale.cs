// Stands in for NGUI's IgnoreTimeScale: frame time measured on the real clock, not scaled by Time.timeScale.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
    float mLast = -1f;
    float mDelta;

    protected virtual void OnEnable()
    {
        mLast = Time.realtimeSinceStartup;
    }

    protected float UpdateRealTimeDelta()
    {
        float now = Time.realtimeSinceStartup;
        mDelta = mLast < 0f ? 0f : Mathf.Max(0f, now - mLast);
        mLast = now;
        return mDelta;
    }
}
