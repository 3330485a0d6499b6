/*
 * Forwards buy and close clicks to the OutOfPopUp that init fetches from the popup object, so init
 * must come first.
 */
using UnityEngine;

public class OutOfPopUpButtonManager : AbstractPopUpButtonManager
{
	private OutOfPopUp _popUp;
	public OutOfPopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<OutOfPopUp> ();
	}

	void btnBuyClick(PopUpBaseButton btn) {
		_popUp.buy ();
	}

	void btnCloseClick(PopUpBaseButton btn) {
		_popUp.close ();
	}
}
