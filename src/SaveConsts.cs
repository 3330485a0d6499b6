/// <summary>
/// Version of the cached friends' scores: a cache saved under another version is dropped.
/// </summary>
public static class SaveConsts
{
    public const string StringSaveVersion = "SaveVersion";
    public const int CurrentLevelVersion = 1;
}
