using UnityEngine;

public class MapPopUpButtonManager : AbstractPopUpButtonManager
{
	private MapPopUp _popUp;
	public MapPopUpButtonManager() {
	}
	
	public override void init(GameObject go) {
		base.init (go);
		_popUp = go.GetComponent<MapPopUp> ();
	}

	/// <summary>
	/// Every island is a LevelPackButton named btnLevelPack_NN (LevelPacksController gives the indexes by name order).
	/// </summary>
	void btnLevelPackClick(PopUpBaseButton btn) {
		LevelPackButton realBtn = (LevelPackButton)btn;
		_popUp.openLevelPack(realBtn.levelPack);
	}
}
