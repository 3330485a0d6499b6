/// <summary>
/// Show-event arguments that add a level index.
/// </summary>
public class PopUpLevelShopShowEventArgs : PopUpShowEventArgs
{
    public int indexLevel;
}
