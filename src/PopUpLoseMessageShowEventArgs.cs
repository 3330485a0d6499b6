/// <summary>
/// Show-event arguments that add a win flag, a score and message text.
/// </summary>
public class PopUpLoseMessageShowEventArgs : PopUpShowEventArgs
{
    public bool isWin;
    public int score;
    public string message;
}
