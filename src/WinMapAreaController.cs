using UnityEngine;

/// <summary>
/// count is the number of islands that getArea can return (0..4).
/// </summary>
public class WinMapAreaController
{
	public static int count = 5;
	
	/// <summary>
	/// Возвращает номер острова в зависимости от номера уровная
	/// </summary>
	public static int getArea(int numLevel)
	{
		if (numLevel <= 0 || numLevel > OverallConsts.CountLevels)
			throw new System.ArgumentException("out of range index of numLevel");
		
		// Islands span 3, 4, 3 and 4 packs, with the rest in the last. For example, with 10 levels
		// per pack, level 31 is island 1.
		if (numLevel <= OverallConsts.CountLevelsInPack * 3)
			return 0;
		if (numLevel <= OverallConsts.CountLevelsInPack * 7)
			return 1;
		if (numLevel <= OverallConsts.CountLevelsInPack * 10)
			return 2;
		if (numLevel <= OverallConsts.CountLevelsInPack * 14)
			return 3;
		
		return 4;
	}
	
	/// <summary>
	/// Если уровень не принадлежит острову, возвращает false
	/// Иначе — true;
	/// </summary>
	public static bool isArea(int numLevel, int area)
	{
		if (numLevel <= 0 || numLevel > OverallConsts.CountLevels)
			throw new System.ArgumentException("out of range index of numLevel");
		if (area < 0 || area >= count)
			throw new System.ArgumentException("out of range index of area");
		
		return area == getArea(numLevel);
	}
	
	
}
