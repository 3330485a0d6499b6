using System.Collections.Generic;

/// <summary>
/// What a level file holds: the grid (bubblesField[row][column], a BubbleTypes value, -1 empty, row
/// 0 at the top), the three stars, the boosts the level shop offers, the bubbles the player has
/// to throw and the colours the queue deals them in.
/// </summary>
public class LevelStaticInfo
{
    public int width;
    public int height;
    public List<List<int>> bubblesField = new List<List<int>>();
    public List<StarInfo> stars = new List<StarInfo>();
    public List<Boost> levelShopBoosts = new List<Boost>();
    public int shots;
    public List<int> colors = new List<int>();
}
