/// <summary>
/// Show-event arguments that add a win flag and a score.
/// </summary>
public class PopUpWinLoseShowEventArgs : PopUpShowEventArgs
{
    public bool isWin;
    public int score;
}
