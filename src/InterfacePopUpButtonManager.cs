/*
 * Routes the clicks of the map's interface bar to the InterfacePopUp on the same object: zoom
 * closes the level pack, others open settings, goals or the energy shop, and two go to the sign-in
 * and offer-wall handlers. init must run before any click, because each pop-up handler uses the
 * component it caches.
 */
using UnityEngine;
using com.daltarix.madagascar.tapjoy;

public class InterfacePopUpButtonManager : AbstractPopUpButtonManager
{
	private InterfacePopUp _popUp;
	public InterfacePopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		// Cached once here; every click handler except the sign-in and offer-wall ones calls into
		// it.
		_popUp = go.GetComponent<InterfacePopUp> ();
	}

	void btnZoomClick(PopUpBaseButton btn) {
		_popUp.closeLevelPack ();
	}

	void btnSettingClick(PopUpBaseButton btn) {
		_popUp.openSettings ();
	}

	void btnGoalsClick(PopUpBaseButton btn) {
		_popUp.openFeaturedGoals ();
	}

	void btnEnergyClick(PopUpBaseButton btn) {
		_popUp.openEnergyShop ();
	}

	void btnGoalsListCloseClick(PopUpBaseButton btn) {
		_popUp.showOrHideGoalsList ();
	}

	/// <summary>
	/// The bar hides this button once the first sign-in bonus is earned; signing out is in Settings.
	/// </summary>
	void btnFbClick(PopUpBaseButton btn) {
		// When already signed in, the click does nothing.
		if (!GlobalDataKeeper.runtime.isSignedIn)
			FacebookHandler.Instance.tryLogin ();
	}

	void btnTapJoyClick(PopUpBaseButton btn) {
		TapjoyHandler.Instance.showOfferWall ();
	}
}
