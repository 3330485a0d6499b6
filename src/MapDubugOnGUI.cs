/*
 * Builds an IMGUI debug menu for development builds. A toggle button reveals further buttons that
 * flip PlayerPrefs switches, unlock levels, wipe progress or add currency. Most of them save
 * through GlobalDataKeeper.runtime, and some reload the current scene to apply the change.
 */
using UnityEngine;

public class MapDubugOnGUI : MonoBehaviour
{
    /// <summary>
    /// Whether the extra debug buttons are shown; the first button flips it, and the value is kept
    /// between frames.
    /// </summary>
    private bool _showGUI;

    void OnGUI()
    {
    }

    /// <summary>
    /// With the Conditional attribute, calls to this method are compiled away unless the
    /// DEVELOPMENT symbol is defined.
    /// </summary>
    [System.Diagnostics.Conditional("DEVELOPMENT")]
    private void showDebugButtons()
    {
        int buttonHeight = 40;
        // The font size is 90% of the screen height divided by 40, and each button is twice that.
        // A 1080-pixel screen gives 972 / 40 = 24 after truncation, so buttons are 48 pixels high.
        int fontSize = (int)(Screen.height * 0.9f / buttonHeight);
        int realButtonHeight = fontSize * 2;

        int lastFontSize = GUI.skin.button.fontSize;
        FontStyle lastFontStyle = GUI.skin.button.fontStyle;
        // These writes change the shared button style, so every button drawn afterwards in this
        // pass uses the large bold font.
        GUI.skin.button.fontSize = fontSize;
        GUI.skin.button.fontStyle = FontStyle.Bold;

        if (GUILayout.Button("toggle dbg gui", GUILayout.Height(realButtonHeight)))
        {
            _showGUI = !_showGUI;
        }

        if (_showGUI)
        {
            // The presence of the ReleaseLevelServer key, not its value, selects release mode, and
            // the button label shows the current choice.
            string levelServerButtonText = PlayerPrefs.HasKey("ReleaseLevelServer") ? "Release" : "Development";
            levelServerButtonText = "Switch Level Server: " + levelServerButtonText;
            if (GUILayout.Button(levelServerButtonText, GUILayout.Height(realButtonHeight)))
            {
                if (PlayerPrefs.HasKey("ReleaseLevelServer"))
                {
                    PlayerPrefs.DeleteKey("ReleaseLevelServer");
                }
                else
                {
                    PlayerPrefs.SetInt("ReleaseLevelServer", 1);
                }

                GlobalDataKeeper.runtime.Save();
            }

            string forceKeyButtonText = PlayerPrefs.HasKey("ForceKey") ? "Enable Force key = 4" : "Disable Force Key";
            if (GUILayout.Button(forceKeyButtonText, GUILayout.Height(realButtonHeight)))
            {
                if (PlayerPrefs.HasKey("ForceKey"))
                {
                    PlayerPrefs.DeleteKey("ForceKey");
                }
                else
                {
                    PlayerPrefs.SetInt("ForceKey", 1);
                }

                GlobalDataKeeper.runtime.Save();
            }

            if (GUILayout.Button("Open all levels", GUILayout.Height(realButtonHeight)))
            {
                PlayerPrefs.SetInt("RateItShower", 0);

                // MapPopUp derives the unlocked packs from levelToPlay, so pointing it at the last
                // level unlocks every pack once the scene reloads.
                GlobalDataKeeper.runtime.levelToPlay = GlobalDataKeeper.runtime.levels[OverallConsts.CountLevels - 1];
                GlobalDataKeeper.runtime.Save();

                GlobalDataKeeper.runtime.loadLevel(Application.loadedLevelName, true);
            }

            if (GUILayout.Button("Clear saves", GUILayout.Height(realButtonHeight)))
            {
                PlayerPrefs.DeleteAll();
                PlayerPrefs.Save();

                // Zeroes all stars, keeps only the first and last entries of levels, and points
                // both level references at the first entry before saving and reloading.
                GlobalDataKeeper.runtime.levels.ForEach(a => a.gainedStars = 0);
                GlobalDataKeeper.runtime.levels.RemoveRange(1, GlobalDataKeeper.runtime.levels.Count - 2);
                GlobalDataKeeper.runtime.levelToPlay = GlobalDataKeeper.runtime.levels[0];
                GlobalDataKeeper.runtime.lastPlayedLevel = GlobalDataKeeper.runtime.levels[0];
                GlobalDataKeeper.runtime.availableKeys = 0;
                GlobalDataKeeper.runtime.Save();

                GlobalDataKeeper.runtime.gems = 0;
                GlobalDataKeeper.runtime.bananas = 0;
                WinFeaturedGoals.clearSave();

                PlayerPrefs.DeleteAll();
                PlayerPrefs.Save();

                GlobalDataKeeper.runtime.Load();
                GlobalDataKeeper.runtime.loadLevel(Application.loadedLevelName, true);
            }

            // The currency buttons change only the runtime values and do not call Save themselves.
            if (GUILayout.Button("add bananas", GUILayout.Height(realButtonHeight)))
            {
                GlobalDataKeeper.runtime.bananas += 10000;
            }

            if (GUILayout.Button("add pearls", GUILayout.Height(realButtonHeight)))
            {
                GlobalDataKeeper.runtime.gems += 100;
            }
        }
    }
}
