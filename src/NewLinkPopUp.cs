/*
 * A pop-up that points the player to a new app listing, and showing it calls
 * CheckerGameLink.deactivation. One button opens the store page for the package name that
 * CheckerGameLink supplies, and another signs in to or out of Facebook. Update restyles that
 * Facebook button every frame.
 */
using System.Linq;
using UnityEngine;

public class NewLinkPopUp : AbstractPopUp
{
    public PopUpBaseButton btnFBLogin;


    public override void init()
    {
        init("NewLink", new NewLinkPopUpButtonManager());
    }

    protected override void setUpData(PopUpShowEventArgs eventArgs)
    {
        Singleton<CheckerGameLink>.Instance.deactivation();
    }

    protected override void setUpScale()
    {
        // Scales only the x axis by 1 / (aspect × 0.5625), so an aspect value of 16/9 gives 1 and
        // a value of 2 gives about 0.889.
        float correction = (1f/ (CheckerAspectRatio.getAspectRation() * 0.5625f));
        scaleTransform.localScale = new Vector3(scaleTransform.localScale.x*correction, scaleTransform.localScale.y, scaleTransform.localScale.z);
    }

    public void close()
    {
        PopUpHideEventArgs eventArgs = new PopUpHideEventArgs();
        eventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.None;
        eventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.None;
        PopUpManager.Instance.Close(ID, eventArgs);
    }

    public void openNewLink()
    {
        string protocol = "market://details?id=";
        string packageName = Singleton<CheckerGameLink>.Instance.getNewPackageName();

        // Amazon devices get the Amazon store scheme, and all others get the Google Play market
        // scheme.
        if (AmazonChecker.isAmazon())
        {
            protocol = "amzn://apps/android?p=";
        }
        else
        {
            protocol = "market://details?id=";
        }

        Application.OpenURL(protocol + packageName);
    }

    public void loginFB()
    {
        if (GlobalDataKeeper.runtime.isSignedIn)
        {
            Singleton<FacebookHandler>.Instance.tryLogout();
        }
        else
        {
            Singleton<FacebookHandler>.Instance.tryLogin();
        }
    }

    void Update()
    {
        initBtnFBLogin();
    }

    private void initBtnFBLogin()
    {
        // While the player is signed in, the login button loses its collider and its sprites and
        // labels are greyed to RGB 155; signing out restores white.
        bool enable = !GlobalDataKeeper.runtime.isSignedIn;
        Color color = enable ? new Color32(255, 255, 255, 255) : new Color32(155, 155, 155, 255);

        btnFBLogin.collider.enabled = enable;
        btnFBLogin.GetComponentsInChildren<UISprite>(true).ToList().ForEach(a => a.color = color);
        btnFBLogin.GetComponentsInChildren<UILabel>(true).ToList().ForEach(a => a.color = color);
    }
}
