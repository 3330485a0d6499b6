/// <summary>
/// Tells which store the build is for: the Amazon build defines AMAZON, the Google Play build does not.
/// </summary>
public static class AmazonChecker
{
    public static bool isAmazon()
    {
#if AMAZON
        return true;
#else
        return false;
#endif
    }
}
