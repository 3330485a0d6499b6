/*
 * Offers extra bubbles for gems under a countdown driven by Invoke. setUpData starts a 15-second
 * timer, and buy either grants the bubbles and closes, or opens an out-of-currency window and
 * pauses the timer. When the timer runs out, the pop-up closes and opens WinLose with the score
 * and result from the show arguments. finalizeData cancels all pending Invokes, so no tick fires
 * after hiding.
 */
using UnityEngine;
using com.daltarix.madagascar.flurry;

public class OutOfBubblesPopUp : AbstractPopUp
{
	public UILabel labelTimer;

	int _countSecondsLeft;
	PopUpOutOfBubblesShowEventArgs _eventArgsOutOfBubbles;

	#region init
	public override void init()
	{
		init("OutOfBubbles", new AbstractPopUpButtonManager[] { 
			new OutOfBubblesPopUpButtonManager()
		});
	}
	#endregion


	#region process pop up data
	protected override void setUpData(PopUpShowEventArgs eventArgs) {
		_eventArgsOutOfBubbles = eventArgs as PopUpOutOfBubblesShowEventArgs;
		_countSecondsLeft = 15;
		refreshTimerLabel ();
		Invoke ("decTimer", 1f);
	}
	
	protected override void setUpScale() {
		// Scales relative to a 4:3 reference: a ratio of 16/9 from CheckerAspectRatio gives
		// (4/3)/(16/9) = 0.75 on x and y.
		float deltaAspect = (4f / 3f) / CheckerAspectRatio.getAspectRation ();
		scaleTransform.localScale = new Vector3 (deltaAspect, deltaAspect, 1);
	}
	
	protected override void finalizeData(PopUpHideEventArgs eventArgs) {
		CancelInvoke();
	}
	#endregion

	public void buy() {
		Boost boost = new BoostExtraBubbles (BoostInfo.CurrencyType.Gems, 8);
		if (CommonController.Instance.checkCurrencyAmountForBoost (boost)) {
			FlurryHandler.Instance.BuyMoreBubble ();
			CommonController.Instance.debitCurrencyAmountForBoost (boost);
			_eventArgsOutOfBubbles.birdController.addExtraBubbles(GameScreenConsts.CountExtraBubble);
			_eventArgsOutOfBubbles.completeHandler();
			close();
		}
		else {
			// Not enough gems: the countdown pauses while the out-of window is shown, and it
			// resumes through checkeOutOf.
			CommonController.Instance.showWinOutOf(boost, true);
			CancelInvoke("decTimer");
			Invoke("checkeOutOf", 1);
		}
	}

	public void close() {
		PopUpHideEventArgs args = new PopUpHideEventArgs();
		args.popUpAnimation = PopUpHideEventArgs.PopUpAnimation.None;
		args.shadowAnimation = PopUpHideEventArgs.ShadowAnimation.Alpha;
		PopUpManager.Instance.Close(ID, args);
	}

	public void openWinLosePopUp() {
		PopUpWinLoseShowEventArgs args = new PopUpWinLoseShowEventArgs();
		args.popUpAnimation = PopUpShowEventArgs.PopUpAnimation.IncScaleWithAlpha;
		args.shadowAnimation = PopUpShowEventArgs.ShadowAnimation.Alpha;
		args.colorShadow = new Color32(0, 0, 0, 180);
		args.isWin = _eventArgsOutOfBubbles.isWin;
		args.score = _eventArgsOutOfBubbles.score;
		PopUpManager.Instance.Open("WinLose", args);
	}

	#region Time logic
	void decTimer() {
		_countSecondsLeft--;
		// The label shows 15 down to 0, so the pop-up closes on the sixteenth tick, about 16
		// seconds after setUpData.
		if (_countSecondsLeft == -1) {
			close();
			openWinLosePopUp();
		}
		else {
			refreshTimerLabel ();
			Invoke("decTimer", 1);
		}
	}
	void checkeOutOf() {
		// Polls every half second until isPeek(ID) holds, then restarts the countdown from the
		// current count after 0.1 s.
		if (PopUpManager.Instance.isPeek(ID)) {
			Invoke("decTimer", 0.1f);
		}
		else {
			Invoke("checkeOutOf", 0.5f);
		}
	}
	void refreshTimerLabel() {
		labelTimer.text = _countSecondsLeft.ToString ();
	}
	#endregion
}
