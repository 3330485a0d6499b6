using UnityEngine;

public class LevelPackPopUpButtonManager : AbstractPopUpButtonManager
{
	private LevelPackPopUp _popUp;
	public LevelPackPopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<LevelPackPopUp> ();
	}

	/// <summary>
	/// Every level is a LevelButton named btnLevel_NN (LevelsController gives the indexes by name order).
	/// </summary>
	void btnLevelClick(PopUpBaseButton btn) {
		LevelButton realBtn = (LevelButton)btn;
		_popUp.openLevel(realBtn.level);
	}

	/// <summary>
	/// The pack is closed, and the map zoomed out, by the interface bar, as its zoom button does.
	/// </summary>
	void btnCloseClick(PopUpBaseButton btn) {
		MapScenePopUpHelper.Instance.Interface.closeLevelPack ();
	}
}
