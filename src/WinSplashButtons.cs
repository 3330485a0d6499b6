/*
 * Splash popup whose play and sign-in buttons run callbacks stored by the static init, so init
 * must be called before either button is clicked. The static runtime holds the first instance and
 * is cleared on destroy.
 */
using UnityEngine;
using System;

public class WinSplashButtons : BaseWindow
{
    public static WinSplashButtons runtime;

    private static Action _onFacebook;
    private static Action _onStartGame;

    public static void init(Action onFacebook,Action onStartGame)
    {
        _onFacebook = onFacebook;
        _onStartGame = onStartGame;
    }

    void Awake()
    {
        // A second instance logs an error and stays alive, but it is not stored in runtime.
        if (runtime != null)
        {
            Debug.LogError("double opening PopUp WinSplashButtons");
            return;
        }
        runtime = this;
    }

    void btnPlayClick(BaseButton btn)
    {
        _onStartGame();
    }

    void btnFBLoginClick(BaseButton btn)
    {
        // FacebookHandler runs the end handlers once, when the sign-in ends, and then drops them.
        FacebookHandler.Instance._EndLoading += _onFacebook;
        FacebookHandler.Instance.tryLogin();
    }

    void ClosePopUp()
    {
        MenuController.runtime.openedWindows.Pop();
        Destroy(gameObject);
    }
    void OnDestroy()
    {
        runtime = null;
    }
}
