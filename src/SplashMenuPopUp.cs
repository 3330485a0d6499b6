using UnityEngine;

public class SplashMenuPopUp : AbstractPopUp {
	System.Action _loadingGameSceen;

	#region init
	public override void init()
	{
		init("SplashMenu", new AbstractPopUpButtonManager[] { 
			new SplashMenuPopUpButtonManager()
		});
	}
	#endregion

	#region process pop up data
	protected override void setUpData(PopUpShowEventArgs eventArgs) {
		PopUpSplashMenuShowEventArgs args = eventArgs as PopUpSplashMenuShowEventArgs;
		_loadingGameSceen = args.loadingGameSceen;
	}
	
	/// <summary>
	/// Left empty so this popup is not rescaled.
	/// </summary>
	protected override void setUpScale() {
	}
	#endregion
	
	public void play() {
		_loadingGameSceen ();
	}
	
	public void signin() {
		// A new handler is added on every tap and none is ever removed, so repeated taps leave
		// several handlers that each load the game scene.
		FacebookHandler.Instance._EndLoading += () => {
			if(GlobalDataKeeper.runtime.isSignedIn) {
				_loadingGameSceen ();
			}
		};
		FacebookHandler.Instance.tryLogin();
	}
}
