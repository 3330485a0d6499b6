using UnityEngine;

/// <summary>
/// Where the grid object sits in the scene (y up, 0 at the middle of a HeightScene-high scene):
/// row 0 at the top of the scene, unless the grid is so long that its lowest row would come below
/// BottomRowY; then the grid is raised to keep the lowest row there.
/// </summary>
public class GridElementsPosition
{
    /// <summary> Lowest place of the last row: a sixth of the scene below its middle, clear of the lemur. </summary>
    private const float BottomRowY = -GameScreenConsts.HeightScene / 6f;

    public Vector2 getGridPosition(BubblesGridController gridController)
    {
        float scale = GameScreenConsts.ScaleBubbleGrid;
        float top = GameScreenConsts.HeightScene / 2f - GameScreenConsts.DiameterBubble / 2f * scale;
        float rows = Mathf.Max(0, gridController.height - 1) * GameScreenConsts.HeightBetweenBubble * scale;
        return new Vector2(0f, Mathf.Max(top, BottomRowY + rows));
    }
}
