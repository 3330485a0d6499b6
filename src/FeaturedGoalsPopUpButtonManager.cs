/*
 * Routes the featured goals pop-up's try button to the featured level and its close button to
 * close; both are bound by name in base init.
 */
using UnityEngine;

public class FeaturedGoalsPopUpButtonManager : AbstractPopUpButtonManager
{
	private FeaturedGoalsPopUp _popUp;
	public FeaturedGoalsPopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<FeaturedGoalsPopUp> ();
	}
	
	void btnFeaturedTryClick(PopUpBaseButton btn) {
		_popUp.goToFeaturedLevel ();
	}
	
	void btnCloseClick(PopUpBaseButton btn) {
		_popUp.close ();
	}
}
