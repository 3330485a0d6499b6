/*
 * Scoreboard layout values computed once from the aspect ratio. At a ratio of 1.7778 the
 * correction term is zero: height 20, scale 0.72, spacing 115, first avatar at x = -230.
 */
using UnityEngine;

public class LevelShopConsts
{
	public static readonly float HeightYAvatar = 20f + (1.77777779f - CheckerAspectRatio.getAspectRation()) * 2.27272725f * 30f;
	public static readonly float ScaleAvatar = 0.72f + (1.77777779f - CheckerAspectRatio.getAspectRation()) * 2.27272725f * 0.25f;
	public static readonly float DistanceBetweenAvatar = 115f + (1.77777779f - CheckerAspectRatio.getAspectRation()) * 2.27272725f * 35f;
	public static readonly float StartXPositionAvatar = -2f * LevelShopConsts.DistanceBetweenAvatar;
	public static readonly float DistanceBorder = 84f;
}
