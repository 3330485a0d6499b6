/*
 * Pause popup that shows the static goalsReminder, if set, while open and hides it on destroy.
 * Replay and select open the WinBubbling window and reload a scene. Resume and Escape pop the menu
 * stack and destroy the window.
 */
using UnityEngine;

public class WinPause : BaseWindow
{
    public static GoalsReminder goalsReminder = null;

    void Awake()
    {
        if (goalsReminder != null)
        {
            goalsReminder.show(0.4f, -1f);
        }
    }

    protected override void Start()
    {
        base.Start();
        setUpScale();
    }

    void OnDestroy()
    {
        if (goalsReminder != null)
        {
            goalsReminder.hide(0f);
        }
    }

    void btnCloseClick(BaseButton btn)
    {
        Destroy(this.gameObject);
    }
    void btnReplayClick(BaseButton btn)
    {
        MenuController.runtime.OpenWindow(MenuController.Window.WinBubbling, true, true);
        int curLevel = GlobalDataKeeper.runtime.levelToPlay.num;
        // Levels 1 to 5 reload the current scene directly. Later levels go through the interface
        // scene with fromRestart set.
        if (curLevel <= 5)
        {
            GlobalDataKeeper.runtime.loadLevel(Application.loadedLevelName, false);
            return;
        }
        GlobalDataKeeper.fromRestart = true;
        GlobalDataKeeper.runtime.loadLevel("interface", false);
    }
    void btnResumeClick(BaseButton btn)
    {
        Destroy(this.gameObject);
        MenuController.runtime.openedWindows.Pop();
    }
    void btnSelectClick(BaseButton btn)
    {
        MenuController.runtime.OpenWindow(MenuController.Window.WinBubbling, true, true);
        GlobalDataKeeper.runtime.loadLevel("interface", false);
    }
    void btnSettingsClick(BaseButton btn)
    {
        MenuController.runtime.OpenWindow(MenuController.Window.winSettings, true, true);
    }
    void Update()
    {
        // Escape acts only while this window is the top entry of the menu stack.
        if (Input.GetKeyDown(KeyCode.Escape) && MenuController.runtime.openedWindows.Peek() == transform)
        {
            btnResumeClick(null);
        }
    }
}
