/*
 * Slides a button's first child in or out horizontally with a position tween, and enables the
 * button's collider only when it is fully shown. init must run first and places the child hidden,
 * 275 units off toward its side. setActiveImmediate jumps straight to either state, while
 * setActive animates the move. The tween's onFinished callback doubles as the running flag: it is
 * set when a slide starts and cleared when the slide ends.
 */
using System.Linq;
using UnityEngine;

public class InterfaceButton : PopUpBaseButton
{
    private TweenPosition TP;
    private GameObject _targer;

    private BoxCollider _collider;

    private Vector3 _from;
    private Vector3 _to;

    private float _duration = 0.35f;

    public void init(bool isLeftSide)
    {
        this._collider = this.GetComponent<BoxCollider>();
        this._targer = this.transform.GetChild(0).gameObject;
        this.TP = this._targer.AddComponent<TweenPosition>();
        this.TP.method = UITweener.Method.EaseInOut;

        this.TP.enabled = false;

        this._from = this._targer.transform.localPosition;
        // A left-side button hides 275 units to the left and a right-side button 275 units to the
        // right, so a start at x = 0 gives a hidden x of -275 or 275.
        this._to = this._from + (isLeftSide ? -1f : 1f) *
                    new Vector3(275, 0, 0);

        // The button starts hidden and cannot be tapped.
        this._collider.enabled = false;
        this._targer.transform.localPosition = this._to;
    }

    public void setActiveImmediate(bool active)
    {
        this._collider.enabled = active;
        this._targer.transform.localPosition = active ? this._from : this._to;
    }

    public void locate(int layer)
    {
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, -layer * PopUpConsts.LayerDepth);
    }

    public void setActive(bool active)
    {
        // With no slide running, a request for the state the button is already in is ignored.
        if (this.TP.onFinished == null)
        {
            if (active && this._from == this._targer.transform.localPosition ||
            !active && this._to == this._targer.transform.localPosition)
            {
                return;
            }
        }

        // The collider stays off during any slide; only the callback of a slide in turns it back
        // on.
        this._collider.enabled = false;
        this.TP.enabled = true;

        // A slide is already running, so it is reversed or redirected from the current spot.
        if (this.TP.onFinished != null)
        {
            var current = this._targer.transform.localPosition;

            Vector3 to;
            if (active)
            {
                this.TP.onFinished = (tween) =>
                {
                    this._collider.enabled = true;
                    this.TP.onFinished = null;
                };
                to = this._from;
            }
            else
            {
                this.TP.onFinished = (tween) =>
                { this.TP.onFinished = null; };
                to = this._to;
            }
            var newLength = Mathf.Abs(current.x - to.x);
            var fullLength = Mathf.Abs(this._from.x - this._to.x);
            // The duration is scaled to the remaining distance. For example, at x = -100 sliding
            // in to 0 with a hidden x of -275, the ratio is 100/275, so the slide takes about
            // 0.127 s instead of 0.35 s.
            float delta = newLength / fullLength;

            this.TP.duration = this._duration * delta;
            this.TP.from = current;
            this.TP.to = to;
            this.TP.Reset();
            this.TP.Play(true);
        }
        else
        {
            // From rest, a full-length slide starts at the opposite end.
            if (active)
            {
                this.TP.onFinished = (tween) =>
                {
                    this._collider.enabled = true;
                    this.TP.onFinished = null;
                };

                this.TP.from = this._to;
                this.TP.to = this._from;
            }
            else
            {
                this.TP.onFinished = (tween) =>
                { this.TP.onFinished = null; };

                this.TP.from = this._from;
                this.TP.to = this._to;
            }

            this.TP.duration = this._duration;
            this.TP.Reset();
            this.TP.Play(true);
        }
    }
}
