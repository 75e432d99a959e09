// Stands in for NGUI 2's UITweener: plays a 0..1 factor over `duration` seconds (real time unless told otherwise).
using UnityEngine;

public abstract class UITweener : IgnoreTimeScale
{
    public enum Style { Once, Loop, PingPong }
    public delegate void OnFinished(UITweener tween);

    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public OnFinished onFinished;

    float mFactor;
    int mDir = 1;
    bool mStarted;
    float mWait;

    protected void Update()
    {
        float delta = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mWait = delay;
        }
        if (mWait > 0f)
        {
            mWait -= delta;
            if (mWait > 0f) return;
            delta = -mWait;
        }

        mFactor += (duration > 0f ? delta / duration : 1f) * mDir;
        bool done = false;
        if (style == Style.Loop)
        {
            mFactor -= Mathf.FloorToInt(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mDir = -1; }
            else if (mFactor < 0f) { mFactor = -mFactor; mDir = 1; }
        }
        else if (mDir > 0 ? mFactor >= 1f : mFactor <= 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            done = true;
        }
        OnUpdate(mFactor, done);

        if (done)
        {
            enabled = false;
            if (onFinished != null) onFinished(this);
            // With no receiving method, this logs an error, while NGUI sends with
            // DontRequireReceiver.
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this);
        }
    }

    // Applies the tweened value for factor 0..1.
    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play(bool forward)
    {
        mDir = forward ? 1 : -1;
        enabled = true;
    }

    // Back to the start, playing forward (delay included); the start value is applied at once.
    public void Reset()
    {
        // This always resets to 0 going forward, while NGUI resets to 1 when the tween plays
        // backward.
        mStarted = false;
        mDir = 1;
        mFactor = 0f;
        OnUpdate(mFactor, false);
    }

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        // A reused tween keeps its style and finish callbacks here, while NGUI's Begin sets style
        // to Once and clears them.
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDir = 1;
        comp.duration = duration;
        comp.enabled = true;
        return comp;
    }

    protected void EndAtOnce()
    {
        if (duration > 0f) return;
        OnUpdate(1f, true);
        enabled = false;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        float a = Mathf.Lerp(from, to, factor);
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) { w.alpha = a; return; }
        UIPanel p = GetComponent<UIPanel>();
        if (p != null) p.alpha = a;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        comp.EndAtOnce();
        return comp;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;   // Euler angles
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // This lerps Euler angles, while NGUI slerps between the two rotations, so long turns can
        // take another path.
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}
