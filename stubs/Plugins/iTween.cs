// Stand-in for the iTween animation plugin: MoveTo (along "path") and ScaleTo (to "scale") add an iTween component
// to the target that, from its Start, moves or scales it over game time ("time" in seconds, 1 by default, or
// "speed" in units a second along the path) with the "easetype" curve, in local or world space ("islocal", keys in
// any case), then removes itself and calls "oncomplete" by name with SendMessage on "oncompletetarget" (or the
// target). With "movetopath" (true unless given) the path starts where the object is. A new tween of the same kind
// on the object replaces the old one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutSine }

    Hashtable args;
    bool scaling, local;
    Vector3[] path;
    Vector3 fromScale, toScale;
    float duration, elapsed;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0) Debug.LogError("iTween.Hash needs key and value pairs.");
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { launch(target, args, false); }
    public static void ScaleTo(GameObject target, Hashtable args) { launch(target, args, true); }

    static void launch(GameObject target, Hashtable args, bool scaling)
    {
        foreach (iTween old in target.GetComponents<iTween>().Where(t => t.scaling == scaling))
        {
            old.enabled = false;
            Destroy(old);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.scaling = scaling;
    }

    object arg(string key, object fallback = null)
    {
        foreach (DictionaryEntry e in args)
            if (string.Equals(e.Key as string, key, StringComparison.OrdinalIgnoreCase)) return e.Value;
        return fallback;
    }

    void Start()
    {
        object easeType = arg("easetype", EaseType.linear);
        ease = easeType is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)easeType, true) : (EaseType)easeType;
        local = Convert.ToBoolean(arg("islocal", false));
        duration = Convert.ToSingle(arg("time", 1f));
        if (scaling)
        {
            fromScale = transform.localScale;
            toScale = (Vector3)arg("scale", fromScale);
            return;
        }
        var points = new List<Vector3>((Vector3[])arg("path", new Vector3[0]));
        if (Convert.ToBoolean(arg("movetopath", true)) || points.Count == 0)
            points.Insert(0, local ? transform.localPosition : transform.position);
        path = points.ToArray();
        object speed = arg("speed");
        if (speed != null)
        {
            float length = 0f;
            for (int i = 1; i < path.Length; i++) length += Vector3.Distance(path[i - 1], path[i]);
            duration = length / Convert.ToSingle(speed);
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float progress = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        float eased = ease == EaseType.easeOutSine ? Mathf.Sin(progress * Mathf.PI / 2f) : progress;
        if (scaling) transform.localScale = Vector3.Lerp(fromScale, toScale, eased);
        else if (local) transform.localPosition = Spline.InterpConstantSpeed(path, eased);
        else transform.position = Spline.InterpConstantSpeed(path, eased);
        if (progress < 1f) return;
        enabled = false;
        Destroy(this);
        var onComplete = arg("oncomplete") as string;
        var receiver = arg("oncompletetarget") as GameObject ?? gameObject;
        if (onComplete != null && receiver != null) receiver.SendMessage(onComplete, null, SendMessageOptions.DontRequireReceiver);
    }
}
