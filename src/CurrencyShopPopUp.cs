/*
 * Shows a currency shop for bananas or gems. setUpData takes the currency from the show args,
 * picks the matching sprite prefix, amounts and prices, and fills each offer plate by its index.
 * The currency is kept so that addCurrency later buys from the matching store list, and close
 * hides the pop-up with a left swipe and a shadow fade.
 */
using System.Collections.Generic;
using com.daltarix.madagascar.inapps;
using UnityEngine;

public class CurrencyShopPopUp : AbstractPopUp
{
	public List<CurrencyShopOfferPlate> _offers;

    private BoostInfo.CurrencyType _currencyType;

	public override void init()
	{
		this.init("CurrencyShop", new CurrencyShopPopUpButtonManager());
	}

	protected override void setUpData(PopUpShowEventArgs eventArgs)
	{
		PopUpCurrencyShopShowEventArgs args = (PopUpCurrencyShopShowEventArgs) eventArgs;

		string spriteBaseName = "CurrancyShop";
		List<int> offers;
		List<float> prices;
		this._currencyType = args.currencyType;
		if (_currencyType == BoostInfo.CurrencyType.Bananas)
		{
			spriteBaseName += "-bananas";
		    offers = new List<int>(purchasesInfo.bananasValues);
            prices = new List<float>(purchasesInfo.bananasPrices);
        }
		else
		{
			spriteBaseName += "-pearl";
            offers = new List<int>(purchasesInfo.gemsValues);
            prices = new List<float>(purchasesInfo.gemsPrices);
        }

		CurrencyShopOfferPlate curOffer;
		// One pass per plate, so the amounts and prices lists need at least as many entries as
		// there are plates.
		for (int i = 0; i < _offers.Count; i++)
		{
			curOffer = this._offers[i];
			string spriteName = spriteBaseName + "-" + (i + 1).ToString();
			int newOffer = offers[i];
			// The first plate shows no old amount; each other plate shows the first offer's amount
			// times its own price cut to a whole number. The 0.01 keeps a whole price stored just
			// below its value from being cut down, so a first offer of 100 with a price of 5.00
			// gives 500.
			int oldOffer = (i == 0) ? 0 : (offers[0] * (int)(prices[i] + 0.01f));
		    float price = prices[i];

            curOffer.init(i, spriteName, oldOffer, newOffer, price);
		}
	}

    public void addCurrency(int offerIndex)
    {
        if (this._currencyType == BoostInfo.CurrencyType.Bananas)
        {
            // Only indexes 0 to 3 are passed to the store; any other value is logged and nothing
            // is bought.
            if (offerIndex >= 0 && offerIndex <= 3)
            {
                OpenIABHandler.buyBanan(offerIndex);
            }
            else
            {
                Debug.LogError("incorrect bank index");
            }

            return;
        }

        // Any currency other than bananas buys from the gem list, with the same 0 to 3 index
        // range.
        if (offerIndex >= 0 && offerIndex <= 3)
        {
            OpenIABHandler.buyJewel(offerIndex);
        }
        else
        {
            Debug.LogError("incorrect bank index");
        }
    }

	public void close()
	{
		PopUpHideEventArgs eventArgs = new PopUpHideEventArgs();
		eventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
		eventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
		PopUpManager.Instance.Close(this.ID, eventArgs);
	}
}
