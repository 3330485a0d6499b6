/// <summary>
/// A star of a level: the score it needs and the bananas a win with it pays.
/// </summary>
public class StarInfo
{
    public int nedeedPoints;
    public int gainedBananas;
}
