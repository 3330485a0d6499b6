/*
 * Single-instance popup with a sign-in button and a continue button that opens a store page for
 * the package name from CheckerGameLink. Awake keeps the first instance in the static runtime.
 * Start scales the window to screen height, widens only the background's x scale by aspect ratio,
 * and calls deactivation on CheckerGameLink. Update refreshes the sign-in button every frame so it
 * follows the signed-in flag. Closing pops the menu stack, destroys the window and clears runtime.
 */
using UnityEngine;

public class WinNewGameLink : BaseWindow
{
    static public WinNewGameLink runtime;

    public UISprite sprite_background;
    public BaseButton btnFBLogin;
    void Awake()
    {
        // A second copy destroys itself and returns before claiming runtime, so the first copy
        // stays registered.
        if (runtime != null) {
            Debug.LogError ("Double opening WinNewGameLink PopUp");
            Destroy(gameObject);
            return;
        }
        runtime = this;
    }

    void Start()
    {
        base.Start();
        initScale();
        initBackground();
        initBtnFBLogin();
        CheckerGameLink checkerGameLink = CheckerGameLink.Instance;
        checkerGameLink.deactivation();
    }

    void Update()
    {
        initBtnFBLogin();
    }
    void initScale()
    {
        Vector3 curScale = transform.localScale;
        // Example: a screen 640 pixels high gives a factor of 0.5, which halves the scale set in
        // the prefab.
        curScale *= Screen.height / 1280f;
        transform.localScale = curScale;
    }

    void initBackground()
    {
        Vector3 curScale = sprite_background.transform.localScale;
        float scale = 1/( CheckerAspectRatio.getAspectRation() * 0.5625f);
        sprite_background.transform.localScale = new Vector3(curScale.x * scale, curScale.y, curScale.z);
    }

    void initBtnFBLogin()
    {
        if (GlobalDataKeeper.runtime.isSignedIn)
        {
            btnFBLogin.sprite.color = new Color32(155, 155, 155, 255);
            btnFBLogin.collider.enabled = false;
        } 
        else
        {
            btnFBLogin.sprite.color = new Color32(255, 255, 255, 255);
            btnFBLogin.collider.enabled = true;
        }

    }

    void closePopUp()
    {
        MenuController.runtime.openedWindows.Pop();
        Destroy(gameObject);
        runtime = null;
    }

    void btnFbClick (BaseButton btn){
        if (GlobalDataKeeper.runtime.isSignedIn) {
            FacebookHandler.Instance.tryLogout();
        }
        else{
            FacebookHandler.Instance.tryLogin();
        } 
    }
    void btnCancelClick(BaseButton btn)
    {
        closePopUp();
    }
    void btnContinueClick(BaseButton btn)
    {
        string link = "market://details?id=";
        string bundle = CheckerGameLink.Instance.getNewPackageName();
        if (AmazonChecker.isAmazon()) {
            link = "amzn://apps/android?p=";
        }
        else {
            link = "market://details?id=";
        }

        Application.OpenURL(link + bundle);
    }

}
