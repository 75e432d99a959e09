// Stands in for the iTween tweening library (one iTween component per running tween, on the moved object).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// The library has many more ease types; only these three exist here, and its default,
    /// easeOutExpo, is kept.
    /// </summary>
    public enum EaseType { easeInOutCubic, easeOutExpo, easeInOutExpo }

    static readonly List<iTween> running = new List<iTween>();

    string kind;
    Hashtable args;
    float time = 1f, delay, elapsed;
    EaseType ease = EaseType.easeOutExpo;
    bool started, paused, done, local;
    Vector3[] points;
    float fromValue, toValue;
    Vector3 shakeOffset;

    // Keys are matched without case ("easeType" = "easetype").
    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        // An odd count drops the last key silently; the library logs an error and returns null
        // instead.
        for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLower()] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "moveto", args); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "moveby", args); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "valueto", args); }

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        Launch(target, "shake", Hash("amount", amount, "time", time));
    }

    // Called every frame by the caller: eases the object toward target, mostly there after `time` seconds.
    public static void MoveUpdate(GameObject target, Vector3 position, float time)
    {
        float k = time > 0f ? 1f - (float)System.Math.Exp(-3f * Time.deltaTime / time) : 1f;
        target.transform.position = Vector3.Lerp(target.transform.position, position, k);
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween it in running.ToArray()) if (it != null && it.gameObject == target) it.Kill();
    }

    public static void Stop()
    {
        foreach (iTween it in running.ToArray()) if (it != null) it.Kill();
    }

    public static void Pause(GameObject target) { SetPaused(target, true); }
    public static void Resume(GameObject target) { SetPaused(target, false); }

    static void SetPaused(GameObject target, bool p)
    {
        foreach (iTween it in running) if (it != null && it.gameObject == target) it.paused = p;
    }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween it = target.AddComponent<iTween>();
        it.kind = kind;
        it.args = args;
        // Only time sets the length; the library's speed key is ignored here.
        if (args.Contains("time")) it.time = System.Convert.ToSingle(args["time"]);
        if (args.Contains("delay")) it.delay = System.Convert.ToSingle(args["delay"]);
        if (args.Contains("easetype")) it.ease = (EaseType)args["easetype"];
        it.local = args.Contains("islocal") && (bool)args["islocal"];
        running.Add(it);
    }

    Vector3 Pos
    {
        get { return local ? transform.localPosition : transform.position; }
        set { if (local) transform.localPosition = value; else transform.position = value; }
    }

    float Arg(string key) { return System.Convert.ToSingle(args[key]); }

    // Start values are read when the delay is over.
    void Begin()
    {
        Vector3 p = Pos;
        if (kind == "valueto")
        {
            fromValue = Arg("from");
            toValue = Arg("to");
        }
        else if (kind == "moveto" && args.Contains("path"))
        {
            Vector3[] path = (Vector3[])args["path"];
            points = new Vector3[path.Length + 1];
            points[0] = p;
            path.CopyTo(points, 1);
        }
        else if (kind != "shake")
        {
            bool by = kind == "moveby";
            Vector3 e = p;
            if (args.Contains("x")) e.x = Arg("x") + (by ? p.x : 0f);
            if (args.Contains("y")) e.y = Arg("y") + (by ? p.y : 0f);
            if (args.Contains("z")) e.z = Arg("z") + (by ? p.z : 0f);
            points = new Vector3[] { p, e };
        }
    }

    void Update()
    {
        if (paused || done || kind == null) return;
        float dt = Time.deltaTime;
        if (!started)
        {
            delay -= dt;
            if (delay > 0f) return;
            started = true;
            Begin();
            dt = -delay;   // the part of this frame after the delay
        }
        elapsed += dt;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(t);
        if (t >= 1f)
        {
            Kill();
            string m = args["oncomplete"] as string;
            // The message goes only to the tweened object and carries no argument: the library's
            // oncompletetarget and oncompleteparams keys are not read.
            if (!string.IsNullOrEmpty(m)) gameObject.SendMessage(m);
        }
    }

    void Apply(float t)
    {
        float e = Ease(t);
        if (kind == "valueto")
        {
            string m = args["onupdate"] as string;
            // Likewise onupdatetarget is not read, so the value always goes to the tweened object.
            if (!string.IsNullOrEmpty(m)) gameObject.SendMessage(m, fromValue + (toValue - fromValue) * e);
        }
        else if (kind == "shake")
        {
            // Random offset shrinking to nothing; added on top of whatever else moves the object.
            Vector3 a = (Vector3)args["amount"] * (1f - t);
            Vector3 o = new Vector3(Random.Range(-a.x, a.x), Random.Range(-a.y, a.y), Random.Range(-a.z, a.z));
            transform.position = transform.position + o - shakeOffset;
            shakeOffset = o;
        }
        else
        {
            int n = points.Length - 1;
            if (n < 1) { Pos = points[0]; return; }
            float s = e * n;
            int i = Mathf.Min((int)s, n - 1);
            Pos = Vector3.Lerp(points[i], points[i + 1], s - i);
        }
    }

    float Ease(float t)
    {
        if (t <= 0f || t >= 1f) return Mathf.Clamp01(t);
        switch (ease)
        {
            case EaseType.easeInOutCubic:
                return t < 0.5f ? 4f * t * t * t : 1f - Pow(2f - 2f * t, 3f) / 2f;
            case EaseType.easeInOutExpo:
                return t < 0.5f ? Pow(2f, 20f * t - 10f) / 2f : (2f - Pow(2f, 10f - 20f * t)) / 2f;
            default:
                return 1f - Pow(2f, -10f * t);
        }
    }

    static float Pow(float a, float b) { return (float)System.Math.Pow(a, b); }

    void Kill()
    {
        if (done) return;
        done = true;
        if (kind == "shake") transform.position = transform.position - shakeOffset;
        running.Remove(this);
        Destroy(this);
    }

    void OnDestroy() { running.Remove(this); }
}
