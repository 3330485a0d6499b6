/*
 * Forwards continue, FB login and close clicks to openNewLink, loginFB and close on the
 * NewLinkPopUp that init finds on the popup object.
 */
using UnityEngine;

public class NewLinkPopUpButtonManager : AbstractPopUpButtonManager
{
	private NewLinkPopUp _popUp;
	public NewLinkPopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<NewLinkPopUp> ();
	}

	void btnContinueClick(PopUpBaseButton btn) {
		_popUp.openNewLink ();
	}

	void btnFBLoginClick(PopUpBaseButton btn) {
		_popUp.loginFB ();
	}

	void btnCloseClick(PopUpBaseButton btn) {
		_popUp.close ();
	}
}
