// Stand-in for the NGUI 2.x tweens: each moves its value from `from` to `to` over game time with the chosen easing,
// then calls its finish handlers (onFinished, and callWhenFinished on eventReceiver) and switches itself off.
using System;
using UnityEngine;

public abstract class UITweener : IgnoreTimeScale
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public enum Style { Once, Loop, PingPong }
    public delegate void OnFinished(UITweener tween);

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public OnFinished onFinished;

    bool mStarted;
    float mStartTime, mFactor, mDirection = 1f;

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Goes back to the start of the current direction and waits out the delay again.</summary>
    public void Reset()
    {
        mStarted = false;
        mFactor = mDirection < 0 ? 1f : 0f;
        Sample(mFactor, false);
    }

    void Update()
    {
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = Time.time + delay;
        }
        if (Time.time < mStartTime) return;
        // ignoreTimeScale is never read: the step always uses Time.deltaTime, whereas NGUI's tween
        // steps by real time when that flag is set.
        mFactor += duration > 0f ? mDirection * Time.deltaTime / duration : mDirection;
        if (style == Style.Loop && mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDirection = -mDirection;
        }
        if (style == Style.Once && (mFactor >= 1f || mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            if (onFinished != null) onFinished(this);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            // Off at its end, unless a finish handler sent it back (Reset) or the other way (Play).
            if (mStarted && (mDirection > 0 ? mFactor >= 1f : mFactor <= 0f)) enabled = false;
        }
        else Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(ease(Mathf.Clamp01(factor)), isFinished);
    }

    float ease(float t)
    {
        switch (method)
        {
            case Method.EaseIn: return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
            case Method.EaseOut: return Mathf.Sin(t * Mathf.PI * 0.5f);
            case Method.EaseInOut: return t - Mathf.Sin(t * 2f * Mathf.PI) / (2f * Mathf.PI);
            case Method.BounceIn: return 1f - bounce(1f - t);
            case Method.BounceOut: return bounce(t);
            default: return t;
        }
    }

    static float bounce(float t)
    {
        // Falls to 1 and bounces three times, each bounce a quarter as high as the last.
        if (t < 0.5f) return 4f * t * t;
        if (t < 0.8f) { t -= 0.65f; return 1f - 0.25f + 11.1f * t * t; }
        if (t < 0.95f) { t -= 0.875f; return 1f - 0.0625f + 11.1f * t * t; }
        t -= 0.975f;
        return 1f - 0.016f + 25.6f * t * t;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Gets or adds the tween on go and starts it from the beginning.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.onFinished = null;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { position = from + (to - from) * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.position;
        comp.to = pos;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenScale : UITweener
{
    public delegate void OnUpdateDelegate(TweenScale tween);

    public Vector3 from = Vector3.one, to = Vector3.one;
    public OnUpdateDelegate onUpdate;

    public Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        scale = from + (to - from) * factor;
        if (onUpdate != null) onUpdate(this);
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.scale;
        comp.to = scale;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Euler angles are interpolated before conversion, so 0 to 360 spins a full turn. NGUI's
        // TweenRotation slerps the two rotations instead, which takes the shortest way.
        transform.localRotation = Quaternion.Euler(from + (to - from) * factor);
    }
}

/// <summary>Fades the widget on its object, or else its panel.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    public float alpha
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.alpha;
            UIPanel p = GetComponent<UIPanel>();
            return p != null ? p.alpha : 1f;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) { w.alpha = value; return; }
            UIPanel p = GetComponent<UIPanel>();
            if (p != null) p.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { alpha = from + (to - from) * factor; }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget w = GetComponent<UIWidget>();
        // Only a UIWidget is coloured here; NGUI's TweenColor also colours a renderer's material
        // or a light on the object.
        if (w != null) w.color = Color.Lerp(from, to, factor);
    }
}
