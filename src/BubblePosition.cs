using UnityEngine;

public class BubblePosition
{
	public BubblePosition ()
	{
	}
	
	/// <summary>
	/// Odd and even rows are offset 27 units in opposite directions, giving the staggered grid;
	/// column 5 is centred at x = 0 before that offset.
	/// </summary>
	public static Vector2 getPosition (int stringNumber, int columnNumber)
	{
		Vector2 testV2 = new Vector2(0, 0);
		if (stringNumber % 2 == 0)
		{
			testV2 = testV2 - new Vector2(27f, 0);
		}
		else
		{
			testV2 = testV2 + new Vector2(27f, 0);
		}
		testV2 = testV2 + new Vector2((columnNumber - 5) * GameScreenConsts.DiameterBubble, -stringNumber * GameScreenConsts.HeightBetweenBubble);
		return testV2;
	}
	
	public static void setBubbleInGrid (Bubble bubble, int stringNumber, int columnNumber, bool withAnimation)
	{
		Vector2 testV2 = getPosition(stringNumber, columnNumber);
		if (withAnimation)
		{
			TweenPosition.Begin (bubble.gameObject, 0.08f, testV2);
		}
		else
		{
			bubble.transform.localPosition = testV2;
		}
		// Two-digit padding, e.g. row 3 column 7 gives "Bubble_03_07".
		bubble.name = "Bubble_" + stringNumber.ToString("D2") + "_" + columnNumber.ToString("D2");
	}
}
