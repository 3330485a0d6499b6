/// <summary>
/// Show-event arguments that add a level index, in a field named _indexLevel.
/// </summary>
public class PopUpTutorialMapShowEventArgs : PopUpShowEventArgs
{
    public int _indexLevel;
}
