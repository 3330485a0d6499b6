/*
 * Shows energy out of 5 with a countdown to the next point. On refill it either spends PriceRefill
 * gems to set energy to 5, saves and closes, or, when gems fall short, opens the out-of-currency
 * window and stays open.
 */
using System;
using UnityEngine;
using com.daltarix.madagascar.flurry;

/// <summary>
/// Refills the energy to full for pearls, as the legacy WinOutOf energy panel does.
/// </summary>
public class EnergyShopPopUp : AbstractPopUp
{
	public UILabel labelCount;
	public UILabel labelTimer;
	public UILabel labelPrice;

	public const int PriceRefill = 20;

	public override void init()
	{
		init("EnergyShop", new EnergyShopPopUpButtonManager());
		labelPrice.text = PriceRefill.ToString();
	}

	public void close()
	{
		PopUpHideEventArgs args = new PopUpHideEventArgs();
		args.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
		args.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
		PopUpManager.Instance.Close(ID, args);
	}

	public void refill()
	{
		// Exactly PriceRefill gems is enough: 20 gems leaves 0.
		if (GlobalDataKeeper.runtime.gems < PriceRefill)
		{
			// Offers the pearls that are short, priced as a boost would be.
			CommonController.Instance.showWinOutOf(new Boost(BoostInfo.Type.EMPTY, BoostInfo.CurrencyType.Gems, PriceRefill), true);
			return;
		}
		FlurryHandler.Instance.BuyEnergy();
		GlobalDataKeeper.runtime.gems -= PriceRefill;
		GlobalDataKeeper.runtime.energy = 5;
		GlobalDataKeeper.runtime.Save();
		close();
	}

	void Update()
	{
		labelCount.text = "You Have\n" + GlobalDataKeeper.runtime.energy + "/5";
		if (GlobalDataKeeper.runtime.energy == 5)
		{
			labelTimer.text = string.Empty;
			return;
		}
		// Time left is the recharge period minus the time since the last gain: a 10-minute period
		// with 7:30 elapsed leaves 2:30, shown as +1 in 02:30.
		TimeSpan left = GlobalDataKeeper.runtime.time_energyRecharge - DateTime.Now.Subtract(GlobalDataKeeper.runtime.time_lastEnergyGain);
		// Clamped so an overdue recharge shows 00:00 instead of negative numbers.
		if (left < TimeSpan.Zero)
			left = TimeSpan.Zero;
		labelTimer.text = "+1 in " + ((int)left.TotalMinutes).ToString("D2") + ":" + left.Seconds.ToString("D2");
	}
}
