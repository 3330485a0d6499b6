/*
 * Forwards close, replay, map and setting clicks to the PausePopUp fetched in init. Each handler
 * only calls one method on it, so init must run before any click.
 */
using UnityEngine;

public class PausePopUpButtonManager : AbstractPopUpButtonManager
{
	private PausePopUp _popUp;
	public PausePopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<PausePopUp> ();
	}

	void btnCloseClick(PopUpBaseButton btn) {
		_popUp.close ();
	}

	void btnReplayClick(PopUpBaseButton btn) {
		_popUp.replay ();
	}

	void btnMapClick(PopUpBaseButton btn) {
		_popUp.goToMap ();
	}

	void btnSettingClick(PopUpBaseButton btn) {
		_popUp.openSetting ();
	}
}
