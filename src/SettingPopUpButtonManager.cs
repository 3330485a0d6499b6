/*
 * Forwards sound, alert, Fb and close clicks to switchSounds, switchAlerts, switchFB and close on
 * the SettingPopUp fetched in init, which must run first.
 */
using UnityEngine;

public class SettingPopUpButtonManager : AbstractPopUpButtonManager
{
	private SettingPopUp _popUp;
	public SettingPopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<SettingPopUp> ();
	}

	void btnSoundClick(PopUpBaseButton btn) {
		_popUp.switchSounds ();
	}

	void btnAlertClick(PopUpBaseButton btn) {
		_popUp.switchAlerts ();
	}

	void btnFbClick(PopUpBaseButton btn) {
		_popUp.switchFB ();
	}

	void btnCloseClick(PopUpBaseButton btn) {
		_popUp.close ();
	}
}
