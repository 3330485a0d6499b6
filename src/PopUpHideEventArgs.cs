/// <summary>
/// Closing a pop-up.
/// </summary>
public class PopUpHideEventArgs : PopUpEventArgs
{
}
