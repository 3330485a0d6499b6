/*
 * Fills the three boost slots from the level's shop list, padding missing entries with empty
 * boosts, and enables the info button only when that list is non-empty. Some level numbers get one
 * slot pre-ticked for free. On close, ticked boosts are unticked and paid ones refunded; on play,
 * each ticked boost is reported to FlurryHandler.
 */
using com.daltarix.madagascar.flurry;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelShopBoostController : MonoBehaviour
{
	public PopUpBaseButton _boostInfoButton;
	public LevelShopBoostButton[] _boosts;
	
	public void init(int indexLevel)
	{
		List<Boost> shopBoosts = GlobalDataKeeper.runtime.levels[indexLevel].staticInfo.levelShopBoosts;
		// Assumes _boosts holds at least three buttons; with two shop boosts, slot 2 gets a
		// BoostEmpty and shows the lock.
		for (int i = 0; i < 3; i++)
		{
			Boost boost = (i >= shopBoosts.Count) ? new BoostEmpty() : shopBoosts[i];
			this._boosts[i].init(boost, indexLevel);
		}
		if (shopBoosts.Count == 0)
		{
			this._boostInfoButton.collider.enabled = false;
			this._boostInfoButton.sprite.color = new Color(0.62f, 0.62f, 0.62f, 1f);
		}
		else
		{
			this._boostInfoButton.collider.enabled = true;
			this._boostInfoButton.sprite.color = new Color(1f, 1f, 1f, 1f);
		}
		int freeSlot = -1;
		// Level number 7 frees slot 0, 9 frees slot 1 and 11 frees slot 2; every other level has
		// no free slot.
		if (GlobalDataKeeper.runtime.levels[indexLevel].num == 7)
		{
			freeSlot = 0;
		}
		if (GlobalDataKeeper.runtime.levels[indexLevel].num == 9)
		{
			freeSlot = 1;
		}
		if (GlobalDataKeeper.runtime.levels[indexLevel].num == 11)
		{
			freeSlot = 2;
		}
		if (freeSlot != -1)
		{
			this._boosts[freeSlot].makeFree();
		}
	}
	
	public void returningBuyedBoost()
	{
		for (int i = 0; i < this._boosts.Length; i++)
		{
			if (this._boosts[i].boostBuyed)
			{
				// Unticking takes the boost out of the level's buyedBoosts as well.
				this._boosts[i].switchTickBuying();
				// A slot made free carries the "free" label, so it is unticked without any
				// currency coming back.
				if (this._boosts[i]._labelPrice.text != "free")
					Singleton<CommonController>.Instance.returningCurrencyAmountForBoost(this._boosts[i].boostInfo);
			}
		}
	}
	
	public void onStartLevel()
	{
		for (int i = 0; i < this._boosts.Length; i++)
		{
			if (this._boosts[i].boostBuyed)
			{
				Singleton<FlurryHandler>.Instance.BuyBoost(this._boosts[i].boostInfo.getType(), "LevelMenu");
			}
		}
	}
}
