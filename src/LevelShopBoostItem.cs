/*
 * Exposes a price label and a boost button as inspector fields; its two methods have empty bodies.
 */
using UnityEngine;

public class LevelShopBoostItem : MonoBehaviour
{
	public UILabel _labelPrice;
	public LevelShopBoostButton _boostButton;
	
	public void init(Boost boost)
	{
	}
	
	public void makeFree()
	{
	}
}
