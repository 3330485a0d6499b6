/*
 * Gives an integer rounding helper and MaxElement extensions that return the largest value or key
 * of several collection types.
 */
using System.Collections.Generic;
using UnityEngine;

public static class MathUtil
{
    /// <summary>
    /// Rounds the absolute value to the nearest multiple of accuracy, then restores the sign. Exact
    /// halves round toward zero. For example, 18 with accuracy 5 becomes 20, -17 becomes -15, and
    /// 25 with accuracy 10 becomes 20. An accuracy of 0 throws DivideByZeroException.
    /// </summary>
    public static int roundOff(int number, int accuracy)
    {
        int sign = 1;
        if (number < 0)
        {
            sign = -1;
            number = -number;
        }

        int remainder = number % accuracy;
        int result = number - remainder;

        if (remainder > accuracy / 2)
        {
            result += accuracy;
        }

        return result * sign;
    }


    public static int MaxElement(this Dictionary<string, int> dictionary)
    {
        if (dictionary.Count == 0)
            return -1;
        // Because the maximum starts at -1, the result is -1 both for an empty collection and
        // whenever every value or key is below -1.
        int max = -1;
        foreach (KeyValuePair<string, int> kv in dictionary)
        {
            max = Mathf.Max(kv.Value, max);
        }
        return max;
    }

    public static int MaxElement(this Dictionary<int, PopUpShowEventArgs> dictionary)
    {
        if (dictionary.Count == 0)
            return -1;
        int max = -1;
        foreach (KeyValuePair<int, PopUpShowEventArgs> kv in dictionary)
        {
            max = Mathf.Max(kv.Key, max);
        }
        return max;
    }

    public static int MaxElement(this Dictionary<int, GameObject> dictionary)
    {
        if (dictionary.Count == 0)
            return -1;
        int max = -1;
        foreach (KeyValuePair<int, GameObject> kv in dictionary)
        {
            max = Mathf.Max(kv.Key, max);
        }
        return max;
    }

    public static int MaxElement(this List<int> list)
    {
        if (list.Count == 0)
            return -1;
        int max = -1;
        foreach (int val in list)
        {
            max = Mathf.Max(val, max);
        }
        return max;
    }

}
