/*
 * Sends the boosts info pop-up's close button to its close method; base init binds btnCloseClick
 * by button name.
 */
using UnityEngine;

public class BoostsInfoPopUpButtonManager : AbstractPopUpButtonManager
{
	private BoostsInfoPopUp _popUp;
	public BoostsInfoPopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<BoostsInfoPopUp> ();
	}

	void btnCloseClick(PopUpBaseButton btn) {
		_popUp.close ();
	}
}
