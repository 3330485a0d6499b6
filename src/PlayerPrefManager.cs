/// <summary>
/// Settings saved in PlayerPrefs; music follows the sound switch, kept as "isSoundOn".
/// </summary>
public static class PlayerPrefManager
{
    public static bool LoadIsMusic()
    {
        return PlayerPrefsX.GetBool("isSoundOn", true);
    }
}
