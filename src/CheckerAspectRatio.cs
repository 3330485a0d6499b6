/*
 * Classifies the screen by height divided by width: below 1.4 is three-by-four, 1.4 to 1.7
 * inclusive is two-by-three, and above 1.7 is nine-by-sixteen, so a portrait screen 1920 high and
 * 1080 wide gives 1.78 and counts as nine-by-sixteen.
 */
using UnityEngine;

public static class CheckerAspectRatio  {

	public static float getAspectRation()
	{
		return (float)Screen.height / (float)Screen.width;

	}

    public static bool isThreeByFour()
    {
        float x = (float)Screen.height / (float)Screen.width;
        return x < 1.4f;
    }

	public static bool isNineBySixteen()
	{
		float x = (float)Screen.height / (float)Screen.width;
		return x > 1.7f;
	}

	public static bool isTwoByThree()
	{
        float x = (float)Screen.height / (float)Screen.width;
		return x >= 1.4f && x <= 1.7f;
	}
}
