/*
 * Shows an out-of-currency offer using the count, price, index and buy callback from
 * PopUpOutOfShowEventArgs; buy passes the offer index to that callback and closes.
 */
using UnityEngine;

public class OutOfPopUp : AbstractPopUp {
	public UILabel labelOfferCount;
	public UILabel labelOfferPrice;
	public UILabel labelHeader;
	public UISprite spriteOfferIconBig;
	BoostInfo.CurrencyType _currencyType;
	System.Action<int> _buyAction;
	int _indexOffer;

	#region init
	public override void init()
	{
		init("OutOf", new AbstractPopUpButtonManager[] { 
			new OutOfPopUpButtonManager()
		});
	}
	#endregion

	#region process pop up data
	protected override void setUpData(PopUpShowEventArgs eventArgs) {
		PopUpOutOfShowEventArgs args = (PopUpOutOfShowEventArgs)eventArgs;
		_currencyType = args.currencyType;
		// Bananas get the banana header and icon; every other currency type gets the pearl ones.
		if(_currencyType == BoostInfo.CurrencyType.Bananas) {
			labelHeader.text = "NOT ENOUGHT BANANAS!";
			spriteOfferIconBig.spriteName = "OutOf-banan";
		}
		else {
			labelHeader.text = "NOT ENOUGHT PEARLS!";
			spriteOfferIconBig.spriteName = "OutOf-pearl";
		}
		spriteOfferIconBig.MakePixelPerfect ();
		labelOfferCount.text = args.offerCount.ToString ();
		// Two decimals plus a dollar sign, e.g. 4.99 shows as 4.99$.
		labelOfferPrice.text = args.offerPrice.ToString ("F2") + "$";
		_buyAction = args.buyAction;
		_indexOffer = args.offerIndex;
	}
	#endregion

	public void close() {
		PopUpHideEventArgs args = new PopUpHideEventArgs();
		args.popUpAnimation = PopUpHideEventArgs.PopUpAnimation.LeftSwipe;
		args.shadowAnimation = PopUpHideEventArgs.ShadowAnimation.Alpha;
		PopUpManager.Instance.Close(ID, args);
	}

	public void buy() {
		if (_buyAction == null) {

			Debug.LogError ("NOT CHOOSED PRICE BANANAS");
		}
		else {
			_buyAction (_indexOffer);
		}
		// Closes even when no buy callback was given, after logging the error.
		close ();
	}
}
