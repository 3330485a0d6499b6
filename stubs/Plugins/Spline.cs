// Stand-in for the Spline helper of the outside Spline/easing package: InterpConstantSpeed eases t, then gives the
// point that far along a Catmull-Rom curve through the points, measured by length, so that equal steps of t move
// equal distances (constant speed).
using System;
using UnityEngine;

public static class Spline
{
    public class Path
    {
        public readonly Vector3[] points;
        public Path(Vector3[] points) { this.points = points ?? new Vector3[0]; }
        public static implicit operator Path(Vector3[] points) { return new Path(points); }
    }

    const int Steps = 20;

    public static Vector3 InterpConstantSpeed(Path pts, float t, EasingType ease = EasingType.Linear, bool easeIn = true, bool easeOut = true)
    {
        Vector3[] p = pts.points;
        if (p.Length < 2) return p.Length == 1 ? p[0] : Vector3.zero;
        int n = (p.Length - 1) * Steps;
        var samples = new Vector3[n + 1];
        var lengths = new float[n + 1];
        for (int i = 0; i <= n; i++)
        {
            samples[i] = i == n ? p[p.Length - 1] : curve(p, i / Steps, (i % Steps) / (float)Steps);
            if (i > 0) lengths[i] = lengths[i - 1] + Vector3.Distance(samples[i - 1], samples[i]);
        }
        float target = Ease(Mathf.Clamp01(t), ease, easeIn, easeOut) * lengths[n];
        for (int i = 1; i <= n; i++)
        {
            if (lengths[i] < target) continue;
            float seg = lengths[i] - lengths[i - 1];
            return Vector3.Lerp(samples[i - 1], samples[i], seg > 0 ? (target - lengths[i - 1]) / seg : 0f);
        }
        return samples[n];
    }

    /// <summary>The Catmull-Rom curve between points s and s+1, at u from 0 to 1; the end points repeat.</summary>
    static Vector3 curve(Vector3[] p, int s, float u)
    {
        Vector3 p0 = p[Math.Max(s - 1, 0)], p1 = p[s], p2 = p[s + 1], p3 = p[Math.Min(s + 2, p.Length - 1)];
        return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u)
                       + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
    }

    /// <summary>The eased fraction: easeIn starts slow, easeOut ends slow, both do both.</summary>
    public static float Ease(float t, EasingType ease, bool easeIn = true, bool easeOut = true)
    {
        if (ease == EasingType.Linear || (!easeIn && !easeOut)) return t;
        if (ease == EasingType.Step) return t < 0.5f ? 0f : 1f;
        Func<float, float> rise = ease == EasingType.Sine ? (Func<float, float>)(x => 1f - Mathf.Cos(x * Mathf.PI / 2f))
                                                          : x => Mathf.Pow(x, (int)ease - 1);
        if (!easeOut) return rise(t);
        if (!easeIn) return 1f - rise(1f - t);
        return t < 0.5f ? rise(2f * t) / 2f : 1f - rise(2f - 2f * t) / 2f;
    }
}
