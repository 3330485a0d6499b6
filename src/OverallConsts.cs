/// <summary>
/// Sizes of the level map and the scene names.
/// </summary>
public static class OverallConsts
{
    public const int CountLevelsInPack = 12;
    public const int CountIsland = 15;
    public const int CountLevels = CountLevelsInPack * CountIsland;
    /// <summary> Goal chains on each island. </summary>
    public const int CountChainsInIsland = 2;
    /// <summary> Score for a bubble that falls off the grid. </summary>
    public const int ScoreSimpleDestroy = 20;

    public const string ScenePreloader = "preloader";
    public const string SceneMap = "interface";
    public const string SceneGame = "game";
}
