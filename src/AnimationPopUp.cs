/*
 * Plays show and hide transitions on a pop-up by attaching NGUI tweens (position, scale, alpha) at
 * runtime, set up from the event args' animation kind and duration. Both show and hide first
 * dispatch "StartAnimationPopUp". They then either finish at once (None) or hand completion to a
 * tween's onFinished callback, which calls endAnimation. endAnimation destroys the tweens gathered
 * in forDestroy and dispatches "EndAnimationPopUp". Show tweens treat the current position and
 * scale as the resting values. Hide tweens put those values back after deactivating, so the next
 * show starts from the same place.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationPopUp : MonoBehaviour {

    /// <summary>
    /// Tweens added during a transition. Both show and hide add to this one list, and endAnimation
    /// destroys and clears everything listed.
    /// </summary>
    List<UITweener> forDestroy = new List<UITweener>();
	/// <summary>
	/// Extra distance past the scene size so a swiped pop-up is fully off screen; if WidthScene
	/// were 1024, a horizontal swipe would travel 1074.
	/// </summary>
	float _offScreenMargin	= 50.0f;

	/// <summary>
	/// With None the pop-up is activated and the end event fires in the same call. With any other
	/// kind, the end event waits for a tween to finish.
	/// </summary>
	public 	void 	show(PopUpShowEventArgs eventArgs) {
		startAnimation(eventArgs);
		switch(eventArgs.popUpAnimation) {
			case PopUpEventArgs.PopUpAnimation.None:
				gameObject.SetActive(true);
				endAnimation(eventArgs);
				break;

			case PopUpEventArgs.PopUpAnimation.LeftSwipe:
			case PopUpEventArgs.PopUpAnimation.RightSwipe:
			case PopUpEventArgs.PopUpAnimation.UpSwipe:
			case PopUpEventArgs.PopUpAnimation.DownSwipe:
				var fromPos 	= transform.localPosition;
				var toPos 		= transform.localPosition;
				if(eventArgs.popUpAnimation == PopUpEventArgs.PopUpAnimation.LeftSwipe) {
					// Starts one scene width plus _offScreenMargin to the left and slides back to the
					// current position, which must already be the resting place.
					fromPos 	= transform.localPosition - new Vector3(PopUpConsts.WidthScene + _offScreenMargin, 0, 0);
					toPos 		= transform.localPosition;
				} else if(eventArgs.popUpAnimation == PopUpEventArgs.PopUpAnimation.RightSwipe) {
					fromPos 	= transform.localPosition + new Vector3(PopUpConsts.WidthScene + _offScreenMargin, 0, 0);
					toPos 		= transform.localPosition;
				} else if(eventArgs.popUpAnimation == PopUpEventArgs.PopUpAnimation.UpSwipe) {
					// UpSwipe starts above the resting place, since positive y is up in local
					// space, and DownSwipe starts below it.
					fromPos 	= transform.localPosition + new Vector3(0, PopUpConsts.HeightScene + _offScreenMargin, 0);
					toPos 		= transform.localPosition;
				} else if(eventArgs.popUpAnimation == PopUpEventArgs.PopUpAnimation.DownSwipe) {
					fromPos 	= transform.localPosition - new Vector3(0, PopUpConsts.HeightScene + _offScreenMargin, 0);
					toPos 		= transform.localPosition;
				}

				// A fresh tween is added on each call and registered in forDestroy, so
				// endAnimation removes it once it completes.
				var TP              = 	gameObject.AddComponent<TweenPosition>();
					TP.duration     =   eventArgs.durationAnimation;
					TP.method       =   UITweener.Method.EaseInOut;
					TP.from         =   fromPos;
					TP.to           =   toPos;
					forDestroy.Add(TP);

				// The object is activated before play so the tween component can update.
				gameObject.SetActive(true);
				// Completion of the position tween is the only signal that ends this transition.
				TP.onFinished 	= 	delegate (UITweener tween){
				endAnimation(eventArgs);
				};
				TP.Play(true);
				TP.enabled 		= 	true;
				break;
                
			case PopUpEventArgs.PopUpAnimation.IncScaleWithAlpha:
			case PopUpEventArgs.PopUpAnimation.DecScaleWithAlpha:
				Vector3 fromScale 	= transform.localScale;
				Vector3 toScale 	= transform.localScale;
				if(eventArgs.popUpAnimation == PopUpEventArgs.PopUpAnimation.IncScaleWithAlpha){
					// With a resting scale of 1, IncScaleWithAlpha starts at 1 / 2.5 = 0.4 and
					// grows back. DecScaleWithAlpha starts at 2.5 and shrinks back.
					fromScale 	    = transform.localScale / 2.5f;
					toScale	 	    = transform.localScale;
				}else if(eventArgs.popUpAnimation == PopUpEventArgs.PopUpAnimation.DecScaleWithAlpha){
					fromScale 	    = transform.localScale * 2.5f;
					toScale	 	    = transform.localScale; 
				}

                gameObject.SetActive(true);
                var TS          =   gameObject.AddComponent<TweenScale>();
                    TS.duration =   eventArgs.durationAnimation;
                    TS.method   =   UITweener.Method.EaseInOut;
                    TS.from     =   fromScale;
                    TS.to       =   toScale;
                    forDestroy.Add(TS);

				// Only the scale tween ends the transition. The alpha tween shares its duration
				// and is destroyed with it in endAnimation.
				TS.onFinished 	= 	delegate (UITweener tween){
					endAnimation(eventArgs);
				};
				TS.Play(true);
				
				var TA 			= 	gameObject.AddComponent<TweenAlpha>();
				TA.duration 	= 	eventArgs.durationAnimation;
				TA.method 		= 	UITweener.Method.EaseInOut;
				TA.from 		= 	0.0f;
				TA.to 			= 	1.0f;
			    forDestroy.Add(TA);
				TA.Play(true);
				break;
		}
	}

	/// <summary>
	/// Mirrors show: tweens move or scale away from the current values, and onFinished deactivates
	/// the pop-up and puts the original values back.
	/// </summary>
	public	void 	hide(PopUpHideEventArgs eventArgs) {
		startAnimation(eventArgs);
		switch(eventArgs.popUpAnimation) {
			case PopUpEventArgs.PopUpAnimation.None:
			gameObject.SetActive(false);
			endAnimation(eventArgs);
			break;

			case PopUpEventArgs.PopUpAnimation.LeftSwipe:
			case PopUpEventArgs.PopUpAnimation.RightSwipe:
			case PopUpEventArgs.PopUpAnimation.UpSwipe:
			case PopUpEventArgs.PopUpAnimation.DownSwipe:
				var fromPos 	= transform.localPosition;
				var toPos 		= transform.localPosition;
				if(eventArgs.popUpAnimation == PopUpEventArgs.PopUpAnimation.LeftSwipe) {
					fromPos 	= transform.localPosition;
					toPos 		= transform.localPosition - new Vector3(PopUpConsts.WidthScene + _offScreenMargin, 0, 0);
				} else if(eventArgs.popUpAnimation == PopUpEventArgs.PopUpAnimation.RightSwipe) {
					fromPos 	= transform.localPosition;
					toPos 		= transform.localPosition + new Vector3(PopUpConsts.WidthScene + _offScreenMargin, 0, 0);
				} else if(eventArgs.popUpAnimation == PopUpEventArgs.PopUpAnimation.UpSwipe) {
					fromPos 	= transform.localPosition;
					toPos 		= transform.localPosition + new Vector3(0, PopUpConsts.HeightScene + _offScreenMargin, 0);
				} else if(eventArgs.popUpAnimation == PopUpEventArgs.PopUpAnimation.DownSwipe) {
					fromPos 	= transform.localPosition;
					toPos 		= transform.localPosition - new Vector3(0, PopUpConsts.HeightScene + _offScreenMargin, 0);
				}

				var TP 		    = gameObject.AddComponent<TweenPosition>();
				
				TP.duration     =   eventArgs.durationAnimation;
				TP.method 	    =   UITweener.Method.EaseInOut;
				TP.from 	    =   fromPos;
				TP.to 		    =   toPos;
			    forDestroy.Add(TP);
				
				TP.onFinished = delegate (UITweener tween)  {
					gameObject.SetActive(false);
					// TP.from holds the resting position taken before the slide. Snapping back to
					// it lets the next show compute its offsets from the same place.
					transform.localPosition = TP.from;
					endAnimation(eventArgs);
				};
				
				TP.Play(true);
				TP.enabled = true;
				break;

            case PopUpEventArgs.PopUpAnimation.IncScaleWithAlpha:
			case PopUpEventArgs.PopUpAnimation.DecScaleWithAlpha:
				Vector3 fromScale 	= transform.localScale;
				Vector3 toScale 	= transform.localScale;
				// On hide, IncScaleWithAlpha shrinks to 0.4 of the current scale and
				// DecScaleWithAlpha grows to 2.5 times, each the reverse of its show motion.
				if(eventArgs.popUpAnimation == PopUpEventArgs.PopUpAnimation.IncScaleWithAlpha){
					fromScale 	    = transform.localScale;
					toScale	 	    = transform.localScale / 2.5f;
				}else if(eventArgs.popUpAnimation == PopUpEventArgs.PopUpAnimation.DecScaleWithAlpha){
                    fromScale 	    = transform.localScale;
                    toScale	 	    = transform.localScale * 2.5f;
                }
                // The object is activated so the tweens run even when hiding a pop-up that is
                // currently inactive.
                gameObject.SetActive(true);
                // Fades from opaque to transparent while the scale tween runs.
                var TA      =   gameObject.AddComponent<TweenAlpha>();
                    TA.duration =   eventArgs.durationAnimation;
                    TA.method   =   UITweener.Method.EaseInOut;
                    TA.from     =   1.0f;
                    TA.to       =   0.0f;
                    forDestroy.Add(TA);
                TA.Play(true);

                var TS      =   gameObject.AddComponent<TweenScale>();
                    TS.duration =   eventArgs.durationAnimation;
                    TS.method   =   UITweener.Method.EaseInOut;
                    TS.from     =   fromScale;
                    TS.to       =   toScale;
                    forDestroy.Add(TS);
                // After deactivating, the scale and the UIPanel alpha are restored to their
                // starting values. This expects a UIPanel on this same object.
                TS.onFinished = delegate (UITweener tween)  {
					gameObject.SetActive(false);
					transform.localScale = TS.from;
					transform.GetComponent<UIPanel>().alpha = TA.from;
					endAnimation(eventArgs);
				};
				TS.Play(true);
				break;
		}
	}
    /// <summary>
    /// Listeners hear of the transition before any tween is created.
    /// </summary>
    private void startAnimation(PopUpEventArgs eventArgs) {
		EventDispatcher.Instance.Dispatch("StartAnimationPopUp", eventArgs);
    }
    /// <summary>
    /// Destroy is deferred to the end of the frame, so destroying inside the foreach does not
    /// disturb the loop. The list is cleared afterwards so the next transition starts empty.
    /// </summary>
    private void endAnimation(PopUpEventArgs eventArgs) {
        foreach (var forDestroyItem in forDestroy)
        {
            Destroy(forDestroyItem);
        }
        forDestroy.Clear();
        EventDispatcher.Instance.Dispatch("EndAnimationPopUp", eventArgs);
    }
}
