/*
 * Pop-up button holding the offer index set by init, exposed as indexButton.
 */
using UnityEngine;

public class CurrencyShopButton : PopUpBaseButton
{
	private int _indexButton;

	public int indexButton
	{
		get { return this._indexButton; }
	}

	public void init(int index)
	{
		this._indexButton = index;
	}
}
