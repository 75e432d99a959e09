// Stands in for 2D Toolkit (tk2d): sprites by name/id and frame-timed sprite animations (headless, nothing drawn).
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public List<string> spriteNames = new List<string>();

    // Shared by sprites that have no collection set.
    internal static readonly tk2dSpriteCollectionData fallback = new tk2dSpriteCollectionData();

    // Each name gets a stable id; a name not yet in the collection is added.
    public int GetSpriteIdByName(string name)
    {
        // The library returns 0 for an unknown name and leaves the collection as it is.
        int id = spriteNames.IndexOf(name);
        if (id < 0)
        {
            id = spriteNames.Count;
            spriteNames.Add(name);
        }
        return id;
    }
}

public class tk2dBaseSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public Color color = Color.white;
    public int spriteId;

    tk2dSpriteCollectionData Coll { get { return Collection != null ? Collection : tk2dSpriteCollectionData.fallback; } }

    public int GetSpriteIdByName(string name) { return Coll.GetSpriteIdByName(name); }

    public bool SetSprite(string name)
    {
        spriteId = GetSpriteIdByName(name);
        // Always true; the library logs an error and returns false for a name its collection
        // lacks.
        return true;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSpriteAnimationFrame
{
    public string eventInfo = "";   // non-empty: AnimationEventTriggered fires when the frame is shown
}

public class tk2dSpriteAnimationClip
{
    public string name = "";
    public tk2dSpriteAnimationFrame[] frames = { new tk2dSpriteAnimationFrame() };
    public float fps = 30f;
    public bool loop;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
    public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

    tk2dSpriteAnimationClip mClip;
    bool mPlaying;
    float mTime;
    int mFrame;

    // A name missing from `clips` plays a one-frame clip of that name.
    public void Play(string name)
    {
        tk2dSpriteAnimationClip clip = null;
        foreach (tk2dSpriteAnimationClip c in clips) if (c != null && c.name == name) { clip = c; break; }
        // The library instead logs an error for an unknown clip name and plays nothing.
        if (clip == null) clip = (mClip != null && mClip.name == name) ? mClip : new tk2dSpriteAnimationClip { name = name };
        if (mPlaying && clip == mClip) return;
        mClip = clip;
        mPlaying = true;
        mTime = 0f;
        mFrame = 0;
        ShowFrame(0);
    }

    public void Stop() { mPlaying = false; }

    void ShowFrame(int i)
    {
        tk2dSpriteAnimationFrame f = mClip.frames.Length > 0 ? mClip.frames[i] : null;
        if (f != null && !string.IsNullOrEmpty(f.eventInfo) && AnimationEventTriggered != null)
            AnimationEventTriggered(this, mClip, i);
    }

    void Update()
    {
        if (!mPlaying) return;
        tk2dSpriteAnimationClip clip = mClip;
        int n = clip.frames.Length;
        float fps = clip.fps > 0f ? clip.fps : 30f;
        mTime += Time.deltaTime;
        int target = (int)(mTime * fps);
        if (!clip.loop) target = Mathf.Min(target, n - 1);
        while (mPlaying && mClip == clip && mFrame < target)
        {
            ++mFrame;
            ShowFrame(mFrame % n);
        }
        if (mPlaying && mClip == clip && !clip.loop && mTime * fps >= n)
        {
            mPlaying = false;
            if (AnimationCompleted != null) AnimationCompleted(this, clip);
        }
    }
}
