using System;

public static class OverallUtils {
	public static void Swap<T>(ref T obj1, ref T obj2) {
		T temp = obj1;
		obj1 = obj2;
		obj2 = temp;
	}

	public static T[] SubArray<T>(this T[] data, int index, int length) {
		T[] result = new T[length];
		// Throws unless index plus length fits inside data.
		Array.Copy (data, index, result, 0, length);
		return result;
	}

	/// <summary> One element picked at random; throws on an empty list. </summary>
	public static T randomElement<T>(this System.Collections.Generic.List<T> list) {
		return list[UnityEngine.Random.Range(0, list.Count)];
	}
}
