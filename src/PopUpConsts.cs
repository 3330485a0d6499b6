/*
 * Holds popup depth offsets and scene sizes; WidthScene is derived from the aspect ratio that
 * CheckerAspectRatio reports.
 */
using UnityEngine;

public class PopUpConsts : MonoBehaviour {
	
	public const float LayerShadowShift =  15.0f;
	public const float LayerBackGroundTouchBlockShift =  20.0f;
	public const float LayerAnimationTouchBlockShift =  -25.0f;
	public const float LayerDepth =  50.0f;
	
	public static readonly float NarrowestWidthScene;
	public static readonly float HeightScene;
	public static readonly float WidthScene;
	
	static PopUpConsts() {	
		NarrowestWidthScene = 576.0f;
		HeightScene = 1024.0f;
		// For a ratio of 1, delta is 16/9 and WidthScene is 1024.
		float delta = 1.0f / (9.0f/16.0f * CheckerAspectRatio.getAspectRation());
		WidthScene = NarrowestWidthScene * delta;
	}
}
