/*
 * Level-start popup. setUpData, given the level index in the show event args, initialises the
 * boost slots, stars, scoreboard and header, and starts the scoreboard fade. play spends one
 * energy and loads the game scene after the start animation; with no energy it opens the energy
 * shop instead. close refunds unused boosts before hiding. Touch is blocked while the opening
 * delay and the start animation run, and after opening the map tutorial popup for this level may
 * be shown.
 */
using com.daltarix.madagascar.charboost;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelShopPopUp : AbstractPopUp
{
	public UISprite _spriteEnergyOnButton;
	public LevelShopAnimationController _levelShopAnimationController;
	public LevelShopBoostController _levelShopBoostController;
	public LevelShopStarsController _levelShopStarsController;
	public LevelShopScoreboardController _levelShopScoreboardController;
	public LevelShopHeaderController _levelShopHeaderController;
	public LevelShopScoreboardAlpha _levelShopScoreboardAlpha;
	public LevelShopScoreboardScale _levelShopScoreboardScale;
	private int _indexLevel;
	
	public override void init()
	{
		this.init("LevelShop", new List<AbstractPopUpButtonManager>
		{
			new LevelShopPopUpButtonManager()
		}.ToArray());
		// The scoreboard helpers cache their panels here, once, before any setUpData call uses
		// them.
		this._levelShopScoreboardAlpha.init();
		this._levelShopScoreboardScale.init();
	}
	
	protected override void setUpData(PopUpShowEventArgs eventArgs)
	{
		Singleton<InterstitialHandler>.Instance.tryShow();
		this._spriteEnergyOnButton.spriteName = "Level-energy";
		// The cast throws if the popup is opened with anything other than
		// PopUpLevelShopShowEventArgs.
		PopUpLevelShopShowEventArgs popUpLevelShopShowEventArgs = (PopUpLevelShopShowEventArgs)eventArgs;
		this._indexLevel = popUpLevelShopShowEventArgs.indexLevel;
		// Fills the boost slots first, because the boost info and play actions read those buttons
		// later.
		this._levelShopBoostController.init(this._indexLevel);
		this._levelShopStarsController.init(this._indexLevel);
		this._levelShopScoreboardController.init(this._indexLevel);
		this._levelShopHeaderController.init(this._indexLevel);
		// The duration comes from the show args and delays when the scoreboard panel becomes fully
		// visible.
		this._levelShopScoreboardAlpha.start(popUpLevelShopShowEventArgs.durationAnimation);
	}
	
	protected override void finalizeData(PopUpHideEventArgs eventArgs)
	{
		this._levelShopScoreboardAlpha.finish();
	}
	
	protected override void setUpPosition(int layer)
	{
		base.setUpPosition(layer);
		// Aspect ratios other than these three keep y at 0.
		float y = 0f;
		if (CheckerAspectRatio.isNineBySixteen())
		{
			y = 50f;
		}
		else if (CheckerAspectRatio.isTwoByThree())
		{
			y = 72f;
		}
		else if (CheckerAspectRatio.isThreeByFour())
		{
			y = 87f;
		}
		this.scaleTransform.localPosition = new Vector3(this.scaleTransform.localPosition.x, y, this.scaleTransform.localPosition.z);
	}
	
	protected override void setUpScale()
	{
		// Other aspect ratios keep whatever scale the transform already has.
		if (CheckerAspectRatio.isNineBySixteen())
		{
			this.scaleTransform.localScale = new Vector3(0.85f, 0.85f, 1f);
		}
		else if (CheckerAspectRatio.isTwoByThree())
		{
			this.scaleTransform.localScale = new Vector3(0.9f, 0.9f, 1f);
		}
		else if (CheckerAspectRatio.isThreeByFour())
		{
			this.scaleTransform.localScale = new Vector3(0.95f, 0.95f, 1f);
		}
	}
	
	public void play()
	{
		if (GlobalDataKeeper.runtime.energy > 0)
		{
			// Reports the bought boosts and takes the energy before the delayed start, so a second
			// tap during the animation meets the reduced energy count.
			this._levelShopBoostController.onStartLevel();
			GlobalDataKeeper.runtime.energy--;
			GlobalDataKeeper.runtime.selectedLevel = GlobalDataKeeper.runtime.levels[this._indexLevel];
			base.StartCoroutine(this.startGameDelayed());
		}
		else
		{
			PopUpShowEventArgs popUpShowEventArgs = new PopUpShowEventArgs();
			popUpShowEventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
			popUpShowEventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
			popUpShowEventArgs.colorShadow = new Color32(0, 0, 0, 180);
			PopUpManager.Instance.Open("EnergyShop", popUpShowEventArgs);
		}
	}
	
	public void openBoostsInfo()
	{
		PopUpBoostsInfoShowEventArgs popUpBoostsInfoShowEventArgs = new PopUpBoostsInfoShowEventArgs();
		popUpBoostsInfoShowEventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
		popUpBoostsInfoShowEventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
		popUpBoostsInfoShowEventArgs.colorShadow = new Color32(0, 0, 0, 180);
		// Lists only the non-empty slots, each rebuilt as a Gems boost of the same type, so the
		// info popup does not depend on the slot's own price.
		popUpBoostsInfoShowEventArgs.boosts = new List<Boost>();
		LevelShopBoostButton[] boosts = this._levelShopBoostController._boosts;
		for (int i = 0; i < boosts.Length; i++)
		{
			LevelShopBoostButton levelShopBoostButton = boosts[i];
			BoostInfo.Type type = levelShopBoostButton.boostInfo.getType();
			if (type != BoostInfo.Type.EMPTY)
			{
				popUpBoostsInfoShowEventArgs.boosts.Add(BoostFactory.createBoost(type, BoostInfo.CurrencyType.Gems, 8));
			}
		}
		PopUpManager.Instance.Open("BoostsInfo", popUpBoostsInfoShowEventArgs);
	}
	
	public void close()
	{
		// Must run before closing: unticking removes the boosts from the level's buyedBoosts and
		// refunds paid ones.
		this._levelShopBoostController.returningBuyedBoost();
		PopUpHideEventArgs popUpHideEventArgs = new PopUpHideEventArgs();
		popUpHideEventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
		popUpHideEventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
		PopUpManager.Instance.Close(this.ID, popUpHideEventArgs);
	}
	
	private void OnEnable()
	{
		// Runs every time the popup object is activated, not only on the first show.
		base.StartCoroutine(this.openPopUps(0.3f));
	}
	
	private IEnumerator openPopUps(float duration)
	{
		EventDispatcher.Instance.Dispatch("EnableTouchBlock", new EventArgs());
		// Blocks touch for the given duration plus 0.1 s; with 0.3 that is 0.4 s.
		yield return new WaitForSeconds(duration + 0.1f);
		EventDispatcher.Instance.Dispatch("DisableTouchBlock", new EventArgs());
		float delayBetween = 0.35f;
		yield return base.StartCoroutine(MapScenePopUpHelper.Instance.showTutorialMapPopUp(delayBetween, this._indexLevel));
		yield break;
	}
	
	private IEnumerator startGameDelayed()
	{
		EventDispatcher.Instance.Dispatch("EnableTouchBlock", new EventArgs());
		// Waits for the start animation to finish before swapping the energy icon and loading the
		// game scene.
		yield return base.StartCoroutine(this._levelShopAnimationController.play());
		this._spriteEnergyOnButton.spriteName = "Level-energy-not";
		GlobalDataKeeper.runtime.loadLevel(OverallConsts.SceneGame, true);
		EventDispatcher.Instance.Dispatch("DisableTouchBlock", new EventArgs());
		yield break;
	}
}
