/*
 * Routes the energy shop's close and refill buttons to the pop-up; each handler is bound by button
 * name during base init.
 */
using UnityEngine;

public class EnergyShopPopUpButtonManager : AbstractPopUpButtonManager
{
	private EnergyShopPopUp _popUp;
	public EnergyShopPopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<EnergyShopPopUp> ();
	}

	void btnCloseClick(PopUpBaseButton btn) {
		_popUp.close ();
	}

	void btnRefillClick(PopUpBaseButton btn) {
		_popUp.refill ();
	}
}
