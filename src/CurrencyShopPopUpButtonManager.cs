/*
 * Routes currency shop buttons: buy buttons add the currency pack at their index, and the close
 * button closes the pop-up.
 */
using UnityEngine;

public class CurrencyShopPopUpButtonManager : AbstractPopUpButtonManager
{
	private CurrencyShopPopUp _popUp;
	public CurrencyShopPopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<CurrencyShopPopUp> ();
	}

	void btnBuyCurrencyClick(PopUpBaseButton btn) {
		// Buy buttons must be CurrencyShopButton, or the cast throws.
		CurrencyShopButton realBtn = (CurrencyShopButton)btn;
		_popUp.addCurrency(realBtn.indexButton);
	}

	void btnCloseClick(PopUpBaseButton btn) {
		_popUp.close ();
	}
}
