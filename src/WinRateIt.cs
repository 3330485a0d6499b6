/*
 * Rate prompt that opens once the current level reaches a threshold stored in player prefs. Rating
 * opens the store page and stores 0, which stops the prompt; closing moves the threshold later.
 */
using UnityEngine;

public class WinRateIt : BaseWindow
{
    public static WinRateIt runtime;

    public static void tryShow(int curLevel)
    {
        // The threshold defaults to 10, and a stored value of 0 or less never shows the window.
        int showFromLevel = PlayerPrefs.GetInt("RateItShower", 10);
        if (showFromLevel > 0 && showFromLevel <= curLevel)
            MenuController.runtime.OpenWindow(MenuController.Window.WinRateIt);
    }

    void Awake()
    {
        runtime = this;
    }

    protected override void Start()
    {
        base.Start();
        setUpScale();
    }

    void btnRateItClick(BaseButton btn)
    {
        string link = "market://details?id=" + GlobalConstants.BundleName;
        if (AmazonChecker.isAmazon())
        {
            link = "amzn://apps/android?p=" + GlobalConstants.BundleName;
        }
        else
        {
            link = "market://details?id=" + GlobalConstants.BundleName;
        }
        Application.OpenURL(link);
        PlayerPrefs.SetInt("RateItShower", 0);
        PlayerPrefs.Save();
        MenuController.runtime.openedWindows.Pop();
        Destroy(gameObject);
    }

    void btnCloseClick(BaseButton btn)
    {
        int showFromLevel = PlayerPrefs.GetInt("RateItShower", 10);
        // Adds two packs of levels until the threshold passes the current level. For example,
        // threshold 10 at level 25 with 10 levels per pack becomes 30.
        while (showFromLevel <= GlobalDataKeeper.runtime.levelToPlay.num)
        {
            showFromLevel += 2 * OverallConsts.CountLevelsInPack;
        }
        PlayerPrefs.SetInt("RateItShower", showFromLevel);
        PlayerPrefs.Save();
        MenuController.runtime.openedWindows.Pop();
        Destroy(gameObject);
    }

    void Update()
    {
        // Escape closes the window only when it is on top of the menu stack.
        if (Input.GetKeyDown(KeyCode.Escape) && MenuController.runtime.openedWindows.Peek() == transform)
        {
            btnCloseClick(null);
        }
    }
}
