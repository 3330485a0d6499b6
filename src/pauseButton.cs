/*
 * Opens the pause pop-up with a click sound, a left swipe and a translucent black shadow, either
 * on click or on NativeBackPrefix.
 */
using UnityEngine;

public class pauseButton : MonoBehaviour {
	void OnEnable() {
		// The handler is registered only while the button is enabled, so a disabled button ignores
		// the back event.
		EventDispatcher.Instance.AddEventHandler ("NativeBackPrefix", openPause);
	}
	void OnDisable() {
		EventDispatcher.Instance.RemoveEventHandler ("NativeBackPrefix", openPause);
	}
	void OnClick() {
		openPause(new System.EventArgs());
	}
	void openPause(System.EventArgs eventArgs) {
		SoundController.SoundPlay ("menu_button", false, false);
		PopUpShowEventArgs args = new PopUpShowEventArgs();
		args.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
		args.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
		args.colorShadow = new Color32(0, 0, 0,180);
		
		PopUpManager.Instance.Open("Pause", args);
	}
}
