using System.Collections.Generic;

/// <summary>
/// One level as the player knows it: its number, stars, best score and scoreboard, the boosts
/// bought for the next play, and the level file's data.
/// </summary>
public class LevelInfo
{
    public int num;
    public int gainedStars;
    public int playerHighScore;
    public List<HighscoreEntry> scoreBoard;
    public List<Boost> buyedBoosts;
    public LevelStaticInfo staticInfo;
}
