using UnityEngine;

public class OutOfBubblesPopUpButtonManager : AbstractPopUpButtonManager
{
	private OutOfBubblesPopUp _popUp;
	public OutOfBubblesPopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<OutOfBubblesPopUp> ();
	}

	void btnBuyClick(PopUpBaseButton btn) {
		_popUp.buy ();
	}

	/// <summary>
	/// Gives up at once, as the countdown does when it runs out.
	/// </summary>
	void btnCloseClick(PopUpBaseButton btn) {
		_popUp.close ();
		_popUp.openWinLosePopUp ();
	}
}
