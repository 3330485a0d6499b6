/*
 * Routes the goals complete close button to tryClose rather than close; the handler is bound by
 * button name in base init.
 */
using UnityEngine;

public class GoalsCompletePopUpButtonManager : AbstractPopUpButtonManager
{
	private GoalsCompletePopUp _popUp;
	public GoalsCompletePopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<GoalsCompletePopUp> ();
	}
	
	void btnCloseClick(PopUpBaseButton btn) {
		_popUp.tryClose ();
	}
}
