// Start and splash (J1, J2, J24): the boot scene as the player builds it.
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void FirstRunShowsTheSplashMenuWithTheGemBonusAndPlayStartsLevelOne()
    {
        Start();
        // Two seconds of game time let the boot finish. After that, the splash is the only open
        // pop-up and the gems preference holds 20.
        Run("wait 2");
        Assert.Equal(new[] { "SplashMenu" }, OpenPopUps());
        Assert.Equal(20, SavedPref("gems"));

        // The Bubbling pop-up must be showing within 0.2 seconds of the tap. One second later, the
        // game scene is loaded with level 1 selected.
        Run("tap btnPlay", "wait 0.2");
        Assert.Contains("Bubbling", OpenPopUps());
        Run("wait 1");
        Assert.Equal(OverallConsts.SceneGame, Application.loadedLevelName);
        Assert.Equal(1, GlobalDataKeeper.runtime.selectedLevel.num);
    }

    [Fact]
    public void SavedProgressPastLevelFourSkipsTheSplashAndOpensTheMap()
    {
        BootOnLevel(6, 2);
        Assert.Equal(OverallConsts.SceneMap, Application.loadedLevelName);
        Assert.Equal(6, GlobalDataKeeper.runtime.levelToPlay.num);
    }

    [Fact]
    public void ANewerLevelVersionIsUnpackedAndItsLevelsAreLoaded()
    {
        string served = Path.Combine(data, "served");
        Directory.CreateDirectory(served);
        // The served copy of level 2 differs only in its shot count, 30 becoming 7. This lets the
        // asserts tell which copy was loaded, while level 1 keeps its 30.
        string level = File.ReadAllText(Path.Combine(Resources.folder, "Levels", "Level_2.xml")).Replace("<shots>30</shots>", "<shots>7</shots>");
        File.WriteAllText(Path.Combine(served, "level_2.xml"), level);
        Servers.LevelServer.folder = served;
        // The test expects version 5 to be unpacked into LevelsXml and to be stored as the
        // levelsVersion preference.
        Servers.LevelServer.version = 5;

        Start();
        Run("wait 2");
        Assert.True(File.Exists(Path.Combine(data, "LevelsXml", "Level_2.xml")));
        Assert.Equal(5, PlayerPrefs.GetInt("levelsVersion", -1));
        Assert.Equal(7, GlobalDataKeeper.runtime.levels[1].staticInfo.shots);
        Assert.Equal(30, GlobalDataKeeper.runtime.levels[0].staticInfo.shots);
    }
}
