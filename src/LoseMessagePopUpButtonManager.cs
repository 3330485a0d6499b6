/*
 * Passes close clicks to the LoseMessagePopUp that init finds on the popup object, so init must
 * run before any click.
 */
using UnityEngine;

public class LoseMessagePopUpButtonManager : AbstractPopUpButtonManager
{
	private LoseMessagePopUp _popUp;
	public LoseMessagePopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<LoseMessagePopUp> ();
	}

	void btnCloseClick(PopUpBaseButton btn) {
		_popUp.close ();
	}
}
