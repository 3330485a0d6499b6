/// <summary>
/// Show-event arguments that pass a camera controller and a player icon controller.
/// </summary>
public class PopUpFeaturedGoalShowEventArgs : PopUpShowEventArgs
{
    public ViewCameraController viewCameraController;
    public PlayerIconController playerIconController;
}
