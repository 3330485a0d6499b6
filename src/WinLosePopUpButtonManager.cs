/*
 * Forwards next, repeat and close clicks to the WinLosePopUp that init fetches from the popup
 * object, so init must run first.
 */
using UnityEngine;

public class WinLosePopUpButtonManager : AbstractPopUpButtonManager
{
	private WinLosePopUp _popUp;
	public WinLosePopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<WinLosePopUp> ();
	}

	void btnNextClick(PopUpBaseButton btn) {
		_popUp.next ();
	}

	void btnRepeatClick(PopUpBaseButton btn) {
		_popUp.repeat ();
	}

	void btnCloseClick(PopUpBaseButton btn) {
		_popUp.close ();
	}
}
