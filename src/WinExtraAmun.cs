/*
 * Offers extra bubbles for a limited time. setUp must store the bird controller and the completion
 * callback in static fields before this window is used. Start finds the timer label and shows 15,
 * then decTimer counts down once a second. When the count passes 0, it opens the win window in
 * game-scene mode. A buy with enough currency debits it, adds bubbles, calls the callback and
 * closes the window. Otherwise an out-of pop-up opens and the countdown waits until the WinOutOf
 * list is empty.
 */
using UnityEngine;
using System;
using com.daltarix.madagascar;
using com.daltarix.madagascar.flurry;

public class WinExtraAmun : BaseWindow 
{
	public UILabel lbl_timer;
	public GameObject btnClose;
	public GameObject btnBuy;
	
	int countSecondsLeft = 15;
	
	static Action _completeHandler;
	static BirdController _birdController;

	public static void setUp(BirdController birdController, Action completeHandler)
	{
		_completeHandler = completeHandler;
		_birdController = birdController;
	}
	
	protected override void Start()
	{
		base.Start();
		
		
		if (lbl_timer == null)
		{
			lbl_timer = GetComponentInChildren<UILabel>();
			if (lbl_timer == null)
			{
				Debug.LogError("lbl_timer not found in Children objects");
				Destroy(gameObject);
				return;
			}
		}
		
		refreshTimerLabel();
		
		Invoke("decTimer", 1f);
	}
	
	void btnCloseClick(BaseButton btn)
	{
		MenuController.runtime.OpenWindow(MenuController.Window.winWin, false, true);
	}
	
	void btnBuyClick(BaseButton btn)
	{
		Boost boost = new BoostExtraBubbles(BoostInfo.CurrencyType.Gems, 8);
		if (Singleton<CommonController>.Instance.checkCurrencyAmountForBoost(boost))
		{
			Singleton<FlurryHandler>.Instance.BuyMoreBubble();
			
			Singleton<CommonController>.Instance.debitCurrencyAmountForBoost(boost);
			_birdController.addExtraBubbles(GameScreenConsts.CountExtraBubble);
			
			_completeHandler();
		}
		else
		{
			Singleton<CommonController>.Instance.showWinOutOf(boost, true);
			// While the out-of pop-up is up, checkeOutOf polls every half second and resumes
			// counting 0.1 s after the list empties.
			CancelInvoke("decTimer");
			Invoke("checkeOutOf", 1f);
			return;
		}
		
		Destroy(gameObject);
	}
	
	void decTimer()
	{
		countSecondsLeft--;
		// The label shows 0 for a full second before the window closes at -1.
		if (countSecondsLeft == -1)
		{
			btnCloseClick(null);
			return;
		}
		
		refreshTimerLabel();
		Invoke("decTimer", 1f);
	}
	
	void checkeOutOf()
	{
		if (WinOutOf.runtime.Count == 0)
		{
			Invoke("decTimer", 0.1f);
		}
		else
		{
			Invoke("checkeOutOf", 0.5f);
		}
	}
	
	void refreshTimerLabel()
	{
		lbl_timer.text = countSecondsLeft.ToString();
	}
}
