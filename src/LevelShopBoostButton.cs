/*
 * Drives one boost slot in the level shop. init fills the slot from a Boost, and a slot of type
 * EMPTY becomes a locked, unclickable icon. Each tap toggles a tick that adds or removes a
 * matching boost in the selected level's buyedBoosts list and greys the icon. makeFree pre-ticks
 * the slot and disables further taps.
 */
using System;
using UnityEngine;

public class LevelShopBoostButton : PopUpBaseButton
{
	public UILabel _labelPrice;
	public UISprite _spriteCheckmark;
	public UISprite _spriteCurrency;
	public UISprite _spriteBoost;
	private bool _buyed;
	private int _indexLevel;
	private Boost _boost;
	
	public bool boostBuyed
	{
		get
		{
			return this._buyed;
		}
	}
	
	public Boost boostInfo
	{
		get
		{
			return this._boost;
		}
	}
	
	public void init(Boost boost, int indexLevel)
	{
		this._buyed = false;
		this._boost = boost;
		this._indexLevel = indexLevel;
		this.setUpBtn();
	}
	
	public void makeFree()
	{
		// Ticking before the collider is disabled leaves the free boost recorded as bought, and it
		// can no longer be unticked by tapping.
		this.switchTickBuying();
		this._labelPrice.text = "free";
		base.collider.enabled = false;
	}
	
	private void setUpBtn()
	{
		// Only a real boost gets a collider, a currency icon and a price; an EMPTY slot shows the
		// lock sprite instead.
		bool hasBoost = this._boost.getType() != BoostInfo.Type.EMPTY;
		base.collider.enabled = hasBoost;
		// Resets the tint and the checkmark because the same button is re-initialised each time
		// the shop opens.
		this._spriteBoost.color = new Color(1f, 1f, 1f, 1f);
		this._spriteCheckmark.enabled = false;
		this._spriteCurrency.enabled = hasBoost;
		this._labelPrice.enabled = hasBoost;
		if (hasBoost)
		{
			if (this._boost.getCurrency() == BoostInfo.CurrencyType.Bananas)
			{
				this._spriteCurrency.spriteName = "Level-credits-banan";
			}
			else
			{
				this._spriteCurrency.spriteName = "Level-credits-pearl";
			}
			this._spriteCurrency.MakePixelPerfect();
			this._labelPrice.text = this._boost.getPrice().ToString();
			this._spriteBoost.spriteName = this._boost.getSpriteNameOnShop();
			this._spriteBoost.MakePixelPerfect();
		}
		else
		{
			this._spriteBoost.spriteName = "Level-Lock";
			this._spriteBoost.MakePixelPerfect();
		}
	}
	
	public void switchTickBuying()
	{
		this._buyed = !this._buyed;
		this._spriteCheckmark.enabled = this._buyed;
		// The list entry is always built with Gems currency and 8, whatever this slot's own
		// currency and price are.
		Boost item = BoostFactory.createBoost(this._boost.getType(), BoostInfo.CurrencyType.Gems, 8);
		if (this._buyed)
		{
			GlobalDataKeeper.runtime.levels[this._indexLevel].buyedBoosts.Add(item);
			this._spriteBoost.color = new Color(0.62f, 0.62f, 0.62f, 1f);
		}
		else
		{
			GlobalDataKeeper.runtime.levels[this._indexLevel].buyedBoosts.Remove(item);
			this._spriteBoost.color = new Color(1f, 1f, 1f, 1f);
		}
	}
}
