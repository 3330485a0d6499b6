/*
 * Sends the goals reward pop-up's close button to its close method; base init binds btnCloseClick
 * by button name.
 */
using UnityEngine;

public class GoalsRewardPopUpButtonManager : AbstractPopUpButtonManager
{
	private GoalsRewardPopUp _popUp;
	public GoalsRewardPopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<GoalsRewardPopUp> ();
	}
	
	void btnCloseClick(PopUpBaseButton btn) {
		_popUp.close ();
	}
}
