/*
 * Settings panel that flips the sound and alert flags in the runtime data, shows each state in its
 * button sprite, and signs in or out through FacebookHandler. Update keeps the sign-in label in
 * step.
 */
using UnityEngine;

public class SettingPopUp : AbstractPopUp
{
	public PopUpBaseButton btnSound;
	public PopUpBaseButton btnAlert;
	public UILabel labelFb;

	#region init
	public override void init()
	{
		init("Setting", new AbstractPopUpButtonManager[] { 
			new SettingPopUpButtonManager()
		});
		// Sprites start from the stored flags, so the buttons match before any toggle.
		switchBtnSprite(btnSound, GlobalDataKeeper.runtime.isSoundOn);
		switchBtnSprite(btnAlert, GlobalDataKeeper.runtime.isAlertOn);
	}
	#endregion

	public void switchAlerts() {
		GlobalDataKeeper.runtime.isAlertOn = !GlobalDataKeeper.runtime.isAlertOn;
		switchBtnSprite (btnAlert, GlobalDataKeeper.runtime.isAlertOn);
	}

	public void switchSounds() {
		GlobalDataKeeper.runtime.isSoundOn = !GlobalDataKeeper.runtime.isSoundOn;
		switchBtnSprite (btnSound, GlobalDataKeeper.runtime.isSoundOn);
	}

	public void switchFB() {
		// The label is not changed here; Update picks up isSignedIn once it changes.
		if (!GlobalDataKeeper.runtime.isSignedIn) {
			FacebookHandler.Instance.tryLogin();
		}
		else {
			FacebookHandler.Instance.tryLogout();
		}
	}
	
	public void close() {
		PopUpHideEventArgs args = new PopUpHideEventArgs();
		args.popUpAnimation = PopUpHideEventArgs.PopUpAnimation.LeftSwipe;
		args.shadowAnimation = PopUpHideEventArgs.ShadowAnimation.Alpha;
		PopUpManager.Instance.Close(ID, args);
	}

	void Update() {
		if ((GlobalDataKeeper.runtime.isSignedIn && labelFb.text != "SIGN OUT")
			|| (!GlobalDataKeeper.runtime.isSignedIn && labelFb.text != "SIGN IN")) {
			labelFb.text = GlobalDataKeeper.runtime.isSignedIn ? "SIGN OUT" : "SIGN IN";
		}
	}

	void switchBtnSprite(PopUpBaseButton btn, bool isOn) {
		// Strips any -off suffix before adding it back, so repeated calls never stack it:
		// sound-off becomes sound when on, and sound becomes sound-off when off.
		btn.spriteName = btn.spriteName.Replace ("-off", "");
		if (!isOn)
			btn.spriteName += "-off";
	}
}
