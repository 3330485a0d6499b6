using UnityEngine;

public class RateItPopUpButtonManager : AbstractPopUpButtonManager
{
	private RateItPopUp _popUp;
	public RateItPopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<RateItPopUp> ();
	}

	void btnRateUsClick(PopUpBaseButton btn) {
		_popUp.rateUs ();
		_popUp.close ();
	}

	void btnLaterClick(PopUpBaseButton btn) {
		_popUp.showLater ();
		_popUp.close ();
	}

	/// <summary>
	/// Closing puts the prompt off too, as in the legacy WinRateIt; else it comes back on every map visit.
	/// </summary>
	void btnCloseClick(PopUpBaseButton btn) {
		btnLaterClick (btn);
	}
}
