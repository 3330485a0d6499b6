/*
 * Rate prompt whose actions write a level threshold to the RateItShower preference: showLater
 * moves it past the current level, and rateUs opens the app's store page and sets it to 0.
 */
using UnityEngine;

public class RateItPopUp : AbstractPopUp
{
	#region init
	public override void init()
	{
		init("RateIt", new AbstractPopUpButtonManager[] { 
			new RateItPopUpButtonManager()
		});
	}
	#endregion


	public void showLater () {
		int upBorderForNextRateIt = PlayerPrefs.GetInt("RateItShower", 10);
		// Adds two packs of levels at a time until the threshold is above levelToPlay.num; the
		// default of 10 applies when nothing is stored.
		while (upBorderForNextRateIt <= GlobalDataKeeper.runtime.levelToPlay.num) {
			upBorderForNextRateIt += 2 * OverallConsts.CountLevelsInPack;
		}
		PlayerPrefs.SetInt("RateItShower", upBorderForNextRateIt);
		PlayerPrefs.Save();
	}

	public void rateUs() {
		string url;
		if (AmazonChecker.isAmazon ()) {
			url = "amzn://apps/android?p=" + GlobalConstants.BundleName;
		}
		else {
			url = "market://details?id=" + GlobalConstants.BundleName;
		}
		Application.OpenURL (url);
		PlayerPrefs.SetInt("RateItShower", 0);
		PlayerPrefs.Save();
	}

	public void close() {
		PopUpHideEventArgs args = new PopUpHideEventArgs();
		args.popUpAnimation = PopUpHideEventArgs.PopUpAnimation.LeftSwipe;
		args.shadowAnimation = PopUpHideEventArgs.ShadowAnimation.Alpha;
		PopUpManager.Instance.Close(ID, args);
	}
}
