/*
 * Fades the goals list panel in and out with a TweenAlpha. init makes the panel transparent and
 * prepares a reusable tween that waits 0.15 s and lasts 0.2 s. show only starts from fully
 * transparent and hide only from fully opaque, so calls made during a fade or from the other state
 * are ignored.
 */
using System.Linq;
using UnityEngine;

public class InterfaceGoalsListAlpha : MonoBehaviour
{
    private TweenAlpha _tweenAlpha;
    private UIPanel _panel;

    public void init()
    {
        this._panel = this._panel ?? this.GetComponent<UIPanel>();
        this._panel.alpha = 0f;
        this._tweenAlpha = (this.GetComponent<TweenAlpha>() ??
                            this.gameObject.AddComponent<TweenAlpha>());
        this._tweenAlpha.enabled = false;
        this._tweenAlpha.delay = 0.15f;
        this._tweenAlpha.duration = 0.2f;
        this._tweenAlpha.method = UITweener.Method.EaseInOut;
    }

    public void show()
    {
        if (this._panel.alpha != 0.0f)
        {
            return;
        }

        this._tweenAlpha.from = 0.0f;
        this._tweenAlpha.to = 1f;

        this._tweenAlpha.enabled = true;
        this._tweenAlpha.Reset();
        this._tweenAlpha.Play(true);
    }

    public void hide()
    {
        if (this._panel.alpha != 1f)
        {
            return;
        }

        this._tweenAlpha.from = 1f;
        this._tweenAlpha.to = 0f;

        this._tweenAlpha.enabled = true;
        this._tweenAlpha.Reset();
        this._tweenAlpha.Play(true);
    }
}
