/*
 * Parallel tables for four gem packs and four banana packs: the amount granted and its price share
 * the same index i.
 */
using UnityEngine;

internal static class purchasesInfo
{
	public static int[] gemsValues = new int[]{22,46,120,250};
	public static int[] bananasValues = new int[]{5500,11600,30000,134000};

	public static float[] gemsPrices = new float[]{0.99f,1.99f,4.99f,9.99f};
    public static float[] bananasPrices = new float[]{0.99f,1.99f, 4.99f, 19.99f};
}
