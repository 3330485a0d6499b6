/*
 * On Awake, loads the "4x3" splash texture from the Amazon or Google Resources folder and sets it
 * on the UITexture; if either is missing, nothing changes.
 */
using UnityEngine;

public class SplashTexture : MonoBehaviour 
{
	void Awake()
	{
		string path = "Splash/";
		if (AmazonChecker.isAmazon())
			path += "Amazon/";
		else
			path += "Google/";
		
		Texture2D texture = Resources.Load<Texture2D>(path + "4x3");
		
		UITexture tex = GetComponent<UITexture>();
		
		if (texture != null && tex != null)
		{
			tex.mainTexture = texture;
		}
	}
}
