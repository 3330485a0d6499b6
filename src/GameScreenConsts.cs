using UnityEngine;

/// <summary>
/// Sizes of the game scene in UI units (a scene 1024 high), and its timings.
/// </summary>
public static class GameScreenConsts
{
    /// <summary> Bubbles in a grid row; BubblePosition centres column 5. </summary>
    public const int CountBubblesInString = 11;
    /// <summary> Column spacing: BubblePosition offsets rows by 54 (±27), which BubbleUtils' neighbours make half a bubble. </summary>
    public const float DiameterBubble = 108f;
    /// <summary> Rows of touching bubbles in a hex grid: DiameterBubble * sqrt(3) / 2. </summary>
    public const float HeightBetweenBubble = DiameterBubble * 0.8660254f;
    /// <summary> A row and its half-bubble offset (11.5 bubbles) fit the narrowest scene, 576 wide. </summary>
    public const float ScaleBubbleGrid = 0.46f;
    /// <summary> Shots and the aiming line turn where a bubble's centre meets the centre line of the outer columns (±5.25 bubbles). </summary>
    public const float WidthGameFieldPhysic = (CountBubblesInString - 0.5f) * DiameterBubble * ScaleBubbleGrid;
    public const float BubbleColliderRadius = 0.5f;
    public const float MovingBubbleColliderRadius = 0.4f;

    public const float HeightScene = 1024f;
    public const float ScaleLemur = 1f;
    public const float HeightLemur = 160f;
    public const float DistanceBetweenBotAndScreen = 20f;
    public const float DistanceBetweenAimingPointAndLemur = 60f;
    /// <summary> Screen point the shots leave from: the middle of the bottom tenth of the screen. </summary>
    public static readonly Vector3 AimingPoint = new Vector3(Screen.width / 2f, Screen.height / 10f, 0f);

    public const float TimeBetweenGenerationDestroy = 0.05f;
    /// <summary> Bubbles added by the extra-bubbles boost. </summary>
    public const int CountExtraBubble = 5;
}
