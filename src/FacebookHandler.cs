/*
 * Singleton entry point for Facebook sign-in and sign-out. init() registers the one-time storage
 * downloads on _StartLoading and starts the SDK, whose callback, like the login callback, goes
 * through callbackLogin. On the first signed-in callback after a login or start, it fires and
 * clears _StartLoading and creates the FBHandlerMe and FBHandlerFriends loaders. FBHandlerMe
 * reports success back through _EndLoading and failure through tryLogout. tryLogout tears the
 * loaders down and resets the guard, so the next login loads again.
 */
using Prime31;
using System;
using Facebook;
using UnityEngine;
using com.daltarix.madagascar.flurry;

public class FacebookHandler : Singleton<FacebookHandler>
{
    protected string m_appId = "YOUR_FACEBOOK_APP_ID";
    private string _neededPermissions = "publish_actions, user_friends";
    private FBHandlerFriends _friendsHandler;
    private FBHandlerMe _meHandler;
    /// <summary>
    /// Guards callbackLogin so one session sets up loaders, bonus and analytics only once;
    /// tryLogout clears it.
    /// </summary>
    private bool _alredyoppened;

    /// <summary>
    /// One-shot: fired once and then set to null in callbackLogin.
    /// </summary>
    public event Action _StartLoading;

    /// <summary>
    /// One-shot: tryLogin adds the panel-hiding and avatar-event handlers, and endLoadingMe fires
    /// and clears them.
    /// </summary>
    public event Action _EndLoading;

    public void init()
    {
        AvatarsStorage.Instance.init();
        this._StartLoading += new Action(AvatarsStorage.Instance.downloadAvatarsOnFiles);
        this._StartLoading += new Action(LeaderboardStorage.Instance.downloadScoresOnFiles);
        // The init callback reuses callbackLogin with a null result, so a session restored at
        // start-up follows the same path as a fresh login.
        FB.Init(() => callbackLogin());
    }

    public void tryLogin()
    {
        GlobalDataKeeper.runtime.showLoadingPanel();
        // Added on every call and cleared only when endLoadingMe fires.
        this._EndLoading += new Action(GlobalDataKeeper.runtime.hideLoadingPanel);
        this._EndLoading += () => EventDispatcher.Instance.Dispatch("FBAvatarDonwloaded", new EventArgs());
        FB.Login(this._neededPermissions, new FacebookDelegate(callbackLogin));
    }

    /// <summary>
    /// Does nothing unless signed in. Otherwise it destroys the loaders first so their pending
    /// callbacks are dropped, then signs out and clears cached avatars and scores.
    /// </summary>
    public void tryLogout()
    {
        if (!GlobalDataKeeper.runtime.isSignedIn)
            return;
        this._alredyoppened = false;
        if (this._friendsHandler != null)
            this._friendsHandler.destroy();
        if (this._meHandler != null)
            this._meHandler.destroy();
        this._friendsHandler = null;
        this._meHandler = null;
        FB.Logout();
        AvatarsStorage.Instance.logoutFacebook();
        LeaderboardStorage.Instance.clearScore();
        GlobalDataKeeper.runtime.hideLoadingPanel();
        EventDispatcher.Instance.Dispatch("FBSignOut", new EventArgs());
    }

    /// <summary>
    /// Requires a prior successful login; before that _friendsHandler is null.
    /// </summary>
    public void tryReloadedScoreFriends()
    {
        this._friendsHandler.updateFriendsInfo();
    }

    /// <summary>
    /// The result argument is unused; only the signed-in flag decides the path.
    /// </summary>
    private void callbackLogin(FBResult result = null)
    {
        if (GlobalDataKeeper.runtime.isSignedIn)
        {
            if (this._alredyoppened)
                return;
            this._alredyoppened = true;
            if (this._StartLoading != null)
            {
                this._StartLoading();
                this._StartLoading = null;
            }
            // Posts at most once per install, enforced inside postMessageToFeed.
            FacebookUtilities.instance.postMessageToFeed();
            bonusControll.addFirstFacebookBonus();
            FlurryHandler.Instance.ConnectFB();
            // endLoadingMe is passed only when someone waits on _EndLoading; otherwise FBHandlerMe
            // gets a null complete handler.
            this.downloadFriendsAndMe(this._EndLoading == null ? null : new Action(this.endLoadingMe));
        }
        else
        {
            // Not signed in, for example after a cancelled login: the waiting handlers still run,
            // so the loading panel is hidden.
            this.endLoadingMe();
        }
    }

    private void endLoadingMe()
    {
        if (this._EndLoading == null)
            return;
        this._EndLoading();
        this._EndLoading = null;
    }

    private void downloadFriendsAndMe(Action completeHandler)
    {
        // Load failure signs the user out.
        this._meHandler = new FBHandlerMe(completeHandler, new Action(this.tryLogout));
        this._friendsHandler = new FBHandlerFriends();
    }
}
