/*
 * Show-event arguments that carry one callback, held in loadingGameSceen.
 */
using System;

public class PopUpSplashMenuShowEventArgs : PopUpShowEventArgs
{
    public Action loadingGameSceen;
}
