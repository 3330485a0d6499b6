/*
 * Fills one info row with a boost's shop icon at native pixel size, plus its name and description.
 */
using UnityEngine;

public class BoostInfoPanel : MonoBehaviour {

	public UISprite icon;
	public UILabel name;
	public UILabel description;

	public void init(Boost boost)
	{
		icon.spriteName = boost.getSpriteNameOnShop();
		icon.MakePixelPerfect();

		name.text = boost.getName();
		description.text = boost.getDescription();
	}
}
