/*
 * Scrolls the bubble grid with TweenPosition tweens toward the position GridElementsPosition
 * computes for the current grid. The two scroll moves, scrollDown and the up-then-back sequence,
 * tween CommonParent. They dispatch EnableTouchBlock while running and DisableTouchBlock when
 * done, and an OnClickTouchBlock tap meanwhile speeds up the active tween. updateScroll and
 * updateScrollImidiate move GridObject directly and are neither tracked nor sped up. init must run
 * first so the grid controller is set.
 */
using System;
using UnityEngine;

public class GridScroller : MonoBehaviour
{
		/// <summary>
		/// Base scroll speed in local units per second; each duration is a distance divided by
		/// this.
		/// </summary>
		private const float SpeedScroll = 200.0f;
    public GameObject CommonParent;
    public GameObject BottomObjects;
    public GameObject GridObject;

		private BubblesGridController _gridController;
		private TweenPosition _curTween;
		/// <summary>
		/// Speed of the active tween: taps double it, and each new move resets it to the base
		/// speed.
		/// </summary>
		private float _newSpeedScroll;

		private Action _completeScrollDown;
	
		/// <summary>
		/// The tap handler is registered only while the component is enabled.
		/// </summary>
		void OnEnable() 
		{
				EventDispatcher.Instance.AddEventHandler("OnClickTouchBlock", upSpeed);
		}

	 	void OnDisable() 
		{
				EventDispatcher.Instance.RemoveEventHandler("OnClickTouchBlock", upSpeed);
		}

		/// <summary>
		/// Puts GridObject back at the origin and places BottomObjects at the screen-bottom offset
		/// minus the grid's target position.
		/// </summary>
		public void init(BubblesGridController gridController)
    {
        _gridController = gridController;

        GridObject.transform.localPosition = Vector3.zero;

        GridElementsPosition gridElementsPosition = new GridElementsPosition();
        Vector2 deltaPos = 
					new Vector2(0f, GameScreenConsts.HeightLemur / 2f - GameScreenConsts.HeightScene / 2f + GameScreenConsts.DistanceBetweenBotAndScreen)
					- gridElementsPosition.getGridPosition(_gridController);
        BottomObjects.transform.localPosition = deltaPos;
    } 

    public void scrollDown(Action completeHandler) 
		{
			EventDispatcher.Instance.Dispatch("EnableTouchBlock", new EventArgs());

			_newSpeedScroll = SpeedScroll;

      GridElementsPosition gridElementsPosition = new GridElementsPosition();
			Vector2 newCommonPosition = gridElementsPosition.getGridPosition(_gridController);
      _completeScrollDown = completeHandler;

			// The duration is the signed vertical distance divided by the base speed, so 400 units
			// up takes 2 seconds.
			TweenPosition tween = TweenPosition.Begin(CommonParent, (newCommonPosition.y - CommonParent.transform.localPosition.y) / SpeedScroll, newCommonPosition);
      tween.onFinished = onFinishedScrollDown;
			_curTween = tween;
    }

    private void onFinishedScrollDown(  UITweener tween )
    {
				_curTween = null;

				// The scrolled offset moves into GridObject and BottomObjects, and CommonParent
				// returns to zero for the next scroll.
				Vector3 deltaPos = CommonParent.transform.localPosition;
        GridObject.transform.localPosition += deltaPos;
        BottomObjects.transform.localPosition += deltaPos;
        CommonParent.transform.localPosition = Vector3.zero;
			
				UnityEngine.Object.Destroy(tween);

				// The callback is cleared after one call, and the touch block is lifted only after
				// the callback has run.
				if (_completeScrollDown != null)
				{
						_completeScrollDown();
						_completeScrollDown = null;
				}

        EventDispatcher.Instance.Dispatch("DisableTouchBlock", new EventArgs());
    }

    public void scrollUpAndBackDown() 
		{
			EventDispatcher.Instance.Dispatch("EnableTouchBlock", new EventArgs());

			_newSpeedScroll = SpeedScroll;

			// The upward scroll starts after 0.3 seconds, with the touch block already on.
			Invoke("delayScrollingUpAndBack", 0.3f);
    }

		private void delayScrollingUpAndBack()
		{
			GridElementsPosition gridElementsPosition = new GridElementsPosition();
			Vector2 forwardGridPosition = gridElementsPosition.getGridPosition(_gridController);
			// The target is a third of the screen height past the grid position, with y forced
			// negative whatever its sign.
			forwardGridPosition -= new Vector2(0f, GameScreenConsts.HeightScene / 3f);
			forwardGridPosition = new Vector2(forwardGridPosition.x, -Math.Abs(forwardGridPosition.y));

	    TweenPosition tween = TweenPosition.Begin(CommonParent, Math.Abs(forwardGridPosition.y) / SpeedScroll, forwardGridPosition);
			tween.onFinished = onMidScrollUpAndBack;
			_curTween = tween;
		}

		private void onMidScrollUpAndBack(UITweener tween)
		{
			_newSpeedScroll = SpeedScroll;
			var tp = (TweenPosition)tween;

			// The same tween is reused for the return leg, from wherever it stopped back to zero,
			// and restarted. _curTween still refers to it, so taps keep working.
			tp.from = tp.transform.localPosition;
			tp.to = Vector3.zero;
			tp.duration = Math.Abs(tp.from.y) / SpeedScroll;
       
			tp.onFinished = onFinishedScrollUpAndBack;
			tp.Reset();
		}

    /// <summary>
    /// Unlike scrollDown, no offset is moved here, because CommonParent ends at zero.
    /// </summary>
    private void onFinishedScrollUpAndBack(  UITweener tween )
    {
				_curTween = null;

        UnityEngine.Object.Destroy(tween);

        EventDispatcher.Instance.Dispatch("DisableTouchBlock", new EventArgs());
    }

    public void updateScroll()
	  {
        GridElementsPosition gridElementsPosition = new GridElementsPosition();
        Vector2 forwardGridPosition = gridElementsPosition.getGridPosition(_gridController);

        // This tween is not stored in _curTween, so taps do not speed it up.
        float dur = Math.Abs(forwardGridPosition.y - GridObject.transform.localPosition.y) / SpeedScroll;

        TweenPosition.Begin(GridObject, dur, forwardGridPosition);				
    }
    public void updateScrollImidiate(float maxTime = 0f)
    {
        GridElementsPosition gridElementsPosition = new GridElementsPosition();
        Vector2 forwardGridPosition = gridElementsPosition.getGridPosition(_gridController);

        float dur = Math.Abs(forwardGridPosition.y - GridObject.transform.localPosition.y) / SpeedScroll;

        // A move that would take longer than maxTime jumps instantly, so with the default of 0
        // every move jumps. Example: 100 units takes 0.5 s, so maxTime 1 animates it and maxTime
        // 0.4 snaps it.
        if (dur > maxTime)
        {
            dur = 0f;
        }

        TweenPosition.Begin(GridObject, dur, forwardGridPosition);
    }
    private void upSpeed(EventArgs eventArgs) 
		{
				// Each tap doubles the speed while it is below eight times the base: 200, 400,
				// 800, 1600, then no further. The tween restarts from its current spot with a
				// duration for the remaining distance, so 300 units at 400 takes 0.75 s.
				if (_curTween != null && _newSpeedScroll < SpeedScroll * 8)
				{
						_newSpeedScroll = _newSpeedScroll * 2;
            
						_curTween.from = _curTween.transform.localPosition;
						_curTween.duration = Math.Abs(_curTween.from.y - _curTween.to.y) / _newSpeedScroll;
						_curTween.Reset();
				}
		}
}
