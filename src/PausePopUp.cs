/*
 * Pause menu whose goals reminder is shown and hidden with the pop-up's own animation duration.
 * Its actions close it, replay the level, go to the map, or open Setting.
 */
using UnityEngine;

public class PausePopUp : AbstractPopUp
{
	public GoalsReminder goalsReminder;

	#region init
	public override void init()
	{
		init("Pause", new AbstractPopUpButtonManager[] { 
			new PausePopUpButtonManager()
		});
	}
	#endregion


	#region process pop up data
	protected override void setUpData(PopUpShowEventArgs eventArgs) {
		goalsReminder.show (eventArgs.durationAnimation);
	}
	
	protected override void finalizeData(PopUpHideEventArgs eventArgs) {
		goalsReminder.hide (eventArgs.durationAnimation);
	}
	#endregion
	
	public void close() {
		PopUpHideEventArgs args = new PopUpHideEventArgs();
		args.popUpAnimation = PopUpHideEventArgs.PopUpAnimation.LeftSwipe;
		args.shadowAnimation = PopUpHideEventArgs.ShadowAnimation.Alpha;
		PopUpManager.Instance.Close(ID, args);
	}
	
	public void replay() {
		// Replay loads the map scene with these flags set to the selected level's number.
		GlobalDataKeeper.haveToPlayLevel = true;
		GlobalDataKeeper.numToPlayLevel = GlobalDataKeeper.runtime.selectedLevel.num;
		goToMap ();
	}

	public void goToMap() {
		GlobalDataKeeper.runtime.loadLevel(OverallConsts.SceneMap);
	}

	public void openSetting() {
		PopUpShowEventArgs args = new PopUpShowEventArgs ();
		args.popUpAnimation = PopUpShowEventArgs.PopUpAnimation.LeftSwipe;
		args.shadowAnimation = PopUpShowEventArgs.ShadowAnimation.Alpha;
		args.colorShadow = new Color32(0, 0, 0, 180);
		PopUpManager.Instance.Open("Setting", args);
	}
}
