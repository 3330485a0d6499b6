using UnityEngine;

public class TutorialMapPopUpButtonManager : AbstractPopUpButtonManager
{
	private TutorialMapPopUp _popUp;
	public TutorialMapPopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<TutorialMapPopUp> ();
	}

	/// <summary>
	/// The last step closes the pop-up; the back key steps on as well.
	/// </summary>
	void btnNextClick(PopUpBaseButton btn) {
		_popUp.nextStep ();
	}

	void btnCloseClick(PopUpBaseButton btn) {
		_popUp.nextStep ();
	}
}
