using UnityEngine;

public class bonusControll : MonoBehaviour
{

	private static string _firstFBBonusPrefs = "firstGemsFacebookBonus";
	private static int _firstFBBonus = 40;

	public static void addFirstStartingBonus()
	{
		int firstGemsBonusCounter = PlayerPrefs.GetInt("firstGemsBonus", 20);
		if (firstGemsBonusCounter != 0) {
			PlayerPrefs.SetInt ("firstGemsBonus", 0);
			
			GlobalDataKeeper.runtime.gems += firstGemsBonusCounter;
			PlayerPrefs.SetInt ("gems", GlobalDataKeeper.runtime.gems);

			#if UNITY_IPHONE || UNITY_ANDROID
			PlayerPrefs.Save ();
			#endif
		}
	}

	public static bool alredyEarnFirstFacebookBonus()
	{
		return _firstFBBonus != PlayerPrefs.GetInt(_firstFBBonusPrefs, _firstFBBonus);
	}

	public static void addFirstFacebookBonus()
	{
		if (!alredyEarnFirstFacebookBonus()) {
			PlayerPrefs.SetInt (_firstFBBonusPrefs, 0);
			GlobalDataKeeper.runtime.gems += _firstFBBonus;
			PlayerPrefs.SetInt ("gems", GlobalDataKeeper.runtime.gems);

			#if UNITY_IPHONE || UNITY_ANDROID
			PlayerPrefs.Save ();
			#endif
		}
	}

}
