/*
 * Converts a grid row and column into a local position and moves a bubble there, either instantly
 * or with a short tween.
 */
using UnityEngine;

public class BubblePosition
{
	public BubblePosition ()
	{
	}
	
	public static Vector2 getPosition (int stringNumber, int columnNumber)
	{
		Vector2 position = new Vector2(0, 0);
		// Even rows shift 27 left and odd rows 27 right, which gives the staggered layout. Column
		// 5 sits at x = ±27, and each row is HeightBetweenBubble lower.
		if (stringNumber % 2 == 0)
		{
			position = position - new Vector2(27f, 0);
		}
		else
		{
			position = position + new Vector2(27f, 0);
		}
		position = position + new Vector2((columnNumber - 5) * GameScreenConsts.DiameterBubble, -stringNumber * GameScreenConsts.HeightBetweenBubble);
		return position;
	}
	
	public static void setBubbleInGrid (Bubble bubble, int stringNumber, int columnNumber, bool withAnimation)
	{
		Vector2 position = getPosition(stringNumber, columnNumber);
		if (withAnimation)
		{
			TweenPosition.Begin (bubble.gameObject, 0.08f, position);
		}
		else
		{
			bubble.transform.localPosition = position;
		}
		// The name is set in both cases, with two-digit padding; for example, row 3, column 10
		// becomes Bubble_03_10.
		bubble.name = "Bubble_" + stringNumber.ToString("D2") + "_" + columnNumber.ToString("D2");
	}
}
