/*
 * Fills one shop offer plate: it passes the index to its button, sets the icon, price and new
 * amount, and shows an old amount with an arrow only when one is given.
 */
using UnityEngine;

public class CurrencyShopOfferPlate : MonoBehaviour
{
	public CurrencyShopButton _btn;

	public UISprite _spriteIcon;

	public UILabel _labelOldOffer;
	public UILabel _labelNewOffer;

	public  UISprite _spriteArrow;

	public UILabel _labelPrice;

	public void init(int index, string spriteName, int oldOffer, int newOffer, float price)
	{
		this._btn.init(index);
		this._spriteIcon.spriteName = spriteName;

		this._spriteIcon.MakePixelPerfect();

		this._labelPrice.text = "$" + price.ToString("0.00");
		this._labelNewOffer.text = newOffer.ToString();

		// An old offer of 0 means there is none, so the label and arrow are hidden and the label's
		// text is left as it was.
		var isOldOffer = oldOffer != 0;
		this._labelOldOffer.enabled = isOldOffer;
		this._spriteArrow.enabled = isOldOffer;
		if (isOldOffer)
		{
			this._labelOldOffer.text = oldOffer.ToString();
			var scale = this._spriteArrow.transform.localScale;
			// The arrow is stretched in x to the label's drawn width (relative size times its
			// scale) plus 15; a label 40 wide at scale 1 gives an arrow scale of 55.
			float newSpriteArrowX = this._labelOldOffer.relativeSize.x * this._labelOldOffer.transform.localScale.x + 15f;
			this._spriteArrow.transform.localScale = new Vector3(newSpriteArrowX, scale.y, scale.z);
		}
	}
}
