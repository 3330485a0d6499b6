/*
 * Settings popup. Its sound and alert buttons toggle flags on GlobalDataKeeper and swap sprites to
 * match, and its sign-in button logs in or out. Start sets each button to the current state.
 * Update keeps the sign-in sprite in step with the signed-in flag after a click changes it. Back,
 * close and Escape pop the menu stack and destroy the window.
 */
using UnityEngine;

public class WinSettings : BaseWindow
{
    bool alertsOff = false;

    public BaseButton btnSound;
    public BaseButton btnAlert;
    public BaseButton btnFb;

    protected override void Start()
    {
        base.Start();
        setUpScale();
        // In the interface scene the window's collider is stretched to the full screen size in
        // pixels.
        if (Application.loadedLevelName == "interface")
        {
            BoxCollider bc = GetComponent<BoxCollider>();
            bc.size = new Vector3(Screen.width, Screen.height, 1);
        }
        if (!GlobalDataKeeper.runtime.isSoundOn)
        {
            switchBtnSprite(btnSound, false);
        }
        if (!GlobalDataKeeper.runtime.isAlertOn)
        {
            switchBtnSprite(btnAlert, false);
        }
        // The sign-in button uses one sprite name for all three states, chosen by the signed-in
        // flag.
        if (GlobalDataKeeper.runtime.isSignedIn)
        {
            btnFb.pressedSpriteName = "settings_facebook-out";
            btnFb.disabledSpriteName = "settings_facebook-out";
            btnFb.enabledSpriteName = "settings_facebook-out";
        } else {
            btnFb.pressedSpriteName = "settings_facebook";
            btnFb.disabledSpriteName = "settings_facebook";
            btnFb.enabledSpriteName = "settings_facebook";
        }
        btnFb.ApplySprite();
    }

    void btnAlertClick(BaseButton btn)
    {
        GlobalDataKeeper.runtime.isAlertOn = !GlobalDataKeeper.runtime.isAlertOn;
        switchBtnSprite(btnAlert, GlobalDataKeeper.runtime.isAlertOn);
        btn.ApplySprite();
    }

    void btnSoundClick(BaseButton btn)
    {
        GlobalDataKeeper.runtime.isSoundOn = !GlobalDataKeeper.runtime.isSoundOn;
        switchBtnSprite(btnSound, GlobalDataKeeper.runtime.isSoundOn);
        btn.ApplySprite();
    }

    /// <summary>
    /// Builds the new sprite name by replacing on with off, or the reverse, in the current enabled
    /// name, and keeps the old name as the disabled sprite. Replace changes every occurrence in the
    /// name, not just a suffix.
    /// </summary>
    void switchBtnSprite(BaseButton btn, bool isOn)
    {
        if (isOn)
        {
            btn.disabledSpriteName = btn.enabledSpriteName;
            string on = btn.enabledSpriteName.Replace("off", "on");
            btn.pressedSpriteName = on;
            btn.enabledSpriteName = on;
        }
        else
        {
            btn.disabledSpriteName = btn.enabledSpriteName;
            string off = btn.enabledSpriteName.Replace("on", "off");
            btn.pressedSpriteName = off;
            btn.enabledSpriteName = off;
        }
        btn.ApplySprite();
    }

    void btnBackClick(BaseButton btn)
    {
        MenuController.runtime.openedWindows.Pop();
        Destroy(gameObject);
    }

    void btnCloseClick(BaseButton btn)
    {
        MenuController.runtime.openedWindows.Pop();
        Destroy(gameObject);
    }

    void btnFbClick(BaseButton btn)
    {
        if (!GlobalDataKeeper.runtime.isSignedIn)
        {
            FacebookHandler.Instance.tryLogin();
        }
        else
        {
            FacebookHandler.Instance.tryLogout();
        }
    }

    void btnHelpClick(BaseButton btn)
    {
        Debug.Log("btnHelpClick");
        MenuController.runtime.OpenWindow(MenuController.Window.WinBoostInfo);
    }

    void Update()
    {
        // Comparing the pressed sprite name applies the change once per flag change rather than
        // every frame.
        if (GlobalDataKeeper.runtime.isSignedIn && btnFb.pressedSpriteName == "settings_facebook")
        {
            btnFb.pressedSpriteName = "settings_facebook-out";
            btnFb.disabledSpriteName = "settings_facebook-out";
            btnFb.enabledSpriteName = "settings_facebook-out";
            btnFb.ApplySprite();
        }
        if (!GlobalDataKeeper.runtime.isSignedIn && btnFb.pressedSpriteName == "settings_facebook-out")
        {
            btnFb.pressedSpriteName = "settings_facebook";
            btnFb.disabledSpriteName = "settings_facebook";
            btnFb.enabledSpriteName = "settings_facebook";
            btnFb.ApplySprite();
        }


        // Escape acts only when this window is on top of the menu stack.
        if (Input.GetKeyDown(KeyCode.Escape) && MenuController.runtime.openedWindows.Peek() == transform)
        {
            btnBackClick(null);
        }
    }
}
