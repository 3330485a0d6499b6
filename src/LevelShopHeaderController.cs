/*
 * Shows the one-based level number with two digit sprites and shifts the digits and the label
 * together so that a single digit stays centred.
 */
using UnityEngine;

public class LevelShopHeaderController : MonoBehaviour
{
	public UISprite firstDigit;
	public UISprite secondDigit;
	public UISprite label;
	private Vector3? _firstDigitPosition;
	private Vector3? _secondDigitPosition;
	private Vector3? _labelPosition;
	
	public void init(int levelIndex)
	{
		// Caches the starting local positions on the first call, so later calls offset from those
		// stored values and never from an already shifted position.
		this.firstInit();
		// Displays levelIndex+1. Only numbers up to 99 fit, because tens would be 10 at 100.
		int levelNumber = levelIndex + 1;
		int tens = levelNumber / 10;
		int units = levelNumber % 10;
		Vector3 shift;
		if (tens == 0)
		{
			// A single digit goes into the first slot, and everything moves right by half the gap
			// between the two slots. Example: levelIndex 4 shows "5", while levelIndex 11 shows
			// "1" and "2" with no shift.
			shift = (this._secondDigitPosition.Value - this._firstDigitPosition.Value) / 2f;
			this.firstDigit.enabled = true;
			this.secondDigit.enabled = false;
			this.firstDigit.spriteName = units.ToString();
		}
		else
		{
			shift = Vector3.zero;
			this.firstDigit.enabled = true;
			this.secondDigit.enabled = true;
			this.firstDigit.spriteName = tens.ToString();
			this.secondDigit.spriteName = units.ToString();
		}
		this.firstDigit.transform.localPosition = this._firstDigitPosition.Value + shift;
		this.secondDigit.transform.localPosition = this._secondDigitPosition.Value + shift;
		this.label.transform.localPosition = this._labelPosition.Value + shift;
	}
	
	/// <summary>
	/// Each position is captured only while still null, so calling this again leaves the original
	/// layout values unchanged.
	/// </summary>
	private void firstInit()
	{
		if (!this._firstDigitPosition.HasValue)
		{
			this._firstDigitPosition = this.firstDigit.transform.localPosition;
		}
		if (!this._secondDigitPosition.HasValue)
		{
			this._secondDigitPosition = this.secondDigit.transform.localPosition;
		}
		if (!this._labelPosition.HasValue)
		{
			this._labelPosition = this.label.transform.localPosition;
		}
	}
}
