/*
 * Splash menu whose play and sign-in buttons both run the scene-loading callback from the show
 * arguments; sign-in runs it only after a successful sign-in.
 */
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
	/// Left empty, so this pop-up applies no scale change here.
	/// </summary>
	protected override void setUpScale() {
	}
	#endregion
	
	/// <summary>
	/// Needs setUpData to have run first, or the callback is null.
	/// </summary>
	public void play() {
		_loadingGameSceen ();
	}
	
	public void signin() {
		// FacebookHandler runs the end handlers once, when the sign-in ends, and then drops them.
		FacebookHandler.Instance._EndLoading += () => {
			if(GlobalDataKeeper.runtime.isSignedIn) {
				_loadingGameSceen ();
			}
		};
		FacebookHandler.Instance.tryLogin();
	}
}
