/// <summary>
/// A row of a level's local scoreboard.
/// </summary>
public class HighscoreEntry
{
    public string playerName;
    public int score;
}
