/*
 * Wraps an Android plugin object that shows and hides a banner ad, and on every other platform
 * each call returns at once. init must run first to fetch the Java instance, and it hides the
 * banner straight away.
 */
using UnityEngine;

public class DaltarixController : Singleton<DaltarixController> {
	AndroidJavaObject _jo = null;
	public void init()
	{
		if (Application.platform != RuntimePlatform.Android) return;
		
		using(AndroidJavaClass jc = new AndroidJavaClass("com.daltarix.services.AdModulePlugin"))
		{
			_jo = jc.CallStatic<AndroidJavaObject>("instance");
		}
		HideAd();
	}

	public void StartAnaliticsService()
	{
		if (Application.platform != RuntimePlatform.Android) return;
		if (_jo != null) {_jo.Call("startAnaliticsService");}
	}

	public void ShowAd()
	{
		if (Application.platform != RuntimePlatform.Android) return;
		// Once the AdBuy key exists in PlayerPrefs, the banner is neither shown nor hidden any
		// more.
		if(!PlayerPrefs.HasKey("AdBuy") && _jo != null) 
		{_jo.Call("showAd");}
	}
	
	public void HideAd()
	{

		if (Application.platform != RuntimePlatform.Android) return;
		if(!PlayerPrefs.HasKey("AdBuy") && _jo != null) 
		{_jo.Call("hideAd");}
	}

	// Height Of if usage banner in Pix in currently device
	public int getHeight()
	{
		float h = Screen.height;
		int bannerHeight;
		if(h < 800f)
		{
			bannerHeight = 50;
		}
		else if(h < 960f)
		{
			bannerHeight = 75;
		}
		else if(h < 1480f)
		{
			bannerHeight = 100;
		}
		else
		{
			bannerHeight = 150;
		}

		// The pixel tier is rescaled into scene units by multiplying it by HeightScene over the
		// screen height; a 900-pixel-high screen falls in the 75 tier.
		float sizeAspect = GameScreenConsts.HeightScene / h ;
		return (int)(bannerHeight * sizeAspect);
	}
}
