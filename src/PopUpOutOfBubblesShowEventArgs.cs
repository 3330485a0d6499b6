/*
 * Show-event arguments with a win flag, a score, a BirdController and a completion callback.
 */
using System;

public class PopUpOutOfBubblesShowEventArgs : PopUpShowEventArgs
{
    public bool isWin;
    public int score;
    public BirdController birdController;
    public Action completeHandler;
}
