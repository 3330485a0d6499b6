/// <summary>
/// Facebook and score server constants.
/// </summary>
public static class FBConsts
{
    /// <summary> Level scores sent before the first marker of the score record (the levels of the first release). </summary>
    public const int firstPartScoresLength = 60;
    public const string TAG_ERROR = "FB error: ";
}
