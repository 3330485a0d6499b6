using UnityEngine;

/// <summary>
/// Sizes of the game scene in UI units (a scene 1024 high), and its timings.
/// </summary>
public static class GameScreenConsts
{
    /// <summary> Bubbles in a grid row; BubblePosition centres column 5. </summary>
    public const int CountBubblesInString = 11;
    /// <summary> Rows are offset by half a bubble (27), so a bubble is 54 wide. </summary>
    public const float DiameterBubble = 54f;
    /// <summary> Rows of touching bubbles in a hex grid: DiameterBubble * sqrt(3) / 2. </summary>
    public const float HeightBetweenBubble = 46.77f;
    public const float ScaleBubbleGrid = 0.95f;
    /// <summary> Shots and the aiming line turn where a bubble's centre meets the centre line of the outer columns. </summary>
    public const float WidthGameFieldPhysic = CountBubblesInString * DiameterBubble * ScaleBubbleGrid;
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
