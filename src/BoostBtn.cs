/*
 * Runs one shop button for a boost. init stores the boost and its BaseButton, then setUpBtn shows
 * either the currency icon, price and shop sprite, or a locked look for an EMPTY boost.
 * switchTickBuying flips the bought flag, shows or hides the checkmark, dims or restores the
 * sprite, and adds or removes a new Gems-priced boost of the same type in the selected level's
 * buyedBoosts. makeFree ticks the button, labels it free and turns off its collider.
 */
using UnityEngine;

public class BoostBtn : MonoBehaviour
{
	public UILabel price;
	public UISprite sprite_checkmark;
	public UISprite sprite_currency;

	private BaseButton btn;
	private bool _buyed;
	private Boost _curBoostInfo;

    public bool boostBuyed
    {
        get { return _buyed; }
    }

    public Boost boostInfo
    {
        get { return _curBoostInfo; }
    }

	/// <summary>
	/// init must run before makeFree or switchTickBuying, since both use btn and _curBoostInfo.
	/// </summary>
	public void init(Boost boost)
	{
		btn = GetComponent<BaseButton>();
		_buyed = false;
		_curBoostInfo = boost;

		setUpBtn();
	}

	public void makeFree()
	{
		switchTickBuying();
		price.text = "free";
		GetComponent<BoxCollider>().enabled = false;
	}

	private void setUpBtn()
	{
		sprite_checkmark.gameObject.SetActive(false);

		if (_curBoostInfo.getType() != BoostInfo.Type.EMPTY)
		{
			if (_curBoostInfo.getCurrency() == BoostInfo.CurrencyType.Bananas)
			{
				sprite_currency.spriteName = "banan";
			}
			else
			{
				sprite_currency.spriteName = "pearl";
			}

			sprite_currency.MakePixelPerfect();

			// A label already showing "free" keeps that text instead of the price.
			if (price.text != "free")
			{
				price.text = _curBoostInfo.getPrice().ToString();
			}

			btn.setSprite(_curBoostInfo.getSpriteNameOnShop());
			btn.sprite.MakePixelPerfect();
		}
		else
		{
			btn.setSprite("locked");
			btn.sprite.MakePixelPerfect();

			price.enabled = false;
			btn.enabled = false;
			sprite_currency.enabled = false;
		}
	}

	public void switchTickBuying()
	{

         _buyed = !_buyed;
		sprite_checkmark.gameObject.SetActive(_buyed);

        // The boost added or removed is a newly built object of the same type, not _curBoostInfo
        // itself.
        Boost createdBoost = BoostFactory.createBoost(_curBoostInfo.getType(), BoostInfo.CurrencyType.Gems, 8);

		if (_buyed)
		{
			GlobalDataKeeper.runtime.selectedLevel.buyedBoosts.Add(createdBoost);
			btn.sprite.color = new Color(0.62f, 0.62f, 0.62f, 1);
		}
		else
		{
			GlobalDataKeeper.runtime.selectedLevel.buyedBoosts.Remove(createdBoost);
			btn.sprite.color = new Color(1, 1, 1, 1);
		}
	}
}
