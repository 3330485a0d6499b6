/// <summary>
/// Show-event arguments that add the index of a level pack.
/// </summary>
public class PopUpLevelPackShowEventArgs : PopUpShowEventArgs
{
    public int indexLevelPack;
}
