using UnityEngine;

public class LevelShopPopUpButtonManager : AbstractPopUpButtonManager
{
	private LevelShopPopUp _popUp;
	public LevelShopPopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<LevelShopPopUp> ();
	}

	void btnPlayClick(PopUpBaseButton btn) {
		_popUp.play ();
	}

	void btnInfoClick(PopUpBaseButton btn) {
		_popUp.openBoostsInfo ();
	}

	void btnCloseClick(PopUpBaseButton btn) {
		_popUp.close ();
	}

	/// <summary>
	/// A boost slot (LevelShopBoostButton): ticking pays for the boost, unticking gives the price back.
	/// Free and empty slots have their collider off.
	/// </summary>
	void btnBoostClick(PopUpBaseButton btn) {
		LevelShopBoostButton realBtn = (LevelShopBoostButton)btn;
		Boost boost = realBtn.boostInfo;
		if (realBtn.boostBuyed) {
			CommonController.Instance.returningCurrencyAmountForBoost (boost);
			realBtn.switchTickBuying ();
		}
		else if (CommonController.Instance.checkCurrencyAmountForBoost (boost)) {
			CommonController.Instance.debitCurrencyAmountForBoost (boost);
			realBtn.switchTickBuying ();
		}
		else {
			CommonController.Instance.showWinOutOf (boost, true);
		}
	}
}
