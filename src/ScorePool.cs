using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Floating score labels, reused: Push hides one and keeps it, Pop hands out a kept one or a new
/// one (a label that grows and fades as ScorePopupLabel plays it).
/// </summary>
public class ScorePool : MonoBehaviour
{
    private const float FontSize = 30f;

    private List<GameObject> _free = new List<GameObject>();

    public GameObject Pop()
    {
        if (_free.Count > 0)
        {
            GameObject label = _free[_free.Count - 1];
            _free.RemoveAt(_free.Count - 1);
            return label;
        }
        return create();
    }

    public void Push(GameObject go)
    {
        go.SetActive(false);
        go.transform.parent = transform;
        _free.Add(go);
    }

    private GameObject create()
    {
        GameObject go = new GameObject("ScoreLabel");
        go.SetActive(false);
        go.AddComponent<UILabel>().depth = NGUIDepthConsts.BubbleInHand + 10;
        TweenScale scale = go.AddComponent<TweenScale>();
        scale.from = new Vector3(FontSize / 2f, FontSize / 2f, 1f);
        scale.to = new Vector3(FontSize, FontSize, 1f);
        scale.duration = 0.3f;
        scale.method = UITweener.Method.EaseOut;
        TweenAlpha alpha = go.AddComponent<TweenAlpha>();
        alpha.from = 1f;
        alpha.to = 0f;
        alpha.delay = 0.5f;
        alpha.duration = 0.5f;
        go.AddComponent<ScorePopupLabel>();
        return go;
    }
}
