/*
 * Forwards play and sign-in clicks to the SplashMenuPopUp that init fetches from the popup object,
 * so init must run first.
 */
using UnityEngine;

public class SplashMenuPopUpButtonManager : AbstractPopUpButtonManager
{
	private SplashMenuPopUp _popUp;
	public SplashMenuPopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<SplashMenuPopUp> ();
	}

	void btnPlayClick(PopUpBaseButton btn) {
		_popUp.play ();
	}

	void btnSignInClick(PopUpBaseButton btn) {
		_popUp.signin ();
	}
}
