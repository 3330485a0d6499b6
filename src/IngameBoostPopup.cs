using UnityEngine;

/// <summary>
/// runtime points to this popup only while it is enabled and is cleared when it hides.
/// </summary>
public class IngameBoostPopup : MonoBehaviour
{
	// Static runtime
	public static IngameBoostPopup runtime;
	
	// UI fields
	public UILabel lbl_gemsCount;
	public UILabel lbl_discription;
	public UILabel lbl_price;
	public UISprite sprite_top_currency;
	public UISprite sprite_currency;
	public UISprite sprite_boost;

	// Variable declaration

	private Boost _boost;
	private TouchController _touchController;
	private Wheel _wheel;
	private BoostInfo.CurrencyType _currency;

	/// <summary>
	/// Initializes the popup with the specified boost and shows it.
	/// </summary>
	/// <param name="boost">Boost.</param>
	/// <param name="touchController">Touch controller.</param>
	/// <param name="spriteName">Sprite name of the boost.</param>
	/// <param name="wheel">Wheel.</param>
	public void init(Boost boost, TouchController touchController, string spriteName, Wheel wheel)
	{
		_wheel = wheel;

		_boost = boost;
		_touchController = touchController;

		// Sets properties for each sprite and labels according to incoming Boost info
		sprite_boost.spriteName = spriteName;
		lbl_price.text = boost.getPrice().ToString();
		lbl_discription.text = boost.getName();
		_currency = boost.getCurrency();

		// Filling the labels before activation keeps the first visible frame from showing stale
		// currency.
		refreshLabels();

		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// Happens when the Add button is clicked. Opens the currency shop.
	/// </summary>
	public void btnAddClick()
	{
		PopUpCurrencyShopShowEventArgs eventArgs = new PopUpCurrencyShopShowEventArgs();
		eventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
		eventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
		eventArgs.colorShadow = new Color32(0,0,0,180);
		eventArgs.currencyType = _boost.getCurrency();
		PopUpManager.Instance.Open("CurrencyShop", eventArgs);
	}
	
	public void ClosePopUp()
	{
		OnClick();
	}

	/// <summary>
	/// Happens when an Buy button is clicked.
	/// </summary>
	private void BuyButtonClicked()
	{
		SoundController.SoundPlay("menu_button", false, false);
		// Funds are checked before the debit. On success the boost is charged, applied through the
		// wheel and the popup hides. Otherwise the out-of-funds window opens and this popup stays
		// open.
		if (Singleton<CommonController>.Instance.checkCurrencyAmountForBoost(_boost)) 
		{
			Singleton<CommonController>.Instance.debitCurrencyAmountForBoost(_boost);
			_wheel.onBuyBoost(_boost);
			this.gameObject.SetActive(false);
			return;
		}

		Singleton<CommonController>.Instance.showWinOutOf(_boost, true);
	}

	/// <summary>
	/// Refreshs the labels every frame, taking data from the global data keeper
	/// </summary>
	private void refreshLabels()
	{
		// Only Bananas and Gems are handled. Any other currency leaves the sprites and balance
		// label as they were.
		if (_currency == BoostInfo.CurrencyType.Bananas)
		{
			sprite_currency.spriteName = "banan";
			sprite_currency.transform.localScale = new Vector3(37f, 44f, 1f);
			sprite_top_currency.spriteName = "top_banan";
			lbl_gemsCount.text = GlobalDataKeeper.runtime.bananas.ToString();
			
		}
		else if (_currency == BoostInfo.CurrencyType.Gems)
		{
			sprite_currency.spriteName = "price-pearl";
			sprite_currency.transform.localScale = new Vector3(40f, 40f, 1f);
			sprite_top_currency.spriteName = "wheel_cash";
			lbl_gemsCount.text = GlobalDataKeeper.runtime.gems.ToString();
		}
		
		// The top sprite's name may have just changed, so it is resized to that sprite's native
		// size.
		sprite_top_currency.MakePixelPerfect();
	}

	/// <summary>
	/// Re-reading the balance every frame lets the label catch purchases made in the currency shop
	/// opened from this popup.
	/// </summary>
	void Update ()
	{
		refreshLabels();
	}
	
	private void OnClick()
	{
		this.gameObject.SetActive(false);
	}
	
	private void OnDisable() 
	{
		runtime = null;
	}
	
	private void OnEnable() 
	{
		runtime = this;
	}
}
