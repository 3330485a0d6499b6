/*
 * Pushes a bubble away from a point and back again with a two-leg tween. getRepulsion sets an
 * ease-out move away. Its finish callback swaps the endpoints, plays an ease-in return and then
 * clears itself, so the cycle runs only once.
 */
using UnityEngine;

public class RepulsionBubble  {
    public void getRepulsion(Bubble bubble, Vector3 spring, float force) {
        var tween = bubble.gameObject.GetComponent<TweenPosition>();
        if (tween == null) {
            tween = bubble.gameObject.AddComponent<TweenPosition>();
        }
        
        tween.from = bubble.transform.localPosition;
        // The displacement is a tenth of the offset from spring, times force. Example: from (10,0)
        // with spring (0,0) and force 2, the target is (12,0).
        tween.to = tween.from + ((tween.from - spring) / 10) * force;

        tween.duration = 0.07f;
        tween.method = UITweener.Method.EaseOut;

        tween.Reset();
        tween.enabled = true;
        tween.onFinished = OnTPFinishedRepulsion;
    }

    private void OnTPFinishedRepulsion(UITweener tween) {
        var finishedTween = (TweenPosition)tween;
        var temp = finishedTween.from;
        finishedTween.from = finishedTween.to;
        finishedTween.to = temp;
        finishedTween.method = UITweener.Method.EaseIn;
        finishedTween.Reset();
        finishedTween.enabled = true;
        // Clearing the callback stops the return leg from starting another cycle when it finishes.
        finishedTween.onFinished = null;
    }
}
