/// <summary>
/// Holds the bundle identifier, picked once in the static constructor by what
/// AmazonChecker.isAmazon() returns.
/// </summary>
public static class GlobalConstants
{
    public static string BundleName;

    static GlobalConstants ()
    {
        BundleName = string.Empty;

        if (AmazonChecker.isAmazon())
        {
            BundleName = "com.dorsafen.madagaskar";
        }
        else
        {
            BundleName = "com.jalrario.as";
        }
    }
}
