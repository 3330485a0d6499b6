/*
 * Shows the selected level number as two digit sprites at half their pixel size. E.g. level 7
 * gives "0" and "7", so the tens digit is hidden, the units digit moves 25 left and the label
 * moves 30 right.
 */
using UnityEngine;

public class headerWinShop : MonoBehaviour 
{
	public UISprite firstDigit;
	public UISprite secondDigit;
	public UISprite label;
	
	void Start () 
	{
		int levelNum = GlobalDataKeeper.runtime.selectedLevel.num;
		
		firstDigit.spriteName = (levelNum / 10).ToString();
		firstDigit.MakePixelPerfect();
		firstDigit.transform.localScale /= 2;
		
		secondDigit.spriteName = (levelNum % 10).ToString();
		secondDigit.MakePixelPerfect();
		secondDigit.transform.localScale /= 2;
		
		if (firstDigit.spriteName == "0")
		{
			firstDigit.enabled = false;
			secondDigit.enabled = true;
			
			secondDigit.transform.localPosition -= new Vector3(25, 0, 0);
			label.transform.localPosition += new Vector3(30, 0, 0);
		}
		else
		{
			firstDigit.enabled = true;
			secondDigit.enabled = true;
		}
	}
}
