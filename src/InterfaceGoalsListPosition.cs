/*
 * Rolls the goals list's first child between an open spot at z -5 and a closed spot 190 units
 * lower, while turning the toggle button between 0 and 180 degrees. Both tweens are reused: init
 * sets them to the open state without animating, and each showOrHide swaps their from and to
 * values and plays them again, so the direction flips on every call. The button's collider is off
 * during the roll and is turned back on by the position tween's finish callback.
 */
using System.Linq;
using UnityEngine;

public class InterfaceGoalsListPosition : MonoBehaviour
{
    private TweenPosition _tweenPosition;
    private TweenRotation _tweenRotation;
    private PopUpBaseButton _btnTurnPopUp;

    private float _duration = 0.5f;

    private readonly Vector3 PositionOpen = Vector3.zero - new Vector3(0f, 0f, 5f);
    private readonly Vector3 PositionClose = -(new Vector3(0f, 190, 0) + new Vector3(0, 0, 5));

    public void init(PopUpBaseButton btnTurnPopUp)
    {
        this._btnTurnPopUp = btnTurnPopUp;
        this._btnTurnPopUp.GetComponent<BoxCollider>().enabled = true;

        this._tweenPosition = this.transform.GetChild(0).GetComponent<TweenPosition>();
        // Tweens are created only once; a repeat init only resets their end points, so the
        // duration, easing and finish callback stay as first set.
        if (this._tweenPosition == null)
        {
            this._tweenPosition = this.transform.GetChild(0).gameObject.AddComponent<TweenPosition>();
            this._tweenPosition.duration = this._duration;
            this._tweenPosition.method = UITweener.Method.EaseInOut;
            this._tweenPosition.onFinished = this.OnFinishAnimation;
        }
        this._tweenPosition.to = this.PositionOpen;
        this._tweenPosition.from = this.PositionClose;

        this._tweenRotation = this._btnTurnPopUp.GetComponent<TweenRotation>();
        if (this._tweenRotation == null)
        {
            this._tweenRotation = this._btnTurnPopUp.gameObject.AddComponent<TweenRotation>();
            // The rotation waits 0.05 s and lasts 0.4 s, so it runs inside the 0.5 s move and ends
            // 0.05 s before it.
            this._tweenRotation.delay = this._duration * 0.1f;
            this._tweenRotation.duration = this._duration - this._tweenRotation.delay * 2;
            this._tweenRotation.method = UITweener.Method.EaseInOut;
        }
        this._tweenRotation.to = new Vector3(0, 0, 0);
        this._tweenRotation.from = new Vector3(0, 0, 180);

        this._tweenPosition.enabled = false;
        this._tweenRotation.enabled = false;

        // The list and the button are snapped to the open state without animating.
        this._tweenPosition.transform.localPosition = this._tweenPosition.to;
        this._tweenRotation.transform.localRotation = Quaternion.Euler(this._tweenRotation.to);
    }

    public bool isOpen()
    {
        if (this._tweenPosition == null)
        {
            return false;
        }

        // After a swap, "to" holds the target, so this is true while the list is rolling toward
        // open as well as once it is there.
        return this._tweenPosition.to == this.PositionOpen;
    }

    public void showOrHide()
    {
        // Taps on the toggle are blocked until the position tween's finish callback turns the
        // collider back on.
        this._btnTurnPopUp.GetComponent<BoxCollider>().enabled = false;

        this.swapTweens();

        this._tweenPosition.Reset();
        this._tweenPosition.Play(true);

        this._tweenRotation.Reset();
        this._tweenRotation.Play(true);
    }

    private void OnFinishAnimation(UITweener tween)
    {
        this._btnTurnPopUp.GetComponent<BoxCollider>().enabled = true;
    }

    private void swapTweens()
    {
        Vector3 temp = this._tweenRotation.from;
        this._tweenRotation.from = this._tweenRotation.to;
        this._tweenRotation.to = temp;

        temp = this._tweenPosition.from;
        this._tweenPosition.from = this._tweenPosition.to;
        this._tweenPosition.to = temp;
    }

}
