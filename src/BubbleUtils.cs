/*
 * Static helpers for the staggered grid: neighbour coordinates by row parity, colour matching with
 * Universal as a wildcard, and the largest destroy generation in a list. They also look up display
 * names for type index ranges and colour indices.
 */
using UnityEngine;
using System.Collections.Generic;

public static class BubbleUtils
{
	/// <summary>
	/// Each returned Vector2 holds (row, column). Row 0 gets no top neighbours, but bottom
	/// neighbours are added without a check on the row, so coordinates past the last row can be
	/// returned.
	/// </summary>
	public static List<Vector2> getNeighborsCoordinates (int numberString, int numberColumn)
	{
		List<Vector2> neighbors = new List<Vector2>();
		if (numberColumn != 0)//left
		{
			neighbors.Add (new Vector2(numberString, numberColumn - 1));
		}
		if (numberColumn != GameScreenConsts.CountBubblesInString - 1)//right
		{
			neighbors.Add (new Vector2(numberString, numberColumn + 1));
		}
		if (numberString != 0)//top
		{
			// Even rows sit shifted left, so their diagonal neighbours are at column-1 and column;
			// odd rows use column and column+1. At an edge only one diagonal remains; for example,
			// row 2, column 0 has just (1, 0) above.
			if (numberString % 2 == 0 && numberColumn == 0)
			{
				neighbors.Add (new Vector2(numberString - 1, numberColumn));
			}
			else if (numberString % 2 == 0 && numberColumn != 0)
			{
				neighbors.Add (new Vector2(numberString - 1, numberColumn - 1));
				neighbors.Add (new Vector2(numberString - 1, numberColumn));
			}
			else if (numberString % 2 != 0 && numberColumn != GameScreenConsts.CountBubblesInString - 1)
			{
				neighbors.Add (new Vector2(numberString - 1, numberColumn));
				neighbors.Add (new Vector2(numberString - 1, numberColumn + 1));
			}
			else
			{
				neighbors.Add (new Vector2(numberString - 1, numberColumn));
			}
		}
		//bottom
		if (numberString % 2 == 0 && numberColumn == 0)
		{
			neighbors.Add (new Vector2(numberString + 1, numberColumn));
		}
		else if (numberString % 2 == 0 && numberColumn != 0)
		{
			neighbors.Add (new Vector2(numberString + 1, numberColumn - 1));
			neighbors.Add (new Vector2(numberString + 1, numberColumn));
		}
		else if (numberString % 2 != 0 && numberColumn != GameScreenConsts.CountBubblesInString - 1)
		{
			neighbors.Add (new Vector2(numberString + 1, numberColumn));
			neighbors.Add (new Vector2(numberString + 1, numberColumn + 1));
		}
		else
		{
			neighbors.Add (new Vector2(numberString + 1, numberColumn));
		}
		
		return neighbors;
	}
	
	/// <summary>
	/// Universal takes the other colour, so Universal with Universal gives Universal. Two different
	/// ordinary colours give Nonreacting.
	/// </summary>
	public static Bubble.ColorBubble checkCompatibility (Bubble.ColorBubble oneColor, Bubble.ColorBubble twoColor)
	{
		if (oneColor == Bubble.ColorBubble.Universal)
		{
			return twoColor;
		}
		if (twoColor == Bubble.ColorBubble.Universal)
		{
			return oneColor;
		}
		if (oneColor == twoColor)
		{
			return oneColor;
		}
		return Bubble.ColorBubble.Nonreacting;
	}
	
	/// <summary>
	/// Returns 0 for an empty list, the same as when every generation is 0 or below.
	/// </summary>
	public static int getMaxGeneration (List<Bubble> forDestroy)
	{
		int returnGeneration = 0;
		foreach (Bubble bubble in forDestroy)
		{
			if (returnGeneration < bubble.getDestroyGeneration())
			{
				returnGeneration = bubble.getDestroyGeneration();
			}
		}
		return returnGeneration;
	}
	
	public static bool isValidType (int startIndex, int endIndex)
	{
		string nameType;
		getType (startIndex, endIndex, out nameType);
		if (nameType == string.Empty)
		{
			return false;
		}
		return true;
	}
	
	public static string getNameType (int startIndex, int endIndex)
	{
		string nameType;
		getType (startIndex, endIndex, out nameType);
		return nameType;
	}
	
	/// <summary>
	/// The indices are swapped into ascending order, so (9, 7) finds the same name as (7, 9). Only
	/// the exact listed pairs match, so (7, 8) gives an empty name.
	/// </summary>
	private static void getType (int startIndex, int endIndex, out string nameType)
	{
		if (startIndex > endIndex)
		{
			int temp = startIndex;
			startIndex = endIndex;
			endIndex = temp;
		}
		nameType = string.Empty;
		if (startIndex == 7 && endIndex == 9)
		{
			nameType = "Ice";
		}
		else if (startIndex == 12 && endIndex == 12)
		{
			nameType = "Lighting";
		}
		else if (startIndex == 25 && endIndex == 25)
		{
			nameType = "Sneak Peek";
		}
		else if (startIndex == 27 && endIndex == 27)
		{
			nameType = "Star";
		}
		else if (startIndex == 30 && endIndex == 36)
		{
			nameType = "Plus";
		}
		else if (startIndex == 40 && endIndex == 46)
		{
			nameType = "Toxic";
		}
	}
	
	public static bool isValidColor (int index)
	{
		string nameColor;
		getColor (index, out nameColor);
		if (nameColor == string.Empty)
		{
			return false;
		}
		return true;
	}
	
	public static string getNameColor (int index)
	{
		string nameColor;
		getColor (index, out nameColor);
		return nameColor;
	}
	
	private static void getColor (int index, out string nameColor)
	{
		nameColor = string.Empty;
		// Only defined enum values from Red to Yellow, by enum order, give a lowercased name. Any
		// other index leaves the name empty, which isValidColor reports as false.
		if (System.Enum.IsDefined(typeof(Bubble.ColorBubble), index))
		{
			Bubble.ColorBubble col = (Bubble.ColorBubble)index;
			if (col >= Bubble.ColorBubble.Red && col <= Bubble.ColorBubble.Yellow)
			{
				nameColor = col.ToString().ToLower();
			}
		}
	}
}
